/*
 * Lists the sign support types from cgSignSupportTypes through the SimpleLookup base and offers a
 * validation rule that rejects values outside that list.
 */
using System;
using Csla.Validation;
using Csla;

namespace QuateRio.Mobile.Signs.Business
{
	/// <summary>
	/// Summary description for SignSupportTypesList.
	/// </summary>
	public class SignSupportTypesList : Core.SimpleLookup
	{
		private SignSupportTypesList(string tableName) : base(tableName) {}

		private static string tableName = "cgSignSupportTypes";
		private static string fieldName = "SupportType";
		private static string conceptualName = "Sign Support Types";

		public static SignSupportTypesList GetList()
		{
			return new SignSupportTypesList(SignSupportTypesList.tableName);
		}

		/// <summary>
		/// Reads the target's property by name and lets an empty string through; otherwise the
		/// value must be among the lookup entries, and the list is built anew for each check.
		/// </summary>
		public static bool Exists(object target, RuleArgs e)
		{
			string valueToTest = (string) Utilities.CallByName(target, e.PropertyName, CallType.Get);
			if (valueToTest.Length > 0)
			{
				SignSupportTypesList lookupList = SignSupportTypesList.GetList();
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
