namespace QuateRio.Mobile.Signs.Business
{
    using System;
    using System.ComponentModel;
    using System.Data.SqlServerCe;
    using System.Text;
    using Csla;
    using Csla.Data;
    using Csla.Validation;
    using QuateRio.Mobile.Core;

    /// <summary>
    /// SignsAttachments (editable root object).<br/>
    /// This is a generated <see cref="SignsAttachments"/> business object.
    /// This class is an editable child object.
    /// </summary>
    /// <remarks>
    /// This class contains one or more management methods for retrieving, adding, and removing the object.
    /// <list type="bullet">
    /// <item>
    /// <description>
    /// <see cref="GetSignsAttachments"/> provides code to retrieve a single object based on its ID.  
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <see cref="NewSignsAttachments"/> provides code to create a new object.  
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <see cref="DeleteSignsAttachments"/> provides code to delete a single object based on its ID.  
    /// </description>
    /// </item>
    /// </list>
    /// </remarks>
    [Serializable()]
    public class SignsAttachments : MobileBusinessBase<SignsAttachments>
    {
        #region Fields

        private int oid;
        private int parentOid;
        private string attachment = string.Empty;
        private SmartDate fileDateTime = new SmartDate();
        private string notes = string.Empty;
        private int? captured;
        private static Random random = new Random();
        private static DateTime nextFileTime;

        #endregion

        #region Constructors

