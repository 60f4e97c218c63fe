using System;
using Csla;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    /// <summary>
    /// An event of a sign, as a row of the events search list.
    /// </summary>
    [Serializable()]
    public class SignsEventsSearchInfo : Csla.ReadOnlyBase<SignsEventsSearchInfo>
    {
        #region Business Methods

        private int oid;
        private int signsOid;
        private int completed;
        private SmartDate whenStarted = new SmartDate();
        private string streetName;
        private int? houseNumber;
        private string activity;
        private string signId;
        private string mutcd;

        private SignsEventsSearchInfo()
        { /* require use of factory methods */ }

        internal SignsEventsSearchInfo(int oid, int signsOid, int completed, string whenStarted,
                string streetName, int? houseNumber, string activity, string signId, string mutcd)
        {
            this.oid = oid;
            this.signsOid = signsOid;
            this.completed = completed;
            this.whenStarted.Text = whenStarted;
            this.whenStarted.FormatString = "MM'/'dd'/'yy";
            this.streetName = streetName;
            this.houseNumber = houseNumber;
            this.activity = activity;
            this.signId = signId;
            this.mutcd = mutcd;
        }

        /// <summary>
        /// Gets the Oid of the event.
        /// </summary>
        public int Oid
        {
            get { return oid; }
        }

        /// <summary>
        /// Gets the Oid of the event's sign.
        /// </summary>
        public int SignsOid
        {
            get { return signsOid; }
        }

        /// <summary>
        /// Gets "X" for a completed event.
        /// </summary>
        public string Completed
        {
            get { return completed != 0 ? "X" : string.Empty; }
        }

        /// <summary>
        /// Gets the date the event started.
        /// </summary>
        public string Date
        {
            get { return whenStarted.Text; }
        }

        /// <summary>
        /// Gets the address number and route of the sign.
        /// </summary>
        public string Route
        {
            get
            {
                if (houseNumber == null)
                {
                    return streetName;
                }
                return houseNumber.ToString() + " " + streetName;
            }
        }

        public string Activity
        {
            get { return activity; }
        }

        public string Mutcd
        {
            get { return mutcd; }
        }

        public string SignId
        {
            get { return signId; }
        }

        /// <summary>
        /// Gets the key used to sort by route and address.
        /// </summary>
        public string SortDriveBy
        {
            get
            {
                if (houseNumber == null)
                {
                    return streetName;
                }
                return streetName + " " + string.Format("{0:0000000}", houseNumber);
            }
        }

        public string SortCompleted
        {
            get { return Completed + SortDriveBy; }
        }

        /// <summary>
        /// Gets the key used to sort by date: year, month and day, then drive-by.
        /// </summary>
        public string SortDate
        {
            get
            {
                SmartDate sortDate = whenStarted;
                sortDate.FormatString = "yyyy'/'MM'/'dd";
                return sortDate.Text + SortDriveBy;
            }
        }

        public string SortActivity
        {
            get { return activity + SortDriveBy; }
        }

        public string SortMutcd
        {
            get { return mutcd + SortDriveBy; }
        }

        public string SortSignId
        {
            get { return signId + SortDriveBy; }
        }

        /// <summary>
        /// Returns the Oid of the event.
        /// </summary>
        protected override object GetIdValue()
        {
            return oid;
        }
        #endregion
    }
}
