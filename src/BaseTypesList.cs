/*
 * Provides the base types lookup, a SimpleLookup constructed with the table name cgBaseTypes, plus
 * a validation rule that checks a property's text against that lookup.
 */
using Csla;
using System;
using System.Windows.Forms;
using Csla.Core;
using QuateRio.Mobile.Core;
using Csla.Validation;
using System.ComponentModel;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class BaseTypesList : SimpleLookup
    {
        private static string tableName = "cgBaseTypes";
        private static string fieldName = "BaseType";
        private static string conceptualName = "Base Types";

        private BaseTypesList(string tableName) : base(tableName) { }

        public static BaseTypesList GetList()
        {
            return new BaseTypesList(tableName);
        }

        /// <summary>
        /// Empty text passes without building a list; any other text missing from a newly built
        /// list fails and sets e.Description, e.g. a property BaseType holding an unknown value
        /// yields "BaseType does not exist.".
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string val = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);

            if (val.Length > 0)
            {
                if (!BaseTypesList.GetList().Contains(val))
                {
                    e.Description = e.PropertyName + " does not exist.";
                    return false;
                }
            }
            return true;
        }
    }
}
