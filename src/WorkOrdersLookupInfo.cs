/*
 * Read-only work-order lookup row, filled by name from a data reader whose columns match
 * WorkOrdersLookupRecordset's fields with a leading underscore. Besides the raw values, it exposes
 * Entry for display, a SortDriveBy key, and start and stop dates as formatted text. Its identity
 * is the database oid.
 */
using System;
using System.Data.SqlServerCe;
using Csla.Data;
using Csla; 
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class WorkOrdersLookupInfo : Csla.ReadOnlyBase<WorkOrdersLookupInfo>
    {
        #region Business Methods

        private int oid;
        private string iD = string.Empty;
        private Double? hOUSENUM;
        private string sTREETNAME = string.Empty;
        private string issue = string.Empty;
        private string priority = string.Empty;
        private string assignedTo = string.Empty;
        private string department = string.Empty;
        private string activity = string.Empty;
        private SmartDate startDateActual = new SmartDate();
        private SmartDate stopDateActual = new SmartDate();
        private string status = string.Empty;

        private WorkOrdersLookupInfo()
        { /* require use of factory methods */ }

        /// <summary>
        /// Fetch assigns the date text first; the format set afterwards governs what
        /// StartDateActual and StopDateActual return: two-digit month, day and year separated by
        /// slashes.
        /// </summary>
        internal WorkOrdersLookupInfo(SafeDataReader dr)
        {
            Fetch(dr);

            startDateActual.FormatString = "MM'/'dd'/'yy";
            stopDateActual.FormatString = "MM'/'dd'/'yy";
        }

        /// <summary>
        /// House number 120 with "Main St" gives "120 Main St"; a null number gives the street
        /// alone. Since the number is a Double, a fractional value shows its decimals.
        /// </summary>
        public string Entry { get { if (hOUSENUM != null) { return hOUSENUM.ToString() + " " + sTREETNAME; } else { return sTREETNAME; } } }
        public string SortDriveBy
        {
            get
            {
                if (hOUSENUM == null)
                {
                    // A bare street name is a prefix of the padded keys, so entries without a
                    // number sort first within their street.
                    return sTREETNAME;
                }
                else
                {
                    // Zero-padding to seven digits makes text order match numeric order within a
                    // street: 120 becomes "Main St 0000120", which sorts before "Main St 0001000",
                    // whereas unpadded "120" would sort after "1000".
                    return sTREETNAME + " " + string.Format("{0:0000000}", hOUSENUM);
                }
            }
        }

        public int Oid { get { return oid; } }
        public string ID { get { return iD; } }
        public Double? HOUSENUM { get { return hOUSENUM; } }
        public string STREETNAME { get { return sTREETNAME; } }
        public string Issue { get { return issue; } }
        public string Priority { get { return priority; } }
        public string AssignedTo { get { return assignedTo; } }
        public string Department { get { return department; } }
        public string Activity { get { return activity; } }
        public string StartDateActual { get { return startDateActual.Text; } }
        public string StopDateActual { get { return stopDateActual.Text; } }
        public string Status { get { return status; } }

        private void Fetch(SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgWorkOrdersOid");
            iD = dr.GetString("_ID");
            hOUSENUM = DatabaseUtilities.GetDouble(dr, "_HOUSENUM");
            sTREETNAME = dr.GetString("_STREETNAME");
            issue = dr.GetString("_Issue");
            priority = dr.GetString("_Priority");
            assignedTo = dr.GetString("_AssignedTo");
            department = dr.GetString("_Department");
            activity = dr.GetString("_Activity");
            startDateActual.Text = dr.GetString("_StartDateActual");
            stopDateActual.Text = dr.GetString("_StopDateActual");
            status = dr.GetString("_Status");
        }

        /// <summary>
        /// Returns the Oid for this work order.
        /// </summary>

        protected override object GetIdValue()
        {
            // Equality and identity follow the database oid, not the displayed work order ID.
            return oid;
        }
        #endregion
    }
}