        private SignsAttachments()
        {
            // prevent direct creation of this class
            fileDateTime.FormatString = "MM'/'dd'/'yy hh:mm tt";
            PropertyChanged += new PropertyChangedEventHandler(BusinessObject_PropertyChanged);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Oid.
        /// </summary>
        public int Oid
        {
            get { return oid; }
        }

        /// <summary>
        /// Gets the Oid of the parent sign.
        /// </summary>
        public int ParentOid
        {
            get { return parentOid; }
        }

        /// <summary>
        /// Gets or sets the attachment file name; the attachments directory is prepended when set.
        /// </summary>
        public string Attachment
        {
            // The field keeps the full path including the attachments directory, but callers only
            // ever see the file name.
            get { return StringUtils.GetFileNameFromPath(attachment); }
            set
            {
                if (value == null)
                    value = string.Empty;
                value = StringUtils.GetFileNameFromPath(value);
                // Only file names are compared. Setting the same name under another directory is
                // not a change and leaves the stored path alone.
                if (Attachment != value)
                {
                    // The directory is re-read from settings on each change, so the stored path
                    // follows the current setting, not the path that was passed in.
                    attachment = Settings.GetSetting("SignsAttachmentsDir") + "\\" + value;
                    PropertyHasChanged("Attachment");
                }
            }
        }

        /// <summary>
        /// Gets or sets the file date and time.
        /// </summary>
        public string FileDateTime
        {
            get { return fileDateTime.Text; }
            set
            {
                if (value == null)
                    value = string.Empty;
                // An empty string clears the date, because null was turned into string.Empty
                // above.
                if (fileDateTime != value)
                {
                    fileDateTime.Text = value;
                    PropertyHasChanged("FileDateTime");
                }
            }
        }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        public string Notes
        {
            get { return notes; }
            set
            {
                if (value == null)
                    value = string.Empty;
                if (notes != value)
                {
                    notes = value;
                    PropertyHasChanged("Notes");
                }
            }
        }

        /// <summary>
        /// Gets or sets the captured flag.
        /// </summary>
        public int? Captured
        {
            get { return captured; }
            set
            {
                if (captured != value)
                {
                    captured = value;
                    PropertyHasChanged("Captured");
                }
            }
        }

        #endregion

        #region Validation Rules

        protected override void AddBusinessRules()
        {
            // These rules read the Attachment property, so they check the file name only. The
            // directory prefix does not count toward the 254-character limit.
            ValidationRules.AddRule(CommonRules.StringRequired, "Attachment");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Attachment", 254));
            AddCustomBusinessRules();
        }

        #endregion

        #region Identity

        protected override object GetIdValue()
        {
            // The random oid serves as the identity used for equality. Two objects with the same
            // oid count as the same object.
            return oid;
        }

        #endregion

        #region Factory Method

        /// <summary>
        /// Factory method. Creates a new <see cref="SignsAttachments"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="SignsAttachments"/> object.</returns>
        public static SignsAttachments NewSignsAttachments(int parentOid)
        {
            SignsAttachments returnValue = new SignsAttachments();

            // The oid is drawn at random from 0 to 899,999,999 rather than issued by the database.
            // The Insert statement writes it as the row key.
            returnValue.oid = random.Next(900000000);
            returnValue.parentOid = parentOid;
            returnValue.fileDateTime.Text = DateTime.Now.ToString("MM'/'dd'/'yy hh:mm tt");
            // no two photos share a file name: one taken within a second of the last is named a second after it
            DateTime fileTime = DateTime.Now;
            if (fileTime < nextFileTime)
                fileTime = nextFileTime;
            nextFileTime = fileTime.AddSeconds(1);
            // The file name is the parent sign's id followed by "-MMddyy-HHmmss.jpg", using the
            // 24-hour clock. FileDateTime above uses the 12-hour clock with AM/PM and reads the
            // clock separately, so the two may differ slightly.
            returnValue.attachment = Settings.GetSetting("SignsAttachmentsDir") + '\\' + DatabaseUtilities.GetIdFromOid("_cgSigns", parentOid) + fileTime.ToString("-MMddyy-HHmmss") + ".jpg";
            // mark new object
            returnValue.OnNew();

            return returnValue;
        }
        #endregion

        #region Factory Methods

        /// <summary>
                /// Factory method. This method loads an existing <see cref="SignsAttachments"/> object from the database, based on given criteria.
        ///  </summary>
        /// <param name="oid">The Oid.</param>
        public static SignsAttachments GetSignsAttachments(int oid)
        {
            SignsAttachments returnValue = new SignsAttachments();
            try
            {
                // Any exception, including a failure inside Fetch, is rethrown as a
                // MobileException with the original as its inner exception.
                returnValue.DataPortal_Fetch(new Criteria(oid));
            }
            catch (Exception ex)
            {
                // Convert any SQL exceptions into MobileExceptions
                // that the mobile user interface is able to handle.
                throw new MobileException("A database error occured while getting record", ex);
            }
            return returnValue;
        }
        /// <summary>
        /// Factory method. Deletes a <see cref="SignsAttachments"/> object, based on given parameters.
        /// </summary>
        /// <param name="oid">The Oid of the SignsAttachments to delete.</param>
        public static void DeleteSignsAttachments(int oid)
        {
            try
            {
                // A failure in the load inside DataPortal_Delete arrives here already as a
                // MobileException and is wrapped a second time.
                DataPortal_Delete(oid);
            }
            catch (Exception ex)
            {
                // Convert any SQL exceptions into MobileExceptions
                // that the mobile user interface is able to handle.
                throw new MobileException("A database error occured while deleting record", ex);
            }
        }

        #endregion

        #region Data Access

        #region Criteria

        /// <summary>
        /// Nested class to contain the SQL CE query parameters.
        /// </summary>
        private class Criteria
        {
            private int _oid;

            /// <summary>
            /// Initializes a new instance of the <see cref="Criteria"/> class.
            /// </summary>
            /// <param name="oid">The Oid.</param>
            public Criteria(int oid)
            {
                this._oid = oid;
            }
            /// <summary>
            /// Gets the Oid.
            /// </summary>
            /// <value>The Oid.</value>
            public int Oid
            {
                get { return _oid; }
            }
        }
        #endregion

        #region Data Access - Fetch
        /// <summary>
        /// Loads a <see cref="SignsAttachments"/> object from the
        /// database, based on given parameters.
        /// </summary>
        /// <param name="criteria">The Criteria.</param>
        private void DataPortal_Fetch(Criteria criteria)
        {
            string sqlCommand = String.Format("Select _cgAttachmentsOid, _cgSignsOid, _Attachment, _FileDateTime, _Notes, captured" +
                                 " FROM _cgSigns_cgAttachments WHERE _cgAttachmentsOid = {0}", criteria.Oid.ToString());
            SqlCeConnection cn = null;
            SqlCeCommand command = null;
            SafeDataReader dr = null;

            try
            {
                // Open connection
                cn = DbaseConnManager.GetConnection();
                // Create command
                command = new SqlCeCommand(sqlCommand, cn);
                // Execute query
                dr = new SafeDataReader(command.ExecuteReader());
                dr.Read();
                Fetch(dr);
                // Run child classes AfterFetch methods after fetching the object
                AfterFetch();
                // flag object as unchanged
                MarkOld();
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

        /// <summary>
        /// Loads a <see cref="SignsAttachments"/> object based on a <see cref="SafeDataReader"/> object.
        /// </summary>
        /// <param name="dr">The <see cref="SafeDataReader"/> object to use.</param>
        private void Fetch(SafeDataReader dr)
        {
            // Load the properties.
            oid = dr.GetInt32("_cgAttachmentsOid");
            parentOid = dr.GetInt32("_cgSignsOid");
            // The stored value includes the directory. The Attachment getter strips it on the way
            // out.
            attachment = dr.GetString("_Attachment");
            fileDateTime.Text = dr.GetString("_FileDateTime");
            notes = dr.GetString("_Notes");
            // captured can be null in the table, so it is read through DatabaseUtilities rather
            // than dr.GetInt32.
            captured = DatabaseUtilities.GetInt32(dr, "captured");
        }

        #endregion

        #region Data Access - Insert

        /// <summary>
        /// Inserts a new <see cref="SignsAttachments"/> object in the database.
        /// </summary>
        protected override void Insert()
        {
            string sqlCommand = "INSERT INTO _cgSigns_cgAttachments" +
                                 " (_cgAttachmentsOid, _cgSignsOid, _Attachment, _FileDateTime, _Notes, captured, inserted)" +
                                 " VALUES ({0}, {1}, {2}, {3}, {4}, {5}, 1)";

            // The full stored path is written, not the file name returned by the Attachment
            // property.
            sqlCommand = String.Format(sqlCommand, Oid, ParentOid,
                                     DatabaseUtilities.FormatStringValue(attachment),
                                     DatabaseUtilities.FormatStringValue(FileDateTime),
                                     DatabaseUtilities.FormatStringValue(Notes),
                                     DatabaseUtilities.FormatIntegerValue(Captured));
            SqlCeConnection cn = null;
            SqlCeCommand command = null;

            try
            {
                // Run child classes BeforeInsert methods before updating the object
                BeforeInsert();
                // Open connection
                cn = DbaseConnManager.GetConnection();
                // Create command
                command = new SqlCeCommand(sqlCommand, cn);
                // Execute query
                command.ExecuteNonQuery();
                // Run child classes AfterInsert methods after updating the object
                AfterInsert();
                // flag object as unchanged
                MarkOld();
            }
            finally
            {
                // Cleanup
                if (command != null)
                    command.Dispose();
            }
        }

        #endregion

        #region Data Access - Update

        /// <summary>
        /// Updates an existing <see cref="SignsAttachments"/> object in the database.
        /// </summary>
        protected override void Update()
        {
            string sqlCommand = "UPDATE _cgSigns_cgAttachments SET " +
                                "[_cgAttachmentsOid] = " + Oid +
                                ", [_cgSignsOid] = " + ParentOid +
                                ", [_Attachment] = " + DatabaseUtilities.FormatStringValue(attachment) +
                                ", [_FileDateTime] = " + DatabaseUtilities.FormatStringValue(FileDateTime) +
                                ", [_Notes] = " + DatabaseUtilities.FormatStringValue(Notes) +
                                ", [captured] = " + DatabaseUtilities.FormatIntegerValue(Captured) +
                                ", [updated] = 1" +
                                " WHERE _cgAttachmentsOid = " + Oid.ToString();

            SqlCeConnection cn = null;
            SqlCeCommand command = null;

            try
            {
                // Run child classes BeforeUpdate methods before updating the object
                BeforeUpdate();
                // Open connection
                cn = DbaseConnManager.GetConnection();
                // Create command
                command = new SqlCeCommand(sqlCommand, cn);
                // Execute query
                command.ExecuteNonQuery();
                // Run child classes AfterUpdate methods after updating the object
                AfterUpdate();
                // flag object as unchanged
                MarkOld();
            }
            finally
            {
                // Cleanup
                if (command != null)
                    command.Dispose();
            }
        }
        #endregion

        #region Data Access - DataPortal_Delete

        /// <summary>
        /// Deletes a <see cref="SignsAttachments"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="oid">The oid of the SignsAttachments to delete.</param>
        private static void DataPortal_Delete(int oid)
        {
            SqlCeConnection cn = null;
            SqlCeCommand command = null;

            try
            {
                // Run child classes BeforeDelete methods before deleting the object.
                SignsAttachments tempObject = SignsAttachments.GetSignsAttachments(oid);
                tempObject.BeforeDelete();

                // Open connection
                cn = DbaseConnManager.GetConnection();
                // Create command
                string sqlCommand = String.Format("DELETE FROM _cgSigns_cgAttachments" +
                                     " WHERE _cgAttachmentsOid = " + oid.ToString(), oid);

                command = new SqlCeCommand(sqlCommand, cn);
                // Execute query
                command.ExecuteNonQuery();
                // Run child classes AfterDelete methods after deleting the object.
                tempObject.AfterDelete();
            }
            finally
            {
                // Cleanup
                if (command != null)
                    command.Dispose();
            }
        }
        #endregion

        #region Data Access - DataPortal_CanDelete
        /// <summary>
        /// Determines if a <see cref="SignsAttachments"/> object can be deleted.
        /// </summary>
        /// <param name="oid">The primary key parameter.</param>
        /// <returns>A value indicating whether the object can be deleted.</returns>
        public static bool CanDelete(int oid)
        {
            try
            {
                return DataPortalCanDelete(oid);
            }
            catch (Exception ex)
            {
                // Convert any SQL exceptions into MobileExceptions
                // that the mobile user interface is able to handle.
                    throw new MobileException("A database error occured while checking if a record may be deleted.", ex);
            }
        }
        /// <summary>
        /// Determines if a <see cref="SignsAttachments"/> object can be deleted.
        /// </summary>
        /// <param name="oid">The primary key parameter.</param>
        /// <returns>A value indicating whether the object can be deleted.</returns>
        private static bool DataPortalCanDelete(int oid)
        {
            SqlCeConnection cn = null;
            SqlCeCommand command = null;
            SafeDataReader dr = null;
            // This returns true only when the row exists and has inserted = 1, a flag that Insert
            // sets. An oid with no row gives a count of zero and returns false.
            string sqlCommand = String.Format("SELECT COUNT(*) FROM _cgSigns_cgAttachments WHERE inserted = 1 and _cgAttachmentsOid = " + oid.ToString(), oid);

            // Database connection search logic
            try
            {
                // Open connection;
                cn = DbaseConnManager.GetConnection();
                // Create command
                command = new SqlCeCommand(sqlCommand, cn);
                // Execute query
                dr = new SafeDataReader(command.ExecuteReader());
                dr.Read();
                if (dr.GetInt32(0) > 0)
                    return true;
                else
                    return false;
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
        #endregion
        # region BusinessLogicSection

        public static bool Exists(int oid)
        {
            SignsAttachmentsExistsCommand query = new SignsAttachmentsExistsCommand();
            // The existence check is delegated to ExistCommand, using the table and key column
            // named in SignsAttachmentsExistsCommand.
            return query.Exists(oid);
        }

        /// <summary>
        /// Command that checks whether a <see cref="SignsAttachments"/> record exists.
        /// </summary>
        public class SignsAttachmentsExistsCommand : ExistCommand
        {
            protected override string GetTableName()
            {
                return "_cgSigns_cgAttachments";
            }

            protected override string GetColumnName()
            {
                return "_cgAttachmentsOid";
            }
        }
        #endregion
    }
}
