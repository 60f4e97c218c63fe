using System;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// Checks whether a row is in a table; the subclasses name the table and its oid column.
    /// </summary>
    public abstract class ExistCommand
    {
        protected abstract string GetTableName();

        protected abstract string GetColumnName();

        /// <summary>
        /// Whether a row whose oid column holds the oid is in the table.
        /// </summary>
        public bool Exists(int oid)
        {
            object count = DatabaseUtilities.GetFirstValue("SELECT COUNT(*) FROM " + GetTableName() + " WHERE " + GetColumnName() + " = " + oid);
            return Convert.ToInt32(count) > 0;
        }
    }
}
