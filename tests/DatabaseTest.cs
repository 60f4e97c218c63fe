using System.Data.SqlServerCe;
using System.IO;
using System.Text.RegularExpressions;
using Csla.Data;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Signs.Business;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuateRio.Mobile.Signs.Tests
{
    /// <summary>
    /// Each test starts on the shipped schema, freshly created in the Database file, holding Seed.sql.
    /// </summary>
    public abstract class DatabaseTest
    {
        protected DatabaseTest()
        {
            string schema = File.ReadAllText("Schema.sql");
            // _cgWorkOrders is not in the schema, but a test creates it, so its name is added to
            // the tables dropped.
            foreach (Match table in Regex.Matches(schema + " CREATE TABLE _cgWorkOrders", @"CREATE TABLE (\w+)"))
                Run("DROP TABLE IF EXISTS " + table.Groups[1].Value);
            Run(schema + File.ReadAllText("Seed.sql"));
            // The lookup lists are cached between calls, so they are cleared to read the fresh
            // seed.
            ActivitiesInfoList.ClearList();
            MUTCDCodesInfoList.ClearList();
            RoutesInfoList.ClearList();
        }

        /// <summary>
        /// Runs SQL statements, split at each semicolon, as a synchronisation would.
        /// </summary>
        protected static void Run(string sql)
        {
            // Splitting at every semicolon means no statement may hold one inside a string
            // literal.
            foreach (string statement in sql.Split(';'))
            {
                if (statement.Trim().Length > 0)
                    using (SqlCeCommand cmd = new SqlCeCommand(statement, DbaseConnManager.GetConnection()))
                        cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The first column of the first row of a query, as the library's reader gives it.
        /// </summary>
        protected static object Value(string sql)
        {
            using (SqlCeCommand cmd = new SqlCeCommand(sql, DbaseConnManager.GetConnection()))
            using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                return dr.Read() && !dr.IsDBNull(0) ? dr.GetValue(0) : null;
        }
    }
}
