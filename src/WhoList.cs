/*
 * Lookup list over the cgWho table, built on SimpleLookup. Exists works as a validation rule: it
 * reads the named property and fails when a non-empty value is not in the list.
 */
using System;
using System.Data.SqlServerCe;
using Csla; 

namespace QuateRio.Mobile.Signs.Business
{
    /// <summary>
    /// Summary description for WhoList.
    /// </summary>
    [Serializable()]
    public class WhoList : QuateRio.Mobile.Core.SimpleLookup
    {
        private WhoList(String tableName)
            :base(tableName)
        {
        }

        public static WhoList GetList()
        {
            return new WhoList(WhoList.tableName);
        }

        public static bool Exists(Object target, Csla.Validation.RuleArgs e)
        {
            string value = (string)Csla.Utilities.CallByName(target, e.PropertyName, Csla.CallType.Get);
            // An empty value passes. Each check calls GetList, which builds a new lookup list
            // every time.
            if (value.Length > 0 && !GetList().Contains(value))
            {
                e.Description = e.PropertyName + " does not exist.";
                return false;
            }

            return true;
        }

        private static String tableName = "cgWho";
        private static String fieldName = "Who";
        private static String conceptualName = "Who";

    }
}
