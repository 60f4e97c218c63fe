/*
 * Loads a read-only snapshot of one sign support from the local SQL Server CE database and checks
 * whether a support ID exists. GetSignSupport creates the object, fills its private fields in
 * Fetch, then fills in missing measurement units with VerifySupportUnits. The properties return
 * the stored values, except the four measured quantities, which are returned as formatted text
 * through FormatQuantity. Fetch reads the support's attributes from the _cgSigns table by
 * _SupportID. Exists counts matching rows in the _cgSupports table by _ID instead.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using Csla;
using Csla.Data;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class SupportsInfo : Csla.ReadOnlyBase<SupportsInfo>
    {
        #region Business Methods

        private string id;
        private string supportType;
        private string supportBase;
        /// <summary>
        /// Nullable measurements stay null when the column holds no number, so the formatted
        /// properties can return an empty string instead of a zero.
        /// </summary>
        private double? length;
        private string lengthUnit;
        private string size;
        private int? addressNum;
        private string route;
        private string routeAhead;
        private string routeBack;
        private double? x;
        private double? y;
        private string position;
        private double? offset;
        private string offsetUnit;
        private double? distanceAhead;
        private string distanceAheadUnit;
        private double? distanceBack;
        private string distanceBackUnit;

        /// <summary>
        /// The private constructor means instances are only created through GetSignSupport.
        /// </summary>
        private SupportsInfo()
        { /* require use of factory methods */ }

        /// <summary>
        /// Input Data.
        /// </summary>
        /// <value>The support ID.</value>
        public string Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Gets the Support Type.
        /// </summary>
        public string SupportType
        {
            get
            {
                return supportType;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string SupportBase
        {
            get
            {
                return supportBase;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string Length
        {
            get
            {
                return FormatQuantity(length, lengthUnit);
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string Size
        {
            get
            {
                return size;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public int? AddressNum
        {
            get
            {
                return addressNum;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string Route
        {
            get
            {
                return route;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string RouteAhead
        {
            get
            {
                return routeAhead;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string RouteBack
        {
            get
            {
                return routeBack;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public double? X
        {
            get
            {
                return x;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public double? Y
        {
            get
            {
                return y;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string Position
        {
            get
            {
                return position;
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string Offset
        {
            get
            {
                return FormatQuantity(offset, offsetUnit);
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string DistanceAhead
        {
            get
            {
                return FormatQuantity(distanceAhead, distanceAheadUnit);
            }
        }

        /// <summary>
        /// Input Data.
        /// </summary>
        public string DistanceBack
        {
            get
            {
                return FormatQuantity(distanceBack, distanceBackUnit);
            }
        }

        /// <summary>
        /// Builds display text from a value and its unit. For example, 12.5 with "ft" gives "12.5
        /// ft". With a null or empty unit the same value gives "12.5". A null quantity gives an
        /// empty string whatever the unit. The number uses double.ToString, so its format follows
        /// the current culture.
        /// </summary>
        private string FormatQuantity(double? quantity, string unit)
        {
            string result = "";
            if (quantity != null)
            {
                result = quantity.ToString();
                if((unit != null) && (unit.Length > 0))
                {
                    result += " " + unit;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the unique ID for this object.
        /// </summary>
        protected override object GetIdValue()
        {
            return 0;
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Returns a SupportsInfo object from the current data source.
        /// </summary>
        public static SupportsInfo GetSignSupport(string supportId)
        {
            // Fetch must run before VerifySupportUnits, because Fetch overwrites every unit field
            // with whatever the database holds.
            SupportsInfo result = new SupportsInfo();
            result.Fetch(supportId);
            result.VerifySupportUnits();
            return result;
        }

        /// <summary>
        /// Replaces any null or empty unit with "ft", so a stored offset of 3 with no unit displays
        /// as "3 ft". Units that are already set are left unchanged. Because it is public, it can
        /// be called again after loading.
        /// </summary>
        public void VerifySupportUnits()
        {
            if(offsetUnit == null || offsetUnit.Length == 0) offsetUnit = "ft";
            if(distanceAheadUnit == null || distanceAheadUnit.Length == 0) distanceAheadUnit = "ft";
            if(distanceBackUnit == null || distanceBackUnit.Length == 0) distanceBackUnit = "ft";
            if(lengthUnit == null || lengthUnit.Length == 0) lengthUnit = "ft";
        }

        /// <summary>
        /// Returns true if a(n) SupportsInfo exists
        /// with the supplied <see cref="Id" />.
        /// </summary>
        public static bool Exists(string supportId)
        {
            // Any failure from the query is wrapped in a MobileException, with the original
            // exception kept as the inner exception.
            try
            {
                return DataPortalExists(supportId);
            }
            catch (Exception ex)
            {
                throw new MobileException("A database error occured while checking if a sign support exists.", ex);
            }
        }

        /// <summary>
        /// Runs a parameterized select against _cgSigns and copies the first matching row into the
        /// fields. Only the first row is read, even if several rows share the support ID. The
        /// connection comes from DbaseConnManager and is not disposed here; only the command and
        /// the reader are disposed.
        /// </summary>
        private void Fetch(string supportID)
        {
			SqlCeConnection cn = DbaseConnManager.GetConnection();
            
            string selectCommand = "Select _SupportType, _BaseType, _SupportLength, " +
                "_SupportLength_unit, _SupportSize, _HOUSENUM, " +
                "_STREETNAME, _RouteAhead, _RouteBack, _X, _Y, " +
                "_Position, _Offset, _Offset_unit, _DistanceAhead, " +
                "_DistanceAhead_unit, _DistanceBack, _DistanceBack_unit " +
                "From _cgSigns where _SupportID=@supportId";
			
            using (SqlCeCommand command = new SqlCeCommand(selectCommand, cn))
            {
                // A null ID is sent as DBNull. In SQL, "=" never matches NULL, so a null ID ends
                // in the not-found exception.
                command.Parameters.AddWithValue("@supportId", (object)supportID ?? DBNull.Value);
                using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
                {
                    // The ID is stored before the row check, so it is assigned even when the
                    // lookup then throws.
                    id = supportID;
                    if (dr.Read())
                    {
                        // The reader indexes are ordinal positions in the select list above.
                        // Adding, removing or reordering a column in the query shifts every later
                        // index, so both must change together.
                        supportType = dr.GetString(0);
                        supportBase = dr.GetString(1);
                        length = DatabaseUtilities.GetDouble(dr, 2);
                        lengthUnit = dr.GetString(3);
                        size = dr.GetString(4);
                        addressNum = DatabaseUtilities.GetInt32(dr, 5);
                        route = dr.GetString(6);
                        routeAhead = dr.GetString(7);
                        routeBack = dr.GetString(8);
                        x = DatabaseUtilities.GetDouble(dr, 9);
                        y = DatabaseUtilities.GetDouble(dr, 10);
                        position = dr.GetString(11);
                        offset = DatabaseUtilities.GetDouble(dr, 12);
                        offsetUnit = dr.GetString(13);
                        distanceAhead = DatabaseUtilities.GetDouble(dr, 14);
                        distanceAheadUnit = dr.GetString(15);
                        distanceBack = DatabaseUtilities.GetDouble(dr, 16);
                        distanceBackUnit = dr.GetString(17);
                       
                    }
                    else
                    {
                        // A missing support raises an exception instead of returning an empty
                        // object, so GetSignSupport never returns an unloaded instance.
                        throw new MobileException("Support Not Found");
                    }
                }
            }
        }

        #region Data Access - Insert, Update, and Delete

        /// <summary>
        /// Counts rows whose _ID equals the given ID. A count of zero, or no row at all, gives
        /// false; any positive count gives true. This checks the _cgSupports table, not the
        /// _cgSigns table that Fetch reads.
        /// </summary>
        private static bool DataPortalExists(string supportId)
        {
			SqlCeConnection cn = DbaseConnManager.GetConnection();

            string selectCommand = "SELECT COUNT(_cgSupportsOID) FROM _cgSupports "
                + "WHERE _ID=@supportId";
	
            using (SqlCeCommand command = new SqlCeCommand(selectCommand, cn))
            {
                command.Parameters.AddWithValue("@supportId", (object)supportId ?? DBNull.Value);
                using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
                {
                    if (dr.Read())
                    {
						int count = dr.GetInt32(0);
                        if (count == 0)
                        {
                            return false;
                        }
                        return true;
                    }
                    return false;
                }
            }

        }
        #endregion

        #endregion // Data Access
    }
}
