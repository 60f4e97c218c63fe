/*
 * Provides the sign positions lookup, a SimpleLookup constructed with the table name
 * cgSignPositions, and a rule method that validates a property's text against that lookup.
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
    public class SignPositionsList : SimpleLookup
    {
        private static string tableName = "cgSignPositions";
        private static string fieldName = "Position";
        private static string conceptualName = "Sign Positions";

        private SignPositionsList(string tableName) : base(tableName) { }

        public static SignPositionsList GetList()
        {
            return new SignPositionsList(tableName);
        }

        /// <summary>
        /// A property named Position holding text absent from the list fails with "Position does
        /// not exist."; blank text passes, and each non-blank check builds its own list.
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string val = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);

            if (val.Length > 0)
            {
                if (!SignPositionsList.GetList().Contains(val))
                {
                    e.Description = e.PropertyName + " does not exist.";
                    return false;
                }
            }
            return true;
        }
    }
}
