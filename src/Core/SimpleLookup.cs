using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using Csla.Data;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// The values of a simple lookup table: an Oid column, then the value column.
    /// </summary>
    [Serializable()]
    public class SimpleLookup : List<string>
    {
        /// <summary>
        /// Loads the values of the table "_" + tableName, such as _cgDirections for "cgDirections".
        /// </summary>
        protected SimpleLookup(string tableName)
        {
            SqlCeConnection conn = null;
            SqlCeCommand cmd = null;
            SafeDataReader dr = null;

            try
            {
                conn = DbaseConnManager.GetConnection();
                cmd = new SqlCeCommand("SELECT * FROM _" + tableName, conn);
                dr = new SafeDataReader(cmd.ExecuteReader());
                while (dr.Read())
                {
                    Add(dr.GetString(1));
                }
            }
            catch (Exception ex)
            {
                throw new MobileException("A database error occured while reading _" + tableName, ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }

                if (dr != null)
                {
                    dr.Dispose();
                }
            }
        }
    }
}
