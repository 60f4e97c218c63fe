namespace QuateRio.Mobile.Signs.Business
{
    using System;
    using System.Data;
    using System.Text;
    using Csla;
    using Csla.Data;
    using QuateRio.Mobile.Core;

    /// <summary>
    /// SignsAttachmentsInfo (read only object).<br/>
    /// This is a generated <see cref="SignsAttachmentsInfo"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is a read only root object.
    /// </remarks>
    [Serializable()]
    public class SignsAttachmentsInfo : ReadOnlyBase<SignsAttachmentsInfo>
    {
        #region Fields

        private int oid;
        private SmartDate fileDateTime = new SmartDate();

        #endregion

        #region Constructors

        private SignsAttachmentsInfo()
        { /* require use of factory method */ }
        
        internal SignsAttachmentsInfo(SafeDataReader dr)
        {
            // populate the properties
            Fetch(dr);
            fileDateTime.FormatString = "MM'/'dd'/'yy hh:mm tt";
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
        /// Gets the file date and time.
        /// </summary>
        public string FileDateTime
        {
            get { return fileDateTime.Text; }
        }

        #endregion

        #region Data Access

        private void Fetch(SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgAttachmentsOid");
            fileDateTime.Text = dr.GetString("_FileDateTime");
        }

        protected override object GetIdValue()
        {
            return oid;
        }

        #endregion
    }
}
