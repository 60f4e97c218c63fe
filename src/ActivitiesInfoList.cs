/*
 * Loads the activity rows flagged for signs from the local SQL Server Compact database into a
 * read-only CSLA list, with one ActivitiesInfo per row. It keeps that list in a single static
 * cache that GetList fills on first use and ClearList rebuilds. The lookup, autocomplete and
 * match-count helpers search that cache, so GetList must run before they can find anything. Exists
 * is a validation rule that queries the table directly instead. The remaining static helpers tell
 * a list view how to show and sort its one Activity column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Csla;
using QuateRio.Mobile.Core;
using Csla.Data;
using System.ComponentModel;
using QuateRio.Mobile.Core.Controls;
using System.Data.SqlServerCe;
using Csla.Validation;
using Csla.Core;


namespace QuateRio.Mobile.Signs.Business
{
    /// <summary>
    /// Immutable row holding an activity's key and name, built only from a data reader positioned
    /// on a row.
    /// </summary>
    [Serializable()]
    public class ActivitiesInfo : ReadOnlyBase<ActivitiesInfo>
    {
        private int oid;
        private string activity = string.Empty;

        private ActivitiesInfo() { }

        /// <summary>
        /// Reads the current row of dr, so the caller must already have called Read and got true.
        /// </summary>
        internal ActivitiesInfo(SafeDataReader dr)
        {
            Fetch(dr);
        }

        public int Oid
        {
            get { return oid; }
        }
        public string Activity
        {
            get { return activity; }
        }
        
        private void Fetch(SafeDataReader dr)
        {
            // These column names must match the select list in ActivitiesInfoList.Fetch.
            oid = dr.GetInt32("_cgActivitiesOID");
            activity = dr.GetString("_Activity");
        }   
        /// <summary>
        /// CSLA uses this value as the object's identity, so two items with the same
        /// _cgActivitiesOID count as the same object.
        /// </summary>
        protected override object GetIdValue()
        {
            return oid;
        }
    }

    [Serializable()]
    public class ActivitiesInfoList : ReadOnlyListBase<ActivitiesInfoList, ActivitiesInfo>, IAutoCompleteList
    {
        /// <summary>
        /// Shared cache for every caller, null until GetList first runs.
        /// </summary>
        private static ActivitiesInfoList list;

        private ActivitiesInfoList() { }

        /// <summary>
        /// Case-insensitive lookup over the cached list: both sides are lowered before CompareTo,
        /// so "survey" finds "Survey". Returns null when the cache was never loaded or nothing
        /// matches.
        /// </summary>
        public static ActivitiesInfo GetInfoByActivity(string searchValue)
        {
            if (list == null) return null;

            searchValue = searchValue.ToLower();
            foreach (ActivitiesInfo a in list)
            {
                if (a.Activity.ToLower().CompareTo(searchValue) == 0)
                {
                    return a;
                }
            }

            return null;
        }

        /// <summary>
        /// Goes through GetInfoByActivity, so unlike Find this match ignores case.
        /// </summary>
        public bool Contains(string searchString)
        {
            ActivitiesInfo activityInfo = ActivitiesInfoList.GetInfoByActivity(searchString);

            if (activityInfo != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lazy load: only the first call reads the database. Later calls return the same instance,
        /// even if the table has changed, until ClearList runs.
        /// </summary>
        public static ActivitiesInfoList GetList()
        {
            if (list == null)
            {
                ActivitiesInfoList result = new ActivitiesInfoList();
                result.Fetch();
                list = result;
            }
            return list;
        }

        /// <summary>
        /// Drops the cache and reloads it at once, so the next caller sees current rows.
        /// </summary>
        public static void ClearList()
        {
            list = null;
            GetList();
        }

        /// <summary>
        /// CSLA rule handler that gets the value of the property named in e through
        /// Utilities.CallByName, and passes an empty value. The query counts across the whole table
        /// without the _AppliesToSigns filter that Fetch uses, so a name missing from the cached
        /// list can still pass.
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string val = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);

            if (val.Length > 0)
            {
                string sql = "Select COUNT(_Activity) FROM _cgActivities WHERE _Activity = @activity";

                SqlCeDataReader r = null;
                SqlCeCommand c = null;

                try
                {
                    SqlCeConnection conn = DbaseConnManager.GetConnection();

                    c = new SqlCeCommand(sql, conn);
                    c.Parameters.AddWithValue("@activity", val);
                    r = c.ExecuteReader();

                    // COUNT returns one row, so the count is what decides the result.
                    if (r.Read() && (r.GetInt32(0) > 0))
                    {
                        return true;
                    }

                    // Description becomes the broken-rule message for the property.
                    e.Description = "Activity does not exist";
                    return false;
                }
                finally
                {
                    if (c != null)
                    {
                        c.Dispose();
                    }

                    if (r != null)
                    {
                        r.Dispose();
                    }
                }
            }
            return true;
        }

        private void Fetch()
        {
            SqlCeConnection conn = null;
            SqlCeCommand cmd = null;
            SafeDataReader dr = null;

            try
            {
                conn = DbaseConnManager.GetConnection();
                // ORDER BY puts the list in name order, which AutoComplete depends on when it
                // takes the first prefix match.
                cmd = new SqlCeCommand("Select _cgActivitiesOID, _Activity FROM _cgActivities WHERE _AppliesToSigns = 1 ORDER BY _Activity", conn);
                dr = new SafeDataReader(cmd.ExecuteReader());

                // The read-only list refuses Add while IsReadOnly is true, so the flag is lifted
                // only for the fill and set again afterwards.
                this.IsReadOnly = false;
                while (dr.Read())
                {
                    this.Add(new ActivitiesInfo(dr));
                }
                this.IsReadOnly = true;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }

                if (dr != null)
                {
                    dr.Dispose();
                }
            }
            
        }

        public SortedBindingList<ActivitiesInfo> GetSortedFilteredList(string sortProperty, ListSortDirection sortDirection, string filterProperty, string filter)
        {
            // The StartsWith filter keeps the items whose filterProperty value begins with filter.
            // The sorted view is then built on top of the filtered one.
            FilteredBindingList<ActivitiesInfo> filteredlist = new FilteredBindingList<ActivitiesInfo>(this, FilterHandler.StartsWith);
            filteredlist.ApplyFilter(filterProperty, filter);

            SortedBindingList<ActivitiesInfo> sortedlist = new SortedBindingList<ActivitiesInfo>(filteredlist);
            sortedlist.ApplySort(sortProperty, sortDirection);

            return sortedlist;
        }
        /// <summary>
        /// Replaces value with the first cached activity that starts with it. For example, "Ins"
        /// over "Inspect" and "Install" gives "Inspect", because the cache is in name order. Reads
        /// the static cache rather than this instance, and returns false with value unchanged when
        /// nothing matches.
        /// </summary>
        public bool AutoComplete(ref string value)
        {
            FilteredBindingList<ActivitiesInfo> dv = new FilteredBindingList<ActivitiesInfo>(ActivitiesInfoList.list, FilterHandler.StartsWith);
            dv.ApplyFilter("Activity", value);
            if (dv.Count > 0)
            {
                value = dv[0].Activity;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts prefix matches in the static cache, using the same filter as AutoComplete.
        /// </summary>
        public int GetNumberOfMatchesToFilter(string filter)
        {
            FilteredBindingList<ActivitiesInfo> dv = new FilteredBindingList<ActivitiesInfo>(ActivitiesInfoList.list, FilterHandler.StartsWith);
            dv.ApplyFilter("Activity", filter);
            return dv.Count;
        }

        public static int GetDefaultColumnToSort()
        {
            return 0;
        }

        /// <summary>
        /// Maps a column index to the property to sort by. Only column 0 exists, and any other
        /// index gives an empty string.
        /// </summary>
        public static string GetSortExpression(int sortedColumn)
        {
            switch (sortedColumn)
            {
                case 0:
                    return "Activity";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A single header, whose position lines up with the single entry from GetColumnBindings.
        /// </summary>
        public static ColumnHeader[] GetColumnHeaders()
        {
            ColumnHeader[] ch = new ColumnHeader[1];

            ch[0] = new ColumnHeader();
            ch[0].Text = "Activity";
            ch[0].Width = 218;

            return ch;
        }

        public static List<string> GetColumnBindings()
        {
            List<string> colBindings = new List<string>();

            colBindings.Add("Activity");

            return colBindings;
        }

        /// <summary>
        /// Exact, case-sensitive CompareTo match over the static cache rather than this instance.
        /// Returns null when the cache is unloaded or no name matches.
        /// </summary>
        public ActivitiesInfo Find(string searchCode)
        {
            if (list == null) return null;

            foreach (ActivitiesInfo a in list)
            {
                if (a.Activity.CompareTo(searchCode) == 0)
                {
                    return a;
                }
            }

            return null;
        }
    }
}
