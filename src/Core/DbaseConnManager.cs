using System.Data.SqlServerCe;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// Holds the program's one database connection, shared by every business object.
    /// </summary>
    public static class DbaseConnManager
    {
        private static SqlCeConnection connection;

        /// <summary>
        /// Gets the open connection to the database file of the Database setting, opening it at the first call.
        /// </summary>
        public static SqlCeConnection GetConnection()
        {
            if (connection == null)
            {
                SqlCeConnection conn = new SqlCeConnection("Data Source=" + Settings.GetSetting("Database"));
                conn.Open();
                connection = conn;
            }
            return connection;
        }
    }
}
