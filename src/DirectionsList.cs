/*
 * Provides the directions lookup, a SimpleLookup constructed with the table name cgDirections, and
 * a CSLA rule method that checks a property's text against that lookup.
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
    public class DirectionsList : SimpleLookup
    {
        private static string tableName = "cgDirections";
        private static string fieldName = "Direction";
        private static string conceptualName = "Directions";

        private DirectionsList(string tableName) : base(tableName) { }

        public static DirectionsList GetList()
        {
            return new DirectionsList(tableName);
        }

        /// <summary>
        /// The property value is cast to string, so the property must yield text; an empty value is
        /// accepted without building the list, and otherwise a new list is created for each check.
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string val = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);

            if (val.Length > 0)
            {
                if (!DirectionsList.GetList().Contains(val))
                {
                    e.Description = e.PropertyName + " does not exist.";
                    return false;
                }
            }
            return true;
        }
    }
}
