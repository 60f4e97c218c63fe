using System;
using System.Data.SqlServerCe;
using Csla.Data;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// Helpers for building SQL and reading values and rows of the database.
    /// </summary>
    public static class DatabaseUtilities
    {
        #region SQL Literals

        /// <summary>
        /// Gets the SQL literal of a string: quoted, each quote doubled; NULL for null.
        /// </summary>
        public static string FormatStringValue(string value)
        {
            if (value == null)
            {
                return "NULL";
            }
            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Gets the SQL literal of a number; NULL for null.
        /// </summary>
        public static string FormatIntegerValue(int? value)
        {
            if (!value.HasValue)
            {
                return "NULL";
            }
            return value.Value.ToString();
        }

        #endregion

        #region Reading Values

        /// <summary>
        /// Reads a column as a whole number (a float is converted); null for NULL.
        /// </summary>
        public static int? GetInt32(SafeDataReader dr, string columnName)
        {
            return GetInt32(dr, dr.GetOrdinal(columnName));
        }

        public static int? GetInt32(SafeDataReader dr, int index)
        {
            if (dr.IsDBNull(index))
            {
                return null;
            }
            return Convert.ToInt32(dr.GetValue(index));
        }

        /// <summary>
        /// Reads a column as a double; null for NULL.
        /// </summary>
        public static double? GetDouble(SafeDataReader dr, string columnName)
        {
            return GetDouble(dr, dr.GetOrdinal(columnName));
        }

        public static double? GetDouble(SafeDataReader dr, int index)
        {
            if (dr.IsDBNull(index))
            {
                return null;
            }
            return dr.GetDouble(index);
        }

        /// <summary>
        /// Reads a yes/no column: non-zero is true, NULL is false.
        /// </summary>
        public static bool GetBool(SafeDataReader dr, string columnName)
        {
            int? value = GetInt32(dr, columnName);
            return value.HasValue && value.Value != 0;
        }

        #endregion

        #region Queries

        /// <summary>
        /// Gets the _ID of the row of a table whose &lt;table&gt;Oid column is the given oid; "" when there is none.
        /// </summary>
        public static string GetIdFromOid(string tableName, int oid)
        {
            return Convert.ToString(GetFirstValue("SELECT _ID FROM " + tableName + " WHERE " + tableName + "Oid = " + oid));
        }

        /// <summary>
        /// Whether the database holds the table.
        /// </summary>
        public static bool DoesTableExist(string tableName)
        {
            try
            {
                GetFirstValue("SELECT COUNT(*) FROM " + tableName);
                return true;
            }
            catch (MobileException)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether a row with that _ID is in the table or in its lookup copy (table + "Lookup").
        /// </summary>
        public static bool Exists(string tableName, string id)
        {
            string foundTableName = string.Empty;
            int oid = 0;
            return GetTableNameAndOidFromId(tableName, tableName + "Lookup", "_ID", id, tableName + "Oid",
                ref foundTableName, ref oid);
        }

        /// <summary>
        /// Looks for the id in the table, where it exists, then in the lookup table, and gives the name of
        /// the table where it was found and the oid of its row; false when it is in neither.
        /// </summary>
        public static bool GetTableNameAndOidFromId(string tableName, string lookupTableName, string idColumn,
            string id, string oidColumn, ref string foundTableName, ref int oid)
        {
            foreach (string name in new string[] { tableName, lookupTableName })
            {
                if (!DoesTableExist(name))
                {
                    continue;
                }
                object value = GetFirstValue("SELECT " + oidColumn + " FROM " + name + " WHERE " + idColumn + " = " + FormatStringValue(id));
                if (value != null)
                {
                    foundTableName = name;
                    oid = Convert.ToInt32(value);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs a query and gets the first column of its first row; null when there is no row or it is NULL.
        /// </summary>
        internal static object GetFirstValue(string sql)
        {
            SqlCeConnection conn = null;
            SqlCeCommand cmd = null;
            SafeDataReader dr = null;

            try
            {
                conn = DbaseConnManager.GetConnection();
                cmd = new SqlCeCommand(sql, conn);
                dr = new SafeDataReader(cmd.ExecuteReader());
                if (dr.Read() && !dr.IsDBNull(0))
                {
                    return dr.GetValue(0);
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new MobileException("A database error occured while reading the database.", ex);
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

        #endregion
    }
}
