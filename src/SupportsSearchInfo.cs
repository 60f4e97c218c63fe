using System;
using System.Data.SqlServerCe;
using Csla;
using Csla.Data;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class SupportsSearchInfo : Csla.ReadOnlyBase<SupportsSearchInfo>
    {

        #region Business Methods

        private string supportId;
        private string route;
        private int? address;

        private SupportsSearchInfo()
        { /* require use of factory methods */ }

        internal SupportsSearchInfo(string supportId, 
                string route, int? address)
        {
            this.supportId = supportId;
            this.route = route;
            this.address = address;
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        /// <value>The ID.</value>
        public string SupportId
        {
            get
            {
                return supportId;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        /// <value>The address number and route.</value>
        public string Route
        {
            get
            {
                if (address == null)
                {
                    return route;
                }
                else
                {
                    return address.ToString() + " " + route;
                }
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        /// <value>The key used to sort by route and address.</value>
        public string SortDriveBy
        {
            get
            {
                if (address == null)
                {
                    if (route.Length > 0)
                    {
                        return "1" + route + supportId;
                    }
                    return "2" + supportId;
                }
                else
                {
                    return "1" + route + " " + string.Format("{0:0000000}", address) + supportId;
                }
            }
        }

        /// <summary>
        /// Returns the unique ID for this object.
        /// </summary>

        protected override object GetIdValue()
        {
            return 0;
        }
        #endregion
    }
}
