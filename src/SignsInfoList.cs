/*
 * Loads sign summaries from the SQL Server CE table _cgSigns into a read-only CSLA list,
 * optionally filtered by a caller-supplied SQL condition, and keeps a sorted view over them.
 * GetList runs the fetch directly, and the fetch ends by building that view by SortDriveBy
 * ascending. GetInfo, GetIndex and GetCount therefore work in sorted order and depend on the view.
 * Static helpers give the four column headers, their bindings and their sort expressions, which
 * share one index order, plus a row count for the same kind of filter.
 */
using System;
using Csla;
using Csla.Data;
using System.Data;
using QuateRio.Mobile.Core;
using System.Collections.Generic;

namespace QuateRio.Mobile.Signs.Business
{
	/// <summary>
	/// Summary description for SignsInfoList.
	/// </summary>
	[Serializable()]
    public class SignsInfoList : ReadOnlyListBase<SignsInfoList, SignsInfo>
	{
        /// <summary>
        /// Created in GetSortedList as a view over this list, so its positions differ from the
        /// list's own load order.
        /// </summary>
        SortedBindingList<SignsInfo> sortedList;

		#region CTOR

		private SignsInfoList() { }
		#endregion

		#region Factory Methods

		public static SignsInfoList GetList(string whereClause)
		{	
			SignsInfoList list = new SignsInfoList();
			list.DataPortal_Fetch(new FilteredCriteria(whereClause));
			return list;
		}
		#endregion

		#region Data Access

		
		/// <summary>
		/// Loads a SignsInfoList collection from the database, based on given criteria.
		/// </summary>
		/// <param name="criteria"></param>
		private void DataPortal_Fetch (FilteredCriteria criteria)
		{
			string filter = criteria.WhereClause;
			Fetch(filter);
		}
		
		private void Fetch (string filter)
		{
			
			string whereClause = string.Empty;
			// The filter is appended as SQL text, so it must be a valid condition on _cgSigns
			// columns; an empty filter loads every row.
			if ( filter.Length > 0)
				whereClause = " WHERE " + filter;

			string select = string.Format (
				"Select _cgSigns._cgSignsOid, _cgSigns._ID, _cgSigns._Legend, _cgSigns._STREETNAME, _cgSigns._HOUSENUM, _cgSigns._SupportID " +
				"From _cgSigns" + whereClause);
			System.Data.SqlServerCe.SqlCeConnection conn = null;
			System.Data.SqlServerCe.SqlCeCommand cmd = null;
			SafeDataReader dr = null;
			try
			{
				conn = DbaseConnManager.GetConnection();
				cmd = new  System.Data.SqlServerCe.SqlCeCommand(select, conn);
				dr = new SafeDataReader(cmd.ExecuteReader());

				// The list has to be writable for Add and is locked again once all rows are read.
				IsReadOnly = false;
				while (dr.Read())
				{
					this.Add(new SignsInfo(dr));
				}
				IsReadOnly = true;
			}
			finally
			{
				if (cmd != null)
					cmd.Dispose();
				
				if (dr != null)
					dr.Dispose();
			}
			// Rebuilds sortedList by column 3, SortDriveBy, ascending.
			GetSortedList(GetSortExpression(GetDefaultColumnToSort()), System.ComponentModel.ListSortDirection.Ascending);

		}
		
		#endregion
		#region static methods

		public static int GetSignsCount(string filter)
		{
			int retVal = 0;
			string whereClause = string.Empty;
			if ( filter.Length > 0)
				whereClause = " WHERE " + filter;

			System.Data.SqlServerCe.SqlCeConnection conn = null;
			System.Data.SqlServerCe.SqlCeCommand cmd = null;
			SafeDataReader dr = null;
			try
			{
				string select = string.Format (
					"Select COUNT(_cgSignsOid) " +
					"FROM _cgSigns" + whereClause);
				conn = DbaseConnManager.GetConnection();
				cmd = new  System.Data.SqlServerCe.SqlCeCommand(select, conn);
				dr = new SafeDataReader(cmd.ExecuteReader());

				// COUNT returns exactly one row, so the single read gives the total.
				dr.Read();
				retVal = dr.GetInt32(0);
			}
			finally
			{
				if (cmd != null)
					cmd.Dispose();
				
				if (dr != null)
					dr.Dispose();
			}
			return retVal;

		}

        public static int GetDefaultColumnToSort()
        {
            return 3;
        }

		/// <summary>
		/// Indexes follow the column header order. Column 3 displays Entry but sorts by
		/// SortDriveBy, so "120 Main St" sorts as "Main St 0000120". Any other index gives an empty
		/// string.
		/// </summary>
		public static string GetSortExpression(int sortedColumn)
		{
		
	
			if (sortedColumn == 0)
			{
				return "ID";
			}
			else if (sortedColumn == 1)
			{
				return "Legend";
			}
			else if (sortedColumn == 2)
			{
				return "SupportID";
			}
			else if (sortedColumn == 3)
			{
				return "SortDriveBy";
			}
			else 
				return string.Empty;
			
		}
		public SortedBindingList<SignsInfo> GetSortedList(string sortedColumn, System.ComponentModel.ListSortDirection sortedDirection)
		{
			sortedList = new SortedBindingList<SignsInfo>(this);
			sortedList.ApplySort(sortedColumn, sortedDirection);

			return sortedList;
 
		}
		public static System.Windows.Forms.ColumnHeader[] GetColumnHeaders()
		{

			System.Windows.Forms.ColumnHeader[] columns =
				new System.Windows.Forms.ColumnHeader[4];
			
			columns[0] = new System.Windows.Forms.ColumnHeader() ;
			columns[0].Text = "ID";
			columns[0].Width = 54;

			columns[1] = new System.Windows.Forms.ColumnHeader();
			columns[1].Text = "Legend";
			columns[1].Width = 54;

			columns[2] = new System.Windows.Forms.ColumnHeader();
			columns[2].Text = "Support ID";
			columns[2].Width = 54;

			columns[3] = new System.Windows.Forms.ColumnHeader();
			columns[3].Text = "Route";
			columns[3].Width = 54;

			return columns;

		}

		public static List<String> GetColumnBindings()
		{
			List<String> columns =
				new List<string>();

			columns.Add("ID");
			columns.Add("Legend");
            columns.Add ("SupportID");
            columns.Add("Entry");
			return columns;

		}

		/// <summary>
		/// The index is ignored; every column uses SearchMethod.All.
		/// </summary>
		public static SearchMethod GetFilterMethod(int filterIndex)
		{
			return SearchMethod.All;
			
		}
		#endregion

		public SignsInfo GetInfo(int index)
		{
			// The index is a position in the sorted view, not in the list itself.
			return sortedList[index];
		}
		public int GetIndex(int oid)
		{
			// Linear scan of the sorted view; e.g. the third row's Oid gives 2, and an Oid that
			// was not loaded gives -1.
			int index = 0;
			foreach (SignsInfo si in sortedList)
			{ 
				if (si.Oid == oid)
					return index;
				index++;
			}

			return -1;
		}
		public int GetCount()
		{
			return sortedList.Count;
		}
		#region FilteredCriteria
		private class FilteredCriteria
		{
				
			public FilteredCriteria(string whereClause)
			{
				this.whereClause = whereClause;
			}
			public string WhereClause
			{ 
				get { return this.whereClause;}
			}
			private string whereClause;
		}
		#endregion
	}
}
