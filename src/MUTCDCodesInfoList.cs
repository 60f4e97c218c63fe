/*
 * Loads every MUTCD code row from the local SQL Server Compact database into a read-only CSLA list
 * of MUTCDCodesInfo items. It holds that list in one static cache that GetList fills on first use
 * and ClearList rebuilds. Each item keeps its raw size values and units and shows them as
 * formatted strings, with the attachment reduced to a file name. Exists, Find and Contains read
 * the cache, while AutoComplete and GetSortedFilteredList work on the instance they are called on.
 * The static column helpers tell a four-column list view which header goes with which property and
 * sort key.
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
    /// Immutable row describing one code: its key, code text, size, description, favorite flag and
    /// attachment path.
    /// </summary>
    [Serializable()]
    public class MUTCDCodesInfo : ReadOnlyBase<MUTCDCodesInfo>
    {
        private int oid;
        private string mUTCDCode = string.Empty;
        /// <summary>
        /// Nullable because the column may hold no value; the unit is kept separately and joined to
        /// it only for display.
        /// </summary>
        private double? height;
        private string heightUnit = string.Empty;
        private double? width;
        private string widthUnit = string.Empty;
        private string codeDescription = string.Empty;
        private bool favorite;
        private string attachment = string.Empty;

        private MUTCDCodesInfo() { }

        internal MUTCDCodesInfo(SafeDataReader dr)
        {
            Fetch(dr);
        }

        public int Oid
        {
            get { return oid; }
        }
        public string MUTCDCode
        {
            get { return mUTCDCode; }
        }
        /// <summary>
        /// Joins the stored number and unit through QuantityEngine.Format, so callers get text
        /// rather than a number to calculate with.
        /// </summary>
        public string Height
        {
            get { return QuantityEngine.Format(height, heightUnit); }
        }
        public string Width
        {
            get { return QuantityEngine.Format(width, widthUnit); }
        }
        public string CodeDescription
        {
            get { return codeDescription; }
        }
        public bool Favorite
        {
            get { return favorite; }
        }
        /// <summary>
        /// Returns only the file name taken from the stored path.
        /// </summary>
        public string Attachment
        {
            get { return StringUtils.GetFileNameFromPath(attachment); }
        }
        
        /// <summary>
        /// Column names must match the select list in MUTCDCodesInfoList.Fetch; DatabaseUtilities
        /// reads the double and bool columns.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgMUTCDCodesOid");
            mUTCDCode = dr.GetString("_MUTCDCode");
            height = DatabaseUtilities.GetDouble(dr, "_Height");
            heightUnit = dr.GetString("_Height_unit");
            width = DatabaseUtilities.GetDouble(dr, "_Width");
            widthUnit = dr.GetString("_Width_unit");
            codeDescription = dr.GetString("_CodeDescription");
            favorite = DatabaseUtilities.GetBool(dr, "_Favorite");
            attachment = dr.GetString("_Attachment");
        }
        /// <summary>
        /// CSLA identity: items with the same _cgMUTCDCodesOid are treated as the same object.
        /// </summary>
        protected override object GetIdValue()
        {
            return oid;
        }


    }

    [Serializable()]
    public class MUTCDCodesInfoList : ReadOnlyListBase<MUTCDCodesInfoList, MUTCDCodesInfo>, IAutoCompleteList
    {

        /// <summary>
        /// Cache shared by every caller, null until GetList runs.
        /// </summary>
        private static MUTCDCodesInfoList list;

        private MUTCDCodesInfoList() { }

        /// <summary>
        /// Builds a StartsWith filter view over this list on filterProperty, then a sorted view
        /// over the filtered one. For example, filter "R1" on MUTCDCode keeps only codes that begin
        /// with "R1" before sorting them.
        /// </summary>
        public SortedBindingList<MUTCDCodesInfo> GetSortedFilteredList(string sortProperty, ListSortDirection sortDirection, string filterProperty, string filter)
        {
            FilteredBindingList<MUTCDCodesInfo> filteredlist = new FilteredBindingList<MUTCDCodesInfo>(this, FilterHandler.StartsWith);
            filteredlist.ApplyFilter(filterProperty, filter);

            SortedBindingList<MUTCDCodesInfo> sortedlist = new SortedBindingList<MUTCDCodesInfo>(filteredlist);
            sortedlist.ApplySort(sortProperty, sortDirection);

            return sortedlist;
        }

        /// <summary>
        /// CSLA rule handler: a null or empty value passes. Otherwise the value must equal some
        /// cached code under CompareTo, which is case-sensitive. Calling GetList here loads the
        /// cache on the first validation. The failure message is built from the property name.
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string val = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (string.IsNullOrEmpty(val))
            {
                return true;
            }

            MUTCDCodesInfoList codes = GetList();
            foreach (MUTCDCodesInfo code in codes)
            {
                if (code.MUTCDCode.CompareTo(val) == 0)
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
        /// Maps a column index to a property name. The four cases follow the order of
        /// GetColumnHeaders and GetColumnBindings, and any other index gives an empty string.
        /// </summary>
        public static string GetSortExpression(int sortedColumn)
        {
            switch (sortedColumn)
            {
                case 0: return "MUTCDCode";
                case 1: return "CodeDescription";
                case 2: return "Favorite";
                case 3: return "Attachment";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Header order must match GetColumnBindings, because column i shows binding i.
        /// </summary>
        public static ColumnHeader[] GetColumnHeaders()
        {
            ColumnHeader[] ch = new ColumnHeader[4];

            ch[0] = new ColumnHeader();
            ch[0].Text = "MUTCD Code";
            ch[0].Width = 54;

            ch[1] = new ColumnHeader();
            ch[2] = new ColumnHeader();
            ch[3] = new ColumnHeader();

            ch[1].Text = "Description";
            ch[1].Width = 54;

            ch[2].Text = "Favorite";
            ch[2].Width = 54;

            ch[3].Text = "Attachment";
            ch[3].Width = 54;

            return ch;
        }

        public static List<string> GetColumnBindings()
        {
            List<string> colBindings = new List<string>();

            colBindings.Add("MUTCDCode");
            colBindings.Add("CodeDescription");
            colBindings.Add("Favorite");
            colBindings.Add("Attachment");

            return colBindings;
        }

        /// <summary>
        /// Exact match on MUTCDCode in the static cache rather than this instance. Returns null
        /// when the cache is unloaded or no code matches.
        /// </summary>
        public MUTCDCodesInfo Find(string searchCode)
        {
            if (list == null) return null;

            foreach (MUTCDCodesInfo i in list)
            {
                if (i.MUTCDCode.CompareTo(searchCode) == 0)
                {
                    return i;
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the cache and reloads it at once, so later lookups see current rows.
        /// </summary>
        public static void ClearList()
        {
            list = null;
            GetList();
        }

        /// <summary>
        /// True when Find locates an exact code.
        /// </summary>
        public bool Contains(string searchString)
        {
            MUTCDCodesInfo myMUTCDCodes = this.Find(searchString);

            if (myMUTCDCodes != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first call reads the database; later calls share the same instance until
        /// ClearList runs.
        /// </summary>
        public static MUTCDCodesInfoList GetList()
        {
            if (list == null)
            {
                MUTCDCodesInfoList result = new MUTCDCodesInfoList();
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
                // ORDER BY keeps the codes in code order, so AutoComplete's first prefix match is
                // the lowest code.
                string sql = "SELECT _cgMUTCDCodesOID, _MUTCDCode, _Height, " +
                    "_Height_unit, _Width, _Width_unit, _CodeDescription, _Favorite, _Attachment " +
                    "FROM _cgMUTCDCodes ORDER BY _MUTCDCode";

                cmd = new SqlCeCommand(sql, conn);
                dr = new SafeDataReader(cmd.ExecuteReader());

                // Add is refused while the read-only flag is set, so the flag is lifted only
                // during the fill.
                this.IsReadOnly = false;
                while (dr.Read())
                {
                    this.Add(new MUTCDCodesInfo(dr));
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
        /// Completes value to the first code in this list that starts with it. When nothing
        /// matches, it returns false and leaves value as it was.
        /// </summary>
        public bool AutoComplete(ref string value)
        {
            FilteredBindingList<MUTCDCodesInfo> dv = new FilteredBindingList<MUTCDCodesInfo>(this, FilterHandler.StartsWith);
            dv.ApplyFilter("MUTCDCode", value);

            if (dv.Count > 0)
            {
                value = dv[0].MUTCDCode;
                return true;
            }
            return false;
        }
    }
}
