/*
 * Supplies the sign sheeting material choices as a SimpleLookup over the cgSignSheetingMaterials
 * table, and a CSLA validation rule that checks a property against them.
 */
using System;
using Csla.Validation;
using Csla;

namespace QuateRio.Mobile.Signs.Business
{
	/// <summary>
	/// Summary description for SignSheetingMaterialsList.
	/// </summary>
	public class SignSheetingMaterialsList : Core.SimpleLookup
	{
		private static string tableName = "cgSignSheetingMaterials";
		private static string fieldName = "SheetingMaterial";
		private static string conceptualName = "Sign Sheeting Materials";

		private SignSheetingMaterialsList(string tableName) : base(tableName) {}

		public static SignSheetingMaterialsList GetList()
		{
			return new SignSheetingMaterialsList(SignSheetingMaterialsList.tableName);
		}

		/// <summary>
		/// CSLA rule handler: reads the named property from target by reflection and fetches a new
		/// list on each call.
		/// </summary>
		public static bool Exists(object target, RuleArgs e)
		{
			string valueToTest = (string) Utilities.CallByName(target, e.PropertyName, CallType.Get);
			// Blank values pass without a lookup.
			if (valueToTest.Length > 0)
			{
				SignSheetingMaterialsList lookupList = SignSheetingMaterialsList.GetList();
				if (!lookupList.Contains(valueToTest))
				{
					e.Description = e.PropertyName + " does not exist.";
					return false;
				}
			}
			return true;
		}



	}
}
