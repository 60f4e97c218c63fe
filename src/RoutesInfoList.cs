/*
 * Loads every route (street name) from the local SQL Server Compact database into a read-only CSLA
 * list of RoutesInfo items. The list is cached in one static field that GetList fills on first use
 * and ClearList rebuilds. Exists, Find and Contains read that cache, while AutoComplete and
 * GetSortedFilteredList work on the calling instance. The static helpers describe a single Route
 * column bound to STREETNAME.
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
    /// Immutable row with a route's key and street name, read from a data reader positioned on a
    /// row.
    /// </summary>
    [Serializable()]
    public class RoutesInfo : ReadOnlyBase<RoutesInfo>
    {
        private int oid;
        private string sTREETNAME = string.Empty;

        private RoutesInfo() { }

        internal RoutesInfo(SafeDataReader dr)
        {
            Fetch(dr);
        }

        public int Oid
        {
            get { return oid; }
        }
        public string STREETNAME
        {
            get { return sTREETNAME; }
        }

        /// <summary>
        /// Column names must match the select list in RoutesInfoList.Fetch.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgRoutesOid");
            sTREETNAME = dr.GetString("_STREETNAME");
        }
        /// <summary>
        /// CSLA identity is the route key.
        /// </summary>
        protected override object GetIdValue()
        {
            return oid;
        }
    }
    [Serializable()]
    public class RoutesInfoList : ReadOnlyListBase<RoutesInfoList, RoutesInfo>, IAutoCompleteList
    {
        /// <summary>
        /// Cache shared by every caller, null until GetList runs.
        /// </summary>
        private static RoutesInfoList list;

        private RoutesInfoList() { }

        public SortedBindingList<RoutesInfo> GetSortedFilteredList(string sortProperty, ListSortDirection sortDirection, string filterProperty, string filter)
        {
            FilteredBindingList<RoutesInfo> filteredlist = new FilteredBindingList<RoutesInfo>(this, FilterHandler.StartsWith);
            filteredlist.ApplyFilter(filterProperty, filter);

            SortedBindingList<RoutesInfo> sortedlist = new SortedBindingList<RoutesInfo>(filteredlist);
            sortedlist.ApplySort(sortProperty, sortDirection);

            return sortedlist;
        }

        /// <summary>
        /// CSLA rule handler: a null or empty value passes. Otherwise the value must exactly equal
        /// a cached street name, and the cache is loaded through GetList if it isn't already.
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string val = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (string.IsNullOrEmpty(val))
            {
                return true;
            }

            RoutesInfoList routes = GetList();
            foreach (RoutesInfo route in routes)
            {
                if (route.STREETNAME.CompareTo(val) == 0)
                {
                    return true;
                }
            }
            e.Description = e.PropertyName + " does not exist.";
            return false;
        }

        public static int GetDefaultColumnToSort()
        {
            return 0;
        }

        /// <summary>
        /// Column 0 sorts by STREETNAME; any other index gives an empty string.
        /// </summary>
        public static string GetSortExpression(int sortedColumn)
        {
            switch (sortedColumn)
            {
                case 0:
                    return "STREETNAME";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The header reads "Route", while the bound property is STREETNAME, as listed in
        /// GetColumnBindings.
        /// </summary>
        public static ColumnHeader[] GetColumnHeaders()
        {
            ColumnHeader[] ch = new ColumnHeader[1];

            ch[0] = new ColumnHeader();
            ch[0].Text = "Route";
            ch[0].Width = 218;

            return ch;
        }

        public static List<string> GetColumnBindings()
        {
            List<string> colBindings = new List<string>();

            colBindings.Add("STREETNAME");

            return colBindings;
        }

        /// <summary>
        /// Exact, case-sensitive match in the static cache rather than this instance. Returns null
        /// when the cache is unloaded or nothing matches.
        /// </summary>
        public RoutesInfo Find(string searchCode)
        {
            if (list == null) return null;

            foreach (RoutesInfo i in list)
            {
                if (i.STREETNAME.CompareTo(searchCode) == 0)
                {
                    return i;
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the cache and reloads it at once.
        /// </summary>
        public static void ClearList()
        {
            list = null;
            GetList();
        }

        public bool Contains(string searchString)
        {
            RoutesInfo myRoutesInfo = this.Find(searchString);

            if (myRoutesInfo != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first call reads the database; the instance is shared until ClearList runs.
        /// </summary>
        public static RoutesInfoList GetList()
        {
            if (list == null)
            {
                RoutesInfoList result = new RoutesInfoList();
                result.Fetch();
                list = result;
            }
            return list;
        }

        #region Data Access
        private void Fetch()
        {
            SqlCeConnection conn = null;
            SqlCeCommand cmd = null;
            SafeDataReader dr = null;

            try
            {
                conn = DbaseConnManager.GetConnection();
                // Ordered by name, so AutoComplete's first prefix match is the alphabetically
                // first one.
                string sql = "SELECT _cgRoutesOID, _STREETNAME FROM _cgRoutes ORDER BY _STREETNAME";

                cmd = new SqlCeCommand(sql, conn);
                dr = new SafeDataReader(cmd.ExecuteReader());

                // The read-only list accepts Add only while IsReadOnly is false, so the flag is
                // lifted for the fill.
                this.IsReadOnly = false;
                while (dr.Read())
                {
                    this.Add(new RoutesInfo(dr));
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

        #endregion
        /// <summary>
        /// Replaces value with the first street name in this list that starts with it. For example,
        /// "Ma" over "Main St" and "Maple Ave" gives "Main St", because the list is in name order.
        /// Otherwise it returns false and keeps value.
        /// </summary>
        public bool AutoComplete(ref string value)
        {
            FilteredBindingList<RoutesInfo> dv = new FilteredBindingList<RoutesInfo>(this, FilterHandler.StartsWith);
            dv.ApplyFilter("STREETNAME", value);

            if (dv.Count > 0)
            {
                value = dv[0].STREETNAME;
                return true;
            }
            return false;
        }
    }
}
