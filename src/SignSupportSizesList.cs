/*
 * Exposes the allowed sign support sizes as a SimpleLookup over cgSignSupportSizes, with a static
 * rule that flags a property value missing from that list.
 */
using System;
using Csla.Validation;
using Csla;

namespace QuateRio.Mobile.Signs.Business
{
	/// <summary>
	/// Summary description for SignSupportSizesList.
	/// </summary>
	public class SignSupportSizesList : Core.SimpleLookup
	{
		private SignSupportSizesList(string tableName) : base(tableName) {}
	
		private static string tableName = "cgSignSupportSizes";
		private static string fieldName = "SupportSize";
		private static string conceptualName = "Sign Support Sizes";

		public static SignSupportSizesList GetList()
		{
			return new SignSupportSizesList(SignSupportSizesList.tableName);
		}

		/// <summary>
		/// Returns false and sets e.Description, e.g. "SupportSize does not exist.", when a
		/// non-empty value is not in a freshly fetched list.
		/// </summary>
		public static bool Exists(object target, RuleArgs e)
		{
			string valueToTest = (string) Utilities.CallByName(target, e.PropertyName, CallType.Get);
			if (valueToTest.Length > 0)
			{
				SignSupportSizesList lookupList = SignSupportSizesList.GetList();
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
