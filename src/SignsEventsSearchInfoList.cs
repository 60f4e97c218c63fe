/*
 * Loads sign-event rows from a SQL Server CE database into a read-only CSLA list and exposes them
 * through a sorted view for a list-view screen. GetList creates the list and calls Fetch, which
 * picks a SELECT statement from a SearchMethod, adds one item per row and then builds the sorted
 * view through GetSortedList. The static helpers describe the six display columns: header texts
 * and widths, bound property names, a sort expression per column index, and the mapping from
 * filter index to SearchMethod. All of them are keyed by the same column positions. GetInfo,
 * GetIndex and GetCount read the sorted view, not the list's own order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Csla;
using Csla.Data;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.ComponentModel;
using System.Windows.Forms;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
	/// <summary>
	/// Summary description for SignsEventsSearchInfoList.
	/// </summary>
	[Serializable()]
	public class SignsEventsSearchInfoList : ReadOnlyListBase<SignsEventsSearchInfoList,SignsEventsSearchInfo>
	{
		/// <summary>
		/// Holds the sorted view most recently built by GetSortedList. Fetch always sets it, so the
		/// index-based accessors below work only on lists that came through GetList or had
		/// GetSortedList called on them.
		/// </summary>
		SortedBindingList<SignsEventsSearchInfo> sortedEvents;

		#region CTOR

		/// <summary>
		/// Private so that lists are made only through GetList, which fills them.
		/// </summary>
		private SignsEventsSearchInfoList() { }

		#endregion

		#region Factory Methods

		/// <summary>
		/// Creates and fills a list for the given filter. Any failure during the query or the load
		/// is rethrown as a MobileException that wraps the original exception.
		/// </summary>
		public static SignsEventsSearchInfoList GetList(SearchMethod method)
		{
			try
			{
				SignsEventsSearchInfoList list = new SignsEventsSearchInfoList();								
				list.Fetch(method);		
				return list;
			}
			catch (Exception e)
			{
				throw new MobileException("Unable to retrieve list of events.", e);
			}
		}
		#endregion

		#region Data Access

		
		/// <summary>
		/// Loads a SignsEventsSearchInfoList collection from the database, based on given criteria.
		/// </summary>
		/// <param name="method"></param>
		private void Fetch (SearchMethod method)
		{


			string GET_SQL = "";
			SqlCeConnection conn = DbaseConnManager.GetConnection();
			string viewName = "_cgSigns_cgEvents";
			string signsTable = "_cgSigns";
			
			// Every branch selects the same nine columns in the same order, because the reader
			// loop below reads them by position. The branches differ only in the WHERE clause.
			// All, and any SearchMethod not listed here, get no filter.
			if (method == SearchMethod.All)
			{

				GET_SQL = "SELECT ";
				GET_SQL += String.Format("{0}._cgEventsOID, ",viewName);
				GET_SQL += String.Format("{0}._cgSignsOID, ",viewName);
				GET_SQL += String.Format("{0}._Completed, ",viewName);
				GET_SQL += String.Format("{0}._WhenStarted, ",viewName);
				GET_SQL += String.Format("{0}._STREETNAME, ",signsTable);
				GET_SQL += String.Format("{0}._HOUSENUM, ",signsTable);
				GET_SQL += String.Format("{0}._Activity, ",viewName);
				GET_SQL += String.Format("{0}._ID, ",signsTable);
				GET_SQL += String.Format("{0}._MUTCDCode ",signsTable);

				
				GET_SQL += String.Format("FROM {0} ", signsTable);
				GET_SQL += String.Format("INNER JOIN {0} ", viewName);
				GET_SQL += String.Format("ON {0}._cgSignsOID = {1}._cgSignsOID ", signsTable,viewName);
			}
			else if (method == SearchMethod.UnCompletedOnly)
			{
				GET_SQL = "SELECT ";
				GET_SQL += String.Format("{0}._cgEventsOID, ",viewName);
				GET_SQL += String.Format("{0}._cgSignsOID, ",viewName);
				GET_SQL += String.Format("{0}._Completed, ",viewName);
				GET_SQL += String.Format("{0}._WhenStarted, ",viewName);
				GET_SQL += String.Format("{0}._STREETNAME, ",signsTable);
				GET_SQL += String.Format("{0}._HOUSENUM, ",signsTable);
				GET_SQL += String.Format("{0}._Activity, ",viewName);
				GET_SQL += String.Format("{0}._ID, ",signsTable);
				GET_SQL += String.Format("{0}._MUTCDCode ",signsTable);

				
				GET_SQL += String.Format("FROM {0} ", signsTable);
				GET_SQL += String.Format("INNER JOIN {0} ", viewName);
				GET_SQL += String.Format("ON {0}._cgSignsOID = {1}._cgSignsOID ", signsTable,viewName);
				GET_SQL += "WHERE ";
				GET_SQL += String.Format("({0}._completed = 0)", viewName);
			}
			else if (method == SearchMethod.CompletedOnly)
			{
				GET_SQL = "SELECT ";
				GET_SQL += String.Format("{0}._cgEventsOID, ",viewName);
				GET_SQL += String.Format("{0}._cgSignsOID, ",viewName);
				GET_SQL += String.Format("{0}._Completed, ",viewName);
				GET_SQL += String.Format("{0}._WhenStarted, ",viewName);
				GET_SQL += String.Format("{0}._STREETNAME, ",signsTable);
				GET_SQL += String.Format("{0}._HOUSENUM, ",signsTable);
				GET_SQL += String.Format("{0}._Activity, ",viewName);
				GET_SQL += String.Format("{0}._ID, ",signsTable);
				GET_SQL += String.Format("{0}._MUTCDCode ",signsTable);

				
				GET_SQL += String.Format("FROM {0} ", signsTable);
				GET_SQL += String.Format("INNER JOIN {0} ", viewName);
				GET_SQL += String.Format("ON {0}._cgSignsOID = {1}._cgSignsOID ", signsTable,viewName);
				GET_SQL += "WHERE ";
				GET_SQL += String.Format("({0}._completed = 1)", viewName);
			}
			else if (method == SearchMethod.UnCompletedModifiedAndCreatedOnly)
			{
				GET_SQL = "SELECT ";
				GET_SQL += String.Format("{0}._cgEventsOID, ",viewName);
				GET_SQL += String.Format("{0}._cgSignsOID, ",viewName);
				GET_SQL += String.Format("{0}._Completed, ",viewName);
				GET_SQL += String.Format("{0}._WhenStarted, ",viewName);
				GET_SQL += String.Format("{0}._STREETNAME, ",signsTable);
				GET_SQL += String.Format("{0}._HOUSENUM, ",signsTable);
				GET_SQL += String.Format("{0}._Activity, ",viewName);
				GET_SQL += String.Format("{0}._ID, ",signsTable);
				GET_SQL += String.Format("{0}._MUTCDCode ",signsTable);

				
				GET_SQL += String.Format("FROM {0} ", signsTable);
				GET_SQL += String.Format("INNER JOIN {0} ", viewName);
				GET_SQL += String.Format("ON {0}._cgSignsOID = {1}._cgSignsOID ", signsTable,viewName);
				GET_SQL += "WHERE ";
				// Keeps events that are not completed and whose view row has inserted or updated
				// set. For example, completed 0, inserted 0, updated 1 is included, while
				// completed 1 with inserted 1 is not.
				GET_SQL += String.Format("(({0}._completed = 0) AND ", viewName);
				GET_SQL += String.Format("(({0}.inserted = 1) OR ", viewName);
				GET_SQL += String.Format("({0}.updated = 1)))", viewName);
			}
			else
			{
				GET_SQL = "SELECT ";
				GET_SQL += String.Format("{0}._cgEventsOID, ",viewName);
				GET_SQL += String.Format("{0}._cgSignsOID, ",viewName);
				GET_SQL += String.Format("{0}._Completed, ",viewName);
				GET_SQL += String.Format("{0}._WhenStarted, ",viewName);
				GET_SQL += String.Format("{0}._STREETNAME, ",signsTable);
				GET_SQL += String.Format("{0}._HOUSENUM, ",signsTable);
				GET_SQL += String.Format("{0}._Activity, ",viewName);
				GET_SQL += String.Format("{0}._ID, ",signsTable);
				GET_SQL += String.Format("{0}._MUTCDCode ",signsTable);

				
				GET_SQL += String.Format("FROM {0} ", signsTable);
				GET_SQL += String.Format("INNER JOIN {0} ", viewName);
				GET_SQL += String.Format("ON {0}._cgSignsOID = {1}._cgSignsOID ", signsTable,viewName);
			}
			using (SqlCeCommand cmd = new SqlCeCommand(GET_SQL, conn))
			using (SafeDataReader drSignsEvents = new SafeDataReader(cmd.ExecuteReader()))
			{
				// The CSLA read-only list refuses Add while IsReadOnly is true, so the flag is
				// lifted for the load and restored right after it.
				IsReadOnly = false;
				while (drSignsEvents.Read())
				{
					// Columns are read by ordinal, matching the SELECT order: 0 event oid, 1 sign
					// oid, 2 completed flag, 3 start time, 4 street name, 5 house number read
					// through DatabaseUtilities.GetInt32, 6 activity, 7 sign ID, 8 MUTCD code.
					this.Add(new SignsEventsSearchInfo(drSignsEvents.GetInt32(0),
						drSignsEvents.GetInt32(1),
						drSignsEvents.GetInt32(2),
						drSignsEvents.GetString(3),
						drSignsEvents.GetString(4),
						Core.DatabaseUtilities.GetInt32(drSignsEvents, 5),
						drSignsEvents.GetString(6),
						drSignsEvents.GetString(7),
						drSignsEvents.GetString(8)));
				}
				// The list is locked again once loading is done, and then the sorted view is
				// built. GetDefaultColumnToSort returns 2, which GetSortExpression sends to its
				// default case, "SortDriveBy", and the view is sorted ascending on that.
				IsReadOnly = true;
				// now lets make it sortable and sort it by the driveby column
				GetSortedList(GetSortExpression(GetDefaultColumnToSort()), ListSortDirection.Ascending);
			}
		}
		#endregion
		#region static methods
		
		/// <summary>
		/// Builds the six headers for the list view. The array positions are the column indexes
		/// used by GetColumnBindings, GetSortExpression and GetDefaultColumnToSort, so a column
		/// added or moved here must be changed in all of them. The widths add up to 320.
		/// </summary>
		public static ColumnHeader[] GetColumnHeaders()
		{
			ColumnHeader[] columns = new ColumnHeader[6];

			for (int i = 0; i < 6; i++)
			{
				columns[i] = new ColumnHeader();
			}
			columns[0].Text = "X";
			columns[0].Width = 20;
			columns[1].Text = "Date";
			columns[1].Width = 48;
			columns[2].Text = "Route *";
			columns[2].Width = 100;
			columns[3].Text = "Activity";
			columns[3].Width = 70;
			columns[4].Text = "MUTCD";
			columns[4].Width = 41;
			columns[5].Text = "SignID";
			// the width becomes less important because all the column widths
			// are forced to fit the list view, it is a bug in the list view.
			// the width becomes more significant when the items are scrolled
			// beyond the ability of the control to show the whole list
			columns[5].Width = 41;

			return columns;
		}
		
		/// <summary>
		/// Index 2 is the Route header, whose sort expression comes from the default case in
		/// GetSortExpression.
		/// </summary>
		public static int GetDefaultColumnToSort()
		{
					
			return 2;
		}
		/// <summary>
		/// Returns the property names bound to each column, in header order. Index 0, Completed,
		/// sits under the X header.
		/// </summary>
		public static List<String>  GetColumnBindings()
		{
			List<String>  lss = new List<string>();
					
			//set up database DriveBy binding
			lss.Add("Completed");
			lss.Add("Date");
			lss.Add("Route");
			lss.Add("Activity");
			lss.Add("Mutcd");
			lss.Add("SignId");
		
			return lss;
		}
		
		/// <summary>
		/// Maps a column index to the property name the sorted view sorts on. Index 2, and any
		/// index outside 0 to 5, falls to the default "SortDriveBy"; for example, both 2 and 7 give
		/// SortDriveBy.
		/// </summary>
		public static string GetSortExpression(int sortedColumn)
		{
		
	
			string  retval = string.Empty;
			switch (sortedColumn)
			{
				case 0:
					retval = "SortCompleted";
					break;
				case 1:
					retval= "SortDate";
					break;
				case 3:
					retval= "SortActivity";
					break;
				case 4:
					retval= "SortMutcd";
					break;
				case 5:
					retval= "SortSignId";
					break;
				default:
					retval = "SortDriveBy";
					break;	
			}
		
			return retval;
			
		}
		
		/// <summary>
		/// Maps a filter choice to a SearchMethod: 0 gives uncompleted, 1 gives uncompleted and
		/// inserted or updated, 2 gives completed. Any other value, such as 3 or -1, returns All.
		/// </summary>
		public static SearchMethod GetFilterMethod(int filterIndex)
		{
			switch (filterIndex)
			{
				case (0):
					return SearchMethod.UnCompletedOnly;
				case (1):
					return SearchMethod.UnCompletedModifiedAndCreatedOnly;
				case (2):
					return SearchMethod.CompletedOnly;
				default:
					return SearchMethod.All;
		
			}
			
		}

		#endregion
		/// <summary>
		/// Wraps this list in a new CSLA SortedBindingList, sorts it on the given property and
		/// keeps it as the view that GetInfo, GetIndex and GetCount read, replacing any earlier
		/// view.
		/// </summary>
		public SortedBindingList<SignsEventsSearchInfo> GetSortedList(string sortedColumn, ListSortDirection sortedDirection)
		{
			sortedEvents = new SortedBindingList<SignsEventsSearchInfo>(this);
			sortedEvents.ApplySort(sortedColumn, sortedDirection);

			return sortedEvents;
 
		}
		/// <summary>
		/// Returns the item at a position in the sorted view. A negative index throws
		/// ArgumentException, and an index at or past the end throws MobileException, for example
		/// index 10 on a view of 10 items.
		/// </summary>
		public SignsEventsSearchInfo GetInfo(int index)
		{
			if ( index < 0 )
				throw new ArgumentException ("Error - invalid index");
			if ( index >= sortedEvents.Count)
				throw new MobileException(string.Format("Error trying to get index {0} from SignEventsSearchInfoList which has a size of {1}",index,  sortedEvents.Count));
			return sortedEvents[index];
		}
		/// <summary>
		/// Scans the sorted view in order and returns the position of the first item whose Oid
		/// equals the argument, or -1 if none does. The result is a position that GetInfo accepts.
		/// </summary>
		public int GetIndex(int oid)
		{
			int index = 0;
			foreach (SignsEventsSearchInfo ssi in sortedEvents)
			{ 
				if (ssi.Oid == oid)
					return index;
				index++;
			}

			return -1;
		}
		/// <summary>
		/// Returns the count of the sorted view, which wraps the same items as the list.
		/// </summary>
		public int GetCount()
		{
			return sortedEvents.Count;
		}

		}
}
