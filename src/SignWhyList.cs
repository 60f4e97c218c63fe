/*
 * Wraps the cgSignWhy table as a SimpleLookup and adds a rule that fails with "<property> does not
 * exist." as its description when a non-empty property value is not listed.
 */
using System;
using Csla.Validation;
using Csla;

namespace QuateRio.Mobile.Signs.Business
{
	/// <summary>
	/// Summary description for SignWhyList.
	/// </summary>
	public class SignWhyList : Core.SimpleLookup
	{
		private SignWhyList(string tableName) : base(tableName) {}

		private static string tableName = "cgSignWhy";
		private static string fieldName = "Why";
		private static string conceptualName = "Sign Why";

		/// <summary>
		/// Each call constructs a new list from the table name; nothing is cached.
		/// </summary>
		public static SignWhyList GetList()
		{
			return new SignWhyList(SignWhyList.tableName);
		}

		public static bool Exists(object target, RuleArgs e)
		{
			string valueToTest = (string) Utilities.CallByName(target, e.PropertyName, CallType.Get);
			if (valueToTest.Length > 0)
			{
				SignWhyList lookupList = SignWhyList.GetList();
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
