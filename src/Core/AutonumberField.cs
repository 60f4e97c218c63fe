using System;
using System.Data.SqlServerCe;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// Gives the next free ID of a kind of record, kept by name in the _Autonumbers table.
    /// </summary>
    public class AutonumberField
    {
        private string name;

        public AutonumberField(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Gets the next free ID, "1" when none is stored yet, without using it up.
        /// </summary>
        public string GetNewID()
        {
            object nextId = DatabaseUtilities.GetFirstValue(GetSelectSql());
            return nextId == null ? "1" : nextId.ToString();
        }

        /// <summary>
        /// Moves the next ID past a stored ID, when it is a number not below the next ID.
        /// </summary>
        public void IncrementNextID(string id)
        {
            object nextId = DatabaseUtilities.GetFirstValue(GetSelectSql());
            int usedId;
            if (!int.TryParse(id, out usedId) || usedId < (nextId == null ? 1 : Convert.ToInt32(nextId)))
            {
                return;
            }

            string sql = nextId == null
                ? "INSERT INTO _Autonumbers (_NextID, _Name) VALUES ({0}, {1})"
                : "UPDATE _Autonumbers SET _NextID = {0} WHERE _Name = {1}";
            SqlCeCommand cmd = null;
            try
            {
                cmd = new SqlCeCommand(String.Format(sql, usedId + 1, DatabaseUtilities.FormatStringValue(name)),
                    DbaseConnManager.GetConnection());
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new MobileException("A database error occured while storing the next ID.", ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }

        private string GetSelectSql()
        {
            return "SELECT _NextID FROM _Autonumbers WHERE _Name = " + DatabaseUtilities.FormatStringValue(name);
        }
    }
}
