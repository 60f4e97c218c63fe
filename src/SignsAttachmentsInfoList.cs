namespace QuateRio.Mobile.Signs.Business
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlServerCe;
    using Csla;
    using Csla.Data;
    using QuateRio.Mobile.Core;
    
    /// <summary>
    /// SignsAttachmentsInfoList (read only list).<br/>
    /// This is a generated base class <see cref="SignsAttachmentsInfoList"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is a read only collection of <see cref="SignsAttachmentsInfo"/> objects.
    /// </remarks>
    [Serializable()]
    public class SignsAttachmentsInfoList : ReadOnlyListBase<SignsAttachmentsInfoList, SignsAttachmentsInfo>
    {
        #region Constructors

        private SignsAttachmentsInfoList()
        { /* require use of factory methods */ }
        #endregion

        #region Sorted and Filtered List

        /// <summary>
        /// Gets a filtered list of objects based on the search query and direction given.
        /// </summary>      
        /// <param name="sortProperty">The name of the object's property to sort by.</param>
        /// <param name="sortDirection">The direction the list should be sorted in.</param>
        /// <param name="filterProperty">The name of the object's property to filter by.</param>
        /// <param name="filter">The values to filter by.</param>
        /// <returns>A sorted list of the objects.</returns>
        public SortedBindingList<SignsAttachmentsInfo> GetSortedFilteredList(string sortProperty, ListSortDirection sortDirection, string filterProperty, string filter)
        {
            FilteredBindingList<SignsAttachmentsInfo> filteredList = new FilteredBindingList<SignsAttachmentsInfo>(this,
                new FilterProvider(FilterHandler.StartsWith));

            filteredList.ApplyFilter(filterProperty, filter);

            SortedBindingList<SignsAttachmentsInfo> sortedList = new SortedBindingList<SignsAttachmentsInfo>(filteredList);
            sortedList.ApplySort(sortProperty, sortDirection);

            return sortedList;
        }
        #endregion

        #region Factory Methods

        #region Factory Method

        /// <summary>
        /// Factory method for a read only collection of SignsAttachmentsInfo objects for a given parent sign.
        /// </summary>
        /// <param name="parentOid">The parent's oid of the attachments.</param>
        /// <returns>The read only list of SignsAttachmentsInfo objects.</returns>
        public static SignsAttachmentsInfoList GetList(int parentOid)
        {
            try
            {
                SignsAttachmentsInfoList list = new SignsAttachmentsInfoList();
                list.Fetch(parentOid);
                return list;
            }
            catch (Exception ex)
            {
                // Convert any SQL exceptions into MobileExceptions
                // that the mobile user interface is able to handle.
                throw new MobileException("Unable to retrieve list of SignsAttachments", ex);
            }
        }
        /// <summary>
        /// Creates a collection of <see cref="SignsAttachmentsInfo"/> objects.
        /// <param name="parentOid">The parent's oid of the attachments.</param>
        /// </summary>
        private void Fetch(int parentOid)
        {
            string sqlCommand = String.Format("Select _cgSigns_cgAttachments._cgAttachmentsOid, _cgSigns_cgAttachments._FileDateTime From _cgSigns_cgAttachments WHERE (_cgSignsOid = {0})", parentOid);

            SqlCeConnection cn = null;
            SqlCeCommand command = null;
            SafeDataReader dr = null;

            try
            {
                // Open connection;
                cn = DbaseConnManager.GetConnection();
                // Create command
                command = new SqlCeCommand(sqlCommand, cn);
                // Execute query
                dr = new SafeDataReader(command.ExecuteReader());
                // Populate the object
                IsReadOnly = false;
                while (dr.Read())
                    this.Add(new SignsAttachmentsInfo(dr));
                IsReadOnly = true;
            }
            finally
            {
                // Cleanup
                if (command != null)
                    command.Dispose();
                if (dr != null)
                    dr.Dispose();
            }
        }
        #endregion
        #endregion /* Factory Methods */
    }
}
