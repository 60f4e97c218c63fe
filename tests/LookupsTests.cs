/*
 * Checks the lookup lists that feed the entry screens: activities, MUTCD codes, routes, work
 * orders and the single-column lists. The lists are cached, so the base class clears three of them
 * before each test, and the activity test clears again after inserting a row. The named lists also
 * complete a typed prefix regardless of case and sort with a filter. Every list has an Exists rule
 * handler for validation, which the Exists helper below drives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csla.Validation;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Signs.Business;
using Xunit;

namespace QuateRio.Mobile.Signs.Tests
{
    public class LookupsTests : DatabaseTest
    {
        /// <summary>
        /// Calls a validation rule with an anonymous object whose Value property holds the
        /// candidate, and hands back the rule's Description from e.
        /// </summary>
        private static bool Exists(RuleHandler rule, string value, out string description)
        {
            RuleArgs e = new RuleArgs("Value");
            bool exists = rule(new { Value = value }, e);
            description = e.Description;
            return exists;
        }

        [Fact]
        public void Activities_ThoseOfSignsCompletedFromAPrefix()
        {
            ActivitiesInfoList list = ActivitiesInfoList.GetList();

            // The list holds only two activities, yet the Exists rule accepts MOW, which Find
            // cannot see, so the rule consults more than the cached list.
            Assert.Equal(new[] { "REPLACE SIGN", "STRAIGHTEN POST" }, list.Select(a => a.Activity));
            Assert.Equal(2, ActivitiesInfoList.GetInfoByActivity("replace sign").Oid);
            Assert.True(list.Contains("Straighten Post"));
            Assert.Null(list.Find("MOW"));
            // AutoComplete replaces a matching prefix with the full entry and returns true;
            // matching ignores case.
            string typed = "str";
            Assert.True(list.AutoComplete(ref typed));
            Assert.Equal("STRAIGHTEN POST", typed);
            // Only REPLACE SIGN starts with RE, so the count is 1.
            Assert.Equal(1, list.GetNumberOfMatchesToFilter("RE"));
            Assert.Equal("STRAIGHTEN POST", list.GetSortedFilteredList("Activity", ListSortDirection.Descending, "Activity", "")[0].Activity);

            string description;
            Assert.True(Exists(ActivitiesInfoList.Exists, "MOW", out description));
            Assert.False(Exists(ActivitiesInfoList.Exists, "PAINT", out description));
            // The activity rule has its own message, unlike the generic one of the other lists.
            Assert.Equal("Activity does not exist", description);

            // The cached list does not see the new row until ClearList forces a reload.
            Run("INSERT INTO _cgActivities VALUES (4, 'PAINT', 1)");
            ActivitiesInfoList.ClearList();
            Assert.NotNull(ActivitiesInfoList.GetList().Find("PAINT"));
        }

        [Fact]
        public void MUTCDCodes_ShowSizesWithUnitsFavouriteAndAttachment()
        {
            MUTCDCodesInfoList list = MUTCDCodesInfoList.GetList();

            MUTCDCodesInfo stop = list.Find("R1-1");
            // Sizes are shown with their unit, and a code with no height shows an empty string.
            Assert.Equal("30 in", stop.Height);
            Assert.Equal("30 in", stop.Width);
            Assert.True(stop.Favorite);
            Assert.Equal("R1-1.jpg", stop.Attachment);
            Assert.Equal("", list.Find("W3-1").Height);
            Assert.False(list.Find("W3-1").Favorite);
            Assert.True(list.Contains("W3-1"));
            string typed = "w3";
            Assert.True(list.AutoComplete(ref typed));
            Assert.Equal("W3-1", typed);
            // Sorting and filtering may use different properties: here the filter applies to
            // CodeDescription while the result is read as codes.
            Assert.Equal(new[] { "W3-1" }, list.GetSortedFilteredList("MUTCDCode", ListSortDirection.Ascending, "CodeDescription", "stop a").Select(c => c.MUTCDCode));

            string description;
            Assert.True(Exists(MUTCDCodesInfoList.Exists, "R1-1", out description));
            Assert.False(Exists(MUTCDCodesInfoList.Exists, "R9-9", out description));
            Assert.Equal("Value does not exist.", description);
        }

        [Fact]
        public void Routes_InNameOrderCompletedFromAPrefix()
        {
            RoutesInfoList list = RoutesInfoList.GetList();

            Assert.Equal(new[] { "ELM ST", "MAIN ST", "MAPLE AVE" }, list.Select(r => r.STREETNAME));
            Assert.True(list.Contains("ELM ST"));
            string typed = "map";
            Assert.True(list.AutoComplete(ref typed));
            Assert.Equal("MAPLE AVE", typed);
            // No route starts with oak, so AutoComplete returns false.
            typed = "oak";
            Assert.False(list.AutoComplete(ref typed));
            // Both routes starting with ma come back, in descending name order; ELM ST is filtered
            // out.
            Assert.Equal(new[] { "MAPLE AVE", "MAIN ST" }, list.GetSortedFilteredList("STREETNAME", ListSortDirection.Descending, "STREETNAME", "ma").Select(r => r.STREETNAME));

            string description;
            Assert.True(Exists(RoutesInfoList.Exists, "MAIN ST", out description));
            Assert.False(Exists(RoutesInfoList.Exists, "OAK ST", out description));
        }

        [Fact]
        public void WorkOrders_OfTheLookup()
        {
            WorkOrdersLookupInfoList list = WorkOrdersLookupInfoList.GetList();

            Assert.Equal(new[] { "WO-1", "WO-2" }, list.Select(w => w.ID));
            Assert.Equal("120 MAIN ST", list[0].Entry);
            // GetOidFromID is static and throws MobileException with Invalid ID for an unknown ID,
            // while GetIDFromOid works on a loaded list.
            Assert.Equal(41, WorkOrdersLookupInfoList.GetOidFromID("WO-2"));
            Assert.Equal("WO-1", list.GetIDFromOid(40));
            Assert.Equal("HIGH", list.Find("WO-1").Priority);
            string typed = "wo-2";
            Assert.True(list.AutoComplete(ref typed));
            Assert.Equal("WO-2", typed);
            Assert.Equal(new[] { "WO-2", "WO-1" }, list.GetSortedFilteredList("ID", ListSortDirection.Descending, "ID", "WO").Select(w => w.ID));

            string description;
            Assert.True(Exists(WorkOrdersLookupInfoList.Exists, "WO-1", out description));
            Assert.False(Exists(WorkOrdersLookupInfoList.Exists, "WO-9", out description));
            Assert.Equal("Invalid ID", Assert.Throws<MobileException>(() => WorkOrdersLookupInfoList.GetOidFromID("WO-9")).Message);
        }

        [Fact]
        public void WorkOrders_AddThoseOfTheWorkOrdersTableWhereItExists()
        {
            // The base class drops _cgWorkOrders before each test, so the table starts absent. It
            // is created here as an empty copy of the lookup's columns plus one row.
            Assert.False(DatabaseUtilities.DoesTableExist("_cgWorkOrders"));
            Run("CREATE TABLE _cgWorkOrders AS SELECT * FROM _cgWorkOrdersLookup WHERE 0 = 1;" +
                "INSERT INTO _cgWorkOrders (_cgWorkOrdersOid, _ID) VALUES (50, 'WO-3')");

            Assert.True(DatabaseUtilities.DoesTableExist("_cgWorkOrders"));
            // Once the table exists, its rows join those of the lookup, both in the list and in
            // Exists.
            Assert.Equal(new[] { "WO-1", "WO-2", "WO-3" }, WorkOrdersLookupInfoList.GetList().Select(w => w.ID));
            string description;
            Assert.True(Exists(WorkOrdersLookupInfoList.Exists, "WO-3", out description));

            string table = "";
            int oid = 0;
            // The first table is searched first; an ID found only in the second table gives that
            // table's name and Oid, which is 40 for WO-1.
            Assert.True(DatabaseUtilities.GetTableNameAndOidFromId("_cgWorkOrders", "_cgWorkOrdersLookup", "_ID", "WO-3", "_cgWorkOrdersOid", ref table, ref oid));
            Assert.Equal("_cgWorkOrders", table);
            Assert.Equal(50, oid);
            Assert.True(DatabaseUtilities.GetTableNameAndOidFromId("_cgWorkOrders", "_cgWorkOrdersLookup", "_ID", "WO-1", "_cgWorkOrdersOid", ref table, ref oid));
            Assert.Equal("_cgWorkOrdersLookup", table);
            Assert.Equal(40, oid);
        }

        /// <summary>
        /// One row per single-column lookup: its list loader, its Exists rule and the only value
        /// seeded into its table.
        /// </summary>
        public static IEnumerable<object[]> SimpleLookups()
        {
            yield return new object[] { (Func<List<string>>)BaseTypesList.GetList, (RuleHandler)BaseTypesList.Exists, "CONCRETE" };
            yield return new object[] { (Func<List<string>>)DirectionsList.GetList, (RuleHandler)DirectionsList.Exists, "NB" };
            yield return new object[] { (Func<List<string>>)SignOverallRatingsList.GetList, (RuleHandler)SignOverallRatingsList.Exists, "GOOD" };
            yield return new object[] { (Func<List<string>>)SignPositionsList.GetList, (RuleHandler)SignPositionsList.Exists, "LEFT" };
            yield return new object[] { (Func<List<string>>)SignSheetingMaterialsList.GetList, (RuleHandler)SignSheetingMaterialsList.Exists, "HIGH INTENSITY" };
            yield return new object[] { (Func<List<string>>)SignSupportSizesList.GetList, (RuleHandler)SignSupportSizesList.Exists, "2 IN" };
            yield return new object[] { (Func<List<string>>)SignSupportTypesList.GetList, (RuleHandler)SignSupportTypesList.Exists, "POST" };
            yield return new object[] { (Func<List<string>>)SignWhyList.GetList, (RuleHandler)SignWhyList.Exists, "DAMAGED" };
            yield return new object[] { (Func<List<string>>)WhoList.GetList, (RuleHandler)WhoList.Exists, "CREW A" };
        }

        [Theory]
        [MemberData(nameof(SimpleLookups))]
        public void SimpleLookup_ReadsItsOwnTable(Func<List<string>> getList, RuleHandler exists, string stored)
        {
            Assert.Equal(new[] { stored }, getList());

            string description;
            Assert.True(Exists(exists, stored, out description));
            // An empty value passes every one of these rules, so a blank field is not rejected.
            Assert.True(Exists(exists, "", out description));
            Assert.False(Exists(exists, "UNKNOWN", out description));
            Assert.Equal("Value does not exist.", description);
        }
    }
}
