/*
 * Static helpers for rows of the _cgSupports table and for the signs that refer to them, each
 * running SQL on the connection from DbaseConnManager. New support IDs come from a shared
 * AutonumberField. EnsureSupportExists inserts a missing support with a random oid and then passes
 * its ID to that autonumber's IncrementNextID. FixSupportOid moves an existing row to a new random
 * oid, and Exists delegates to SupportsExistsCommand, which supplies the table and key column to
 * its ExistCommand base.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using QuateRio.Mobile.Core;
using Csla.Data;

namespace QuateRio.Mobile.Signs.Business
{
	/// <summary>
	/// Summary description for SignsSupports.
	/// </summary>
	public class SignsSupports
	{
        #region ExistsCommand
        /// <summary>
        /// Supplies the table name and key column that the ExistCommand base checks when Exists is
        /// called.
        /// </summary>
        public class SupportsExistsCommand : ExistCommand
        {
            protected override string GetTableName()
            {
                return "_cgSupports";
            }

            protected override string GetColumnName()
            {
                return "_cgSupportsOid";
            }
        }
        #endregion
        /// <summary>
        /// Shared by NewSupportsId and IncrementNextSupportID, so IDs handed out and IDs recorded
        /// by EnsureSupportExists go through one counter.
        /// </summary>
        private static AutonumberField newId = new AutonumberField("New_cgSupports");
        /// <summary>
        /// Shared source of new oids. Next(900000000) gives values from 0 to 899,999,999.
        /// </summary>
        private static Random random = new Random();
		public static string NewSupportsId()
		{
			return newId.GetNewID();
		}



		/// <summary>
		/// Counts the _cgSigns rows whose _SupportID equals the given ID. The 0 branch runs only if
		/// the reader returns no row.
		/// </summary>
		public static int GetNumberOfSignsOnSupport(string supportID)
		{
			SqlCeConnection conn = DbaseConnManager.GetConnection();

			string GET_SQL = String.Format("SELECT COUNT(_cgSignsOID) FROM _cgSigns " +
												"WHERE _SupportID=" + DatabaseUtilities.FormatStringValue(supportID));
											   
			using (SqlCeCommand cmd = new SqlCeCommand(GET_SQL, conn))
			using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
			{
				if (dr.Read())
				{
					return dr.GetInt32(0);
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Gives the row now keyed by problemOid a new random oid and returns that oid, so callers
		/// must switch to the returned value.
		/// </summary>
		public static int FixSupportOid(int problemOid)
		{
			//Polymorphism isn't working for some reason with the DataPortal
			//so we are going to simply call the local method instead.
			return DataPortalFixSupportOid(problemOid);
		}

		public static bool Exists(int oid)
		{
			SupportsExistsCommand cmd = new SupportsExistsCommand();
			return cmd.Exists(oid);
		}

		/// <summary>
		/// Returns true when at least one _cgSupports row has this _ID. Any error is rethrown as
		/// MobileException.
		/// </summary>
		public static bool IDExists(string supportId)
		{
			try
			{
				SqlCeConnection conn = DbaseConnManager.GetConnection();

				string GET_SQL = "SELECT COUNT(_cgSupportsOID) " +
					"FROM _cgSupports " +
					"WHERE _ID=" + DatabaseUtilities.FormatStringValue(supportId);

				using (SqlCeCommand cmd = new SqlCeCommand(GET_SQL, conn))
				using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
				{
					if (dr.Read())
					{
						int count = dr.GetInt32(0);
						if (count == 0)
							return false;
						else
							return true;
					}
					else
					{
						return false;
					}
				}
			}
			catch (Exception e)
			{
				throw new MobileException ("A database error occured while checking if a sign support exists.", e);
			}
		}

        /// <summary>
        /// Deletes the support row with this oid. Any failure is wrapped in MobileException.
        /// </summary>
        public static void DeleteSupports(int oid)
        {
            try
            {
                DataPortal_Delete(oid);
            }
            catch (Exception e)
            {
                throw new MobileException("A database error occured while deleting record", e);
            }
        }

		/// <summary>
		/// Does nothing for a null or empty ID, or when a row with that _ID is already present.
		/// Otherwise it inserts a row flagged inserted = 1 with a random oid, then passes the ID to
		/// IncrementNextSupportID.
		/// </summary>
		public static void EnsureSupportExists(string supportId)
		{
			if (supportId == null || supportId.Length == 0)
				return;
			SqlCeConnection conn = DbaseConnManager.GetConnection();
			string SELECT_SQL = "Select _cgSupportsOID From _cgSupports where _ID=" +
				DatabaseUtilities.FormatStringValue(supportId);
			using (SqlCeCommand cmd = new SqlCeCommand(SELECT_SQL, conn))
			using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
			{
				// The using block closes the reader before the insert runs on the same connection.
				if (dr.Read())
					return;
			}

			int newOid =  random.Next(900000000);
			string INSERT_SQL = string.Format(
				"INSERT INTO _cgSupports (_cgSupportsOID, _ID, inserted) VALUES ({0}, {1}, 1)", newOid,
				DatabaseUtilities.FormatStringValue(supportId));
			using (SqlCeCommand cmd = new SqlCeCommand(INSERT_SQL, conn))
				cmd.ExecuteNonQuery();
			IncrementNextSupportID(supportId);
		}

		private static void IncrementNextSupportID(string id)
		{
			newId.IncrementNextID(id);
		}
		/// <summary>
		/// Only the command is disposed in finally; the connection from DbaseConnManager is not
		/// closed here.
		/// </summary>
		private static int DataPortalFixSupportOid(int problemOid)
		{
			SqlCeConnection conn = DbaseConnManager.GetConnection();
			int newOid = random.Next (900000000);
			string UPDATE_SQL = string.Format("UPDATE _cgSupports SET _cgSupportsOID={0} " +
				"WHERE _cgSupportsOID={1}", newOid, problemOid);
			SqlCeCommand cmd = new SqlCeCommand(UPDATE_SQL, conn);
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				if (cmd != null) cmd.Dispose();
			}

            return newOid;
		}

        private static void DataPortal_Delete(int oid)
        {
            SqlCeConnection conn = null;
            SqlCeCommand cmd = null;
            try
            {
                conn = DbaseConnManager.GetConnection();
                string DELETE_SQL = String.Format("DELETE FROM _cgSupports WHERE _cgSupportsOid = " + oid);
                cmd =new SqlCeCommand(DELETE_SQL, conn);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }
    }		
}
