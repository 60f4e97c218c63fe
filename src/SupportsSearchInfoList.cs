/*
 * Builds a read-only list of support search entries from the local SQL Server CE database in three
 * passes: supports whose signs match a street prefix, then supports whose signs have no street
 * name, then supports in _cgSupports that no sign refers to. GetList creates the empty list and
 * runs Fetch, which unlocks the list for adding and locks it again at the end. The private Exists
 * helper keeps later passes from adding a support ID already present. GetSortedList gives callers
 * an ordered view, for example by SortDriveBy.
 */
using System;
using System.Data.SqlServerCe;
using Csla;
using Csla.Data;
using QuateRio.Mobile.Core;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class SupportsSearchInfoList : Csla.ReadOnlyListBase<SupportsSearchInfoList, SupportsSearchInfo>
    {
        private SupportsSearchInfoList()
        { /* Require use of factory method */ }

        #region Factory Methods

        /// <summary>
        /// Retrieves a list of SupportsSearchInfo objects.
        /// </summary>
        public static SupportsSearchInfoList GetList(string route)
        {
            try
            {
                SupportsSearchInfoList result = new SupportsSearchInfoList();

                result.Fetch(route);

                return result;
            }
            catch (Exception ex)
            {
                // wrap any exception to avoid serialization problems
                throw new MobileException("Unable to retrieve list of supports.", ex);
            }
        }

        /// <summary>
        /// Wraps this list in a SortedBindingList sorted on the named SupportsSearchInfo property;
        /// passing "SortDriveBy" puts addressed entries (key starting "1") before entries with no
        /// route (key starting "2").
        /// </summary>
        public Csla.SortedBindingList<SupportsSearchInfo> GetSortedList(string sortProperty, ListSortDirection sortDirection)
        {
            SortedBindingList<SupportsSearchInfo> list = new SortedBindingList<SupportsSearchInfo>(this);
            list.ApplySort(sortProperty, sortDirection);
            return list;
        }

        /// <summary>
        /// Linear scan that returns on the first matching ID, so each call costs time proportional
        /// to the list length.
        /// </summary>
        private static bool Exists(IList<SupportsSearchInfo> list, string supportID)
        {
            foreach (SupportsSearchInfo info in list)
            {
                if (info.SupportId.CompareTo(supportID) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void Fetch(string route)
        {
            SqlCeConnection cn = DbaseConnManager.GetConnection();
            this.IsReadOnly = false; // Needed to insert in this object

            string selectCommand;
            string routePattern = null;
            // A null or empty route drops the street filter and returns every sign with a support
            // ID.
            if (route != null && route.Length > 0)
            {
                selectCommand = "SELECT DISTINCT _SupportID, _STREETNAME, _HOUSENUM FROM _cgSigns WHERE (_STREETNAME LIKE @route) AND (_SupportID IS NOT NULL)";
                // Prefix match: route "Main" becomes "Main%", matching "Main St" and "Maine Ave";
                // it is sent as a parameter, not spliced into the SQL.
                routePattern = route + "%";
            }
            else
            {
                selectCommand = "SELECT DISTINCT _SupportID, _STREETNAME, _HOUSENUM FROM _cgSigns WHERE (_SupportID IS NOT NULL)";
            }

            using (SqlCeCommand cmd = new SqlCeCommand(selectCommand, cn))
            {
                if (routePattern != null)
                {
                    cmd.Parameters.AddWithValue("@route", routePattern);
                }
                using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                {
                    while (dr.Read())
                    {
                        // DISTINCT applies to the whole triple, so one support with signs at two
                        // addresses yields two entries. Columns are read by position in SELECT
                        // order: ID, street, house number.
                        this.Add(new SupportsSearchInfo(dr.GetString(0), dr.GetString(1),
                            DatabaseUtilities.GetInt32(dr, 2)));
                    }
                }
            }

            //Add the support ids whose signs have no route.
            selectCommand = "SELECT DISTINCT _SupportID FROM _cgSigns WHERE (_STREETNAME IS NULL) AND (_SupportID IS NOT NULL)";
            // Runs whatever the route filter, so supports with unnamed signs always appear; Exists
            // skips IDs the first pass already added. They get an empty route and a null address.
            using (SqlCeCommand cmd = new SqlCeCommand(selectCommand, cn))
            {
                using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                {
                    while (dr.Read())
                    {
                        string supportID = dr.GetString(0);
                        if (!Exists(this.Items, supportID))
                        {
                            this.Add(new SupportsSearchInfo(supportID, "", null));
                        }
                    }
                }
            }

            //Add the support ids that have no sign related.
            ArrayList arSupportID = new ArrayList();
            // Collects every support ID referenced by any sign, regardless of route, for the check
            // below.
            selectCommand = "SELECT DISTINCT _SupportID FROM _cgSigns WHERE (_SupportID IS NOT NULL)";
            using (SqlCeCommand cmd = new SqlCeCommand(selectCommand, cn))
            {
                using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                {
                    while (dr.Read())
                    {
                        string supportID = dr.GetString(0);
                        arSupportID.Add(supportID);
                    }
                }
            }

            // Reads every support record; only those with no sign at all are added.
            selectCommand = "SELECT _ID FROM _cgSupports";
            string Current = "";
            bool blBreak = false;
            using (SqlCeCommand cmdSupports = new SqlCeCommand(selectCommand, cn))
            {
                using (SafeDataReader drSupports = new SafeDataReader(cmdSupports.ExecuteReader()))
                {
                    while (drSupports.Read())
                    {
                        string supportID = drSupports.GetString(0);
                        blBreak = false;
                        foreach (object o in arSupportID)
                        {
                            Current = (string)o;
                            if (Current.CompareTo(supportID) == 0) //Using CompareTo for string comparison.
                            {
                                blBreak = true;
                                break;
                            }
                        }
                        // blBreak is true when some sign refers to this support; such supports
                        // were covered, or deliberately filtered out, by the earlier passes.
                        if ((!blBreak) && (!Exists(this.Items, supportID)))
                        {
                            this.Add(new SupportsSearchInfo(supportID, "", null));
                        }
                    }
                }
            }
            this.IsReadOnly = true;
        
        }
        #endregion
    }
}
