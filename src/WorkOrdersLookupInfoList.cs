/*
 * Holds a read-only list of work-order lookup entries and provides helpers used for lookup
 * screens, validation and autocomplete. GetList builds a new list and fills it in Fetch. Fetch
 * reads _cgWorkOrdersLookup and, when the _cgWorkOrders table exists, combines it with that
 * table's rows. The other methods filter, sort, search or map IDs to object identifiers. They work
 * either on this loaded list or directly on the database through DatabaseUtilities. The static
 * column helpers describe a four-column display: GetSortExpression maps a column index to a
 * property name, and the default sort column is 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class WorkOrdersLookupInfoList : Csla.ReadOnlyListBase<WorkOrdersLookupInfoList, WorkOrdersLookupInfo>, IAutoCompleteList
    {
        private WorkOrdersLookupInfoList()
        { /* Require use of factory method */ }



        #region Factory Methods
        /// <summary>
        /// Filters first, keeping items whose property starts with the filter text, then sorts the
        /// filtered view. Both the filter and the sort are views over this list, not copies of it.
        /// </summary>
        public SortedBindingList<WorkOrdersLookupInfo> GetSortedFilteredList(string sortProperty, ListSortDirection sortDirection, string filterProperty, string filter)
        {
            FilteredBindingList<WorkOrdersLookupInfo> fbList = new FilteredBindingList<WorkOrdersLookupInfo>(this, FilterHandler.StartsWith);
            fbList.ApplyFilter(filterProperty, filter);
            SortedBindingList<WorkOrdersLookupInfo> result = new SortedBindingList<WorkOrdersLookupInfo>(fbList);
            result.ApplySort(sortProperty, sortDirection);
            return result;
        }

        /// <summary>
        /// A validation rule method. It reads the validated property's value by name from the
        /// target object. An empty or null value counts as valid. Otherwise the value must exist in
        /// _cgWorkOrders; if it does not, e.Description is set to "&lt;PropertyName&gt; does not
        /// exist." and the rule fails.
        /// </summary>
        public static bool Exists(Object target, RuleArgs e)
        {
            string tableValue = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);

            if (string.IsNullOrEmpty(tableValue))
                return true;

            if (DatabaseUtilities.Exists(
                "_cgWorkOrders", tableValue
                ))

                return true;
            else
            {
                e.Description = e.PropertyName + " does not exist.";
                return false;
            }
        }

        /// <summary>
        /// Looks up the ID through DatabaseUtilities across the _cgWorkOrders and
        /// _cgWorkOrdersLookup tables. Only the object identifier is returned; the matched table
        /// name is discarded. An unknown ID throws a MobileException.
        /// </summary>
        public static int GetOidFromID(string id)
        {
            string newTableName = "";
            int oId = 0;
            if (DatabaseUtilities.GetTableNameAndOidFromId("_cgWorkOrders",
                "_cgWorkOrdersLookup", "_ID", id, "_cgWorkOrdersOid",
                ref newTableName, ref oId))
            {
                return oId;
            }
            else
            {
                throw new MobileException("Invalid ID");
            }
        }

        /// <summary>
        /// Searches this loaded list in order and returns the ID of the first entry with the given
        /// object identifier. It throws if no entry matches.
        /// </summary>
        public string GetIDFromOid(int oid)
        {
            foreach (WorkOrdersLookupInfo current in this)
            {
                if (current.Oid == oid)
                {
                    return current.ID;
                }
            }
            throw new MobileException("WorkOrdersLookupInfo not found in list");
        }
        public static int GetDefaultColumnToSort()
        {
            return 3;
        }

        /// <summary>
        /// Maps a column index to a sort property name: 0 is "ID", 1 is "Priority", 2 is "Activity"
        /// and 3 is "SortDriveBy". Any other index gives an empty string.
        /// </summary>
        public static string GetSortExpression(int sortedColumn)
        {
            switch (sortedColumn)
            {
                case 0:
                    return "ID";
                case 1:
                    return "Priority";
                case 2:
                    return "Activity";
                case 3:
                    return "SortDriveBy";

                default:
                    return string.Empty;
            }
        }

        public static ColumnHeader[] GetColumnHeaders()
        {
            ColumnHeader[] results = new ColumnHeader[4];

            results[0] = new ColumnHeader();
            results[0].Text = "Work Order Number";
            results[0].Width = 54;
            results[1] = new ColumnHeader();
            results[1].Text = "Priority";
            results[1].Width = 54;
            results[2] = new ColumnHeader();
            results[2].Text = "Activity";
            results[2].Width = 54;
            results[3] = new ColumnHeader();
            results[3].Text = "Route";
            results[3].Width = 54;

            return results;
        }

        public static List<string> GetColumnBindings()
        {
            List<string> results = new List<string>();
            results.Add("ID");
            results.Add("Priority");
            results.Add("Activity");
            results.Add("Entry");

            return results;
        }

        public WorkOrdersLookupInfo Find(string searchCode)
        {
            // Find does not search this instance. It loads a new list from the database on every
            // call, then compares IDs with an exact ordinal match.
            WorkOrdersLookupInfoList eList = GetList();
            if (eList == null)
            {
                return null;
            }
            foreach (WorkOrdersLookupInfo current in eList)
            {
                if (current.ID.CompareTo(searchCode) == 0)
                {
                    return current;
                }
            }
            return null;
        }

        /// <summary>
        /// Retrieves a list of WorkOrdersLookupInfo objects.
        /// </summary>
        public static WorkOrdersLookupInfoList GetList()
        {
            try
            {
                WorkOrdersLookupInfoList result = new WorkOrdersLookupInfoList();

                result.Fetch();

                return result;
            }
            catch (Exception ex)
            {
                // wrap any exception to avoid serialization problems
                throw new MobileException("Unable to retrieve list of WorkOrdersLookup", ex);
            }
        }

        private void Fetch()
        {
            string selectCommand = "SELECT _cgWorkOrdersOID, _ID, _HOUSENUM, " +
                "_STREETNAME, _Issue, _Priority, _AssignedTo, _Department, _Activity, " +
                "_StartDateActual, _StopDateActual, _Status " +
                "FROM _cgWorkOrdersLookup";
            // The second table is merged in only when it exists. UNION drops rows that are
            // identical in every selected column, and the ORDER BY sorts the combined result by
            // _ID.
            if (DatabaseUtilities.DoesTableExist("_cgWorkOrders"))
            {
                selectCommand += " UNION SELECT _cgWorkOrdersOID, _ID, _HOUSENUM, " +
                   "_STREETNAME, _Issue, _Priority, _AssignedTo, _Department, _Activity, " +
                   "_StartDateActual, _StopDateActual, _Status " +
                   "FROM _cgWorkOrders";
            }
            selectCommand += " ORDER BY _ID";

            SqlCeConnection cn = null;
            SqlCeCommand command = null;
            SafeDataReader dr = null;
            try
            {
                cn = DbaseConnManager.GetConnection();
                command = new SqlCeCommand(selectCommand, cn);
                dr = new SafeDataReader(command.ExecuteReader());

                // ReadOnlyListBase blocks Add while IsReadOnly is true, so the flag is lifted only
                // while the rows are loaded.
                this.IsReadOnly = false;
                while (dr.Read())
                {
                    this.Add(new WorkOrdersLookupInfo(dr));
                }
                this.IsReadOnly = true;
            }
            finally
            {
                // The command and the reader are disposed even if the query fails. The connection
                // comes from DbaseConnManager and is not closed here.
                if (command != null)
                    command.Dispose();
                if (dr != null)
                    dr.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Replaces value with the ID of the first entry, in list order, whose ID starts with it.
        /// Because Fetch sorts by _ID, an input of "12" with IDs "120" and "125" becomes "120".
        /// Returns false and leaves value unchanged when nothing matches.
        /// </summary>
        public bool AutoComplete(ref string value)
        {
            FilteredBindingList<WorkOrdersLookupInfo> fbList = new FilteredBindingList<WorkOrdersLookupInfo>(this, FilterHandler.StartsWith);
            fbList.ApplyFilter("ID", value);
            if (fbList.Count > 0)
            {
                value = fbList[0].ID;
                return true;
            }
            return false;
        }
    }
}
