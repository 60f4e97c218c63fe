/*
 * Holds one read-only row of the signs table for list display. SignsInfoList fills it from a
 * SafeDataReader, and it derives display and sort text from the street name and the optional house
 * number.
 */
using System;
using Csla;
using Csla.Data;
using System.Data;
using QuateRio.Mobile.Core;
using System.Text;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class SignsInfo : ReadOnlyBase<SignsInfo>
    {
		private int oid;
        private string iD = string.Empty;
        private string legend = string.Empty;
        private string sTREETNAME = string.Empty;
        /// <summary>
        /// Nullable, so a sign without an address number is shown and sorted by street alone.
        /// </summary>
        private double? hOUSENUM = null;
        private string supportID = string.Empty;


        private SignsInfo() { }

        internal SignsInfo(SafeDataReader  dr)
        {
            this.Fetch(dr);
        }

		public int Oid
		{
			get { return oid; }
		}
		
       
        public string ID
        {
            get { return iD; }
        }
        public string Legend
        {
            get { return legend; }
        }
        public string STREETNAME
        {
            get { return sTREETNAME; }
        }
        public double? HOUSENUM
        {
            get { return hOUSENUM; }
        }
        public string SupportID
        {
            get { return supportID; }
        }
        public string Entry
        {
            get 
            { 
                // E.g. house number 120 on "Main St" yields "120 Main St"; with no number the
                // result is only "Main St".
                if (this.hOUSENUM.HasValue)
                    return this.hOUSENUM.ToString() + " " + this.sTREETNAME;
                else
                    return this.sTREETNAME;
            }
            
        }
        public string SortDriveBy
        {
            get
            {
                // The street comes first and the number is zero-padded to seven digits, e.g. "Main
                // St 0000120". String sorting then groups rows by street and orders the numbers
                // numerically; fractions are rounded off in this key.
                if (!this.hOUSENUM.HasValue)
                    return this.sTREETNAME;
                else
                    return this.sTREETNAME + " " + string.Format("{0:0000000}", this.hOUSENUM);
            }
        }
		private void Fetch(SafeDataReader dr)
		{
			oid				 = dr.GetInt32("_cgSignsOid");
			iD				 = dr.GetString("_ID");
			legend			 = dr.GetString("_Legend");
			sTREETNAME		 = dr.GetString("_STREETNAME");
            hOUSENUM         = DatabaseUtilities.GetDouble(dr, "_HOUSENUM");
            supportID		 = dr.GetString ("_SupportID");
		}

        protected override object GetIdValue()
        {
            return oid;
        }
    }
}
