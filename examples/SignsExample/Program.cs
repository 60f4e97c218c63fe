/*
 * Builds a fresh database from Schema.sql and fills it with routes, an activity, a sign code, a
 * support, two signs and one event. It then drives the Signs business classes against that data
 * and prints what they return. Every SQL statement here and every business call share the one
 * connection that DbaseConnManager opens on first use and keeps open.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Signs.Business;

namespace SignsExample
{
    /// <summary>
    /// Does the host's part (a fresh database and a little synchronised data), then uses the library.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Disposes only the command; the connection belongs to DbaseConnManager and stays open for
        /// the calls that follow.
        /// </summary>
        private static void Execute(string sql)
        {
            using (SqlCeCommand cmd = new SqlCeCommand(sql, DbaseConnManager.GetConnection()))
                cmd.ExecuteNonQuery();
        }

        private static void Main()
        {
            // Must run before any database call, because once GetConnection has opened the file
            // that connection is cached for the rest of the run.
            File.Delete(Settings.GetSetting("Database"));
            // Splitting on ';' means no statement may hold a semicolon inside a literal, and the
            // text after the last ';' is usually just whitespace.
            foreach (string statement in File.ReadAllText("Schema.sql").Split(';'))
            {
                // Skips those blank pieces instead of sending an empty command.
                if (statement.Trim().Length > 0)
                    Execute(statement);
            }
            Execute("INSERT INTO _cgRoutes VALUES (1, 'MAIN ST')");
            Execute("INSERT INTO _cgRoutes VALUES (2, 'ELM ST')");
            Execute("INSERT INTO _cgActivities VALUES (1, 'REPLACE SIGN', 1)");
            Execute("INSERT INTO _cgMUTCDCodes (_cgMUTCDCodesOid, _MUTCDCode, _Height, _Height_unit) VALUES (1, 'R1-1', 30, 'in')");
            Execute("INSERT INTO _cgSupports VALUES (1, '100', 0)");
            // S-10 and S-11 are both put on support '100', the support queried at the end.
            Execute("INSERT INTO _cgSigns (_cgSignsOid, _ID, _STREETNAME, _HOUSENUM, _MUTCDCode, _SupportID, _SupportType) VALUES (10, 'S-10', 'MAIN ST', 120, 'R1-1', '100', 'POST')");
            Execute("INSERT INTO _cgSigns (_cgSignsOid, _ID, _STREETNAME, _HOUSENUM, _MUTCDCode, _SupportID, _SupportType) VALUES (11, 'S-11', 'MAIN ST', 120, 'R1-1', '100', 'POST')");
            // Going by the field order of SignsEventsRecordset, the second value is the sign's
            // oid, so this event belongs to S-10.
            Execute("INSERT INTO _cgSigns_cgEvents VALUES (20, 10, 'REPLACE SIGN', '12/01/26', 0, 0, 0)");

            SignsInfoList signs = SignsInfoList.GetList("");
            for (int i = 0; i < signs.GetCount(); i++)
                Console.WriteLine("Sign {0}: {1}", signs.GetInfo(i).ID, signs.GetInfo(i).Entry);

            SignsAttachments photo = SignsAttachments.NewSignsAttachments(10);
            photo.Notes = "Faded";
            photo.Save();
            foreach (SignsAttachmentsInfo info in SignsAttachmentsInfoList.GetList(10))
                Console.WriteLine("Attachment of S-10: {0} taken {1}", SignsAttachments.GetSignsAttachments(info.Oid).Attachment, info.FileDateTime);

            SignsEventsSearchInfoList events = SignsEventsSearchInfoList.GetList(SearchMethod.UnCompletedOnly);
            for (int i = 0; i < events.GetCount(); i++)
                Console.WriteLine("Uncompleted event: {0} {1} on sign {2} at {3}", events.GetInfo(i).Date, events.GetInfo(i).Activity, events.GetInfo(i).SignId, events.GetInfo(i).Route);

            SupportsInfo support = SupportsInfo.GetSignSupport("100");
            Console.WriteLine("Support 100: {0} at {1} {2}, {3} signs", support.SupportType, support.AddressNum, support.Route, SignsSupports.GetNumberOfSignsOnSupport("100"));
            Console.WriteLine("Next support ID: {0}", SignsSupports.NewSupportsId());
        }
    }
}
