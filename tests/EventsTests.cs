/*
 * Checks the event search list: which events each filter method returns, their order, the values
 * bound to its columns, and sorting by date. Oids reads the list through GetCount and GetInfo, the
 * same indexed access the columns use.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Csla;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Signs.Business;
using Xunit;

namespace QuateRio.Mobile.Signs.Tests
{
    public class EventsTests : DatabaseTest
    {
        private static int[] Oids(SignsEventsSearchInfoList list)
        {
            return Enumerable.Range(0, list.GetCount()).Select(i => list.GetInfo(i).Oid).ToArray();
        }

        [Fact]
        public void SearchEvents_UncompletedInDriveByOrderWithBoundColumns()
        {
            // Filter 0 gives the uncompleted events, 22 before 20 in drive-by order; 21 is left
            // out, so GetIndex reports -1 for it.
            SignsEventsSearchInfoList events = SignsEventsSearchInfoList.GetList(SignsEventsSearchInfoList.GetFilterMethod(0));

            Assert.Equal(new[] { 22, 20 }, Oids(events));
            Assert.Equal(1, events.GetIndex(20));
            Assert.Equal(-1, events.GetIndex(21));
            // Each binding names a property that is read by name through CallByName, and the
            // header at the same position labels it.
            string[] columns = SignsEventsSearchInfoList.GetColumnBindings()
                .Select(name => (string)Utilities.CallByName(events.GetInfo(1), name, CallType.Get)).ToArray();
            Assert.Equal(new[] { "", "12/01/26", "120 MAIN ST", "REPLACE SIGN", "R1-1", "S-10" }, columns);
            Assert.Equal(new[] { "X", "Date", "Route *", "Activity", "MUTCD", "SignID" },
                SignsEventsSearchInfoList.GetColumnHeaders().Select(c => c.Text));
            Assert.Equal(10, events.GetInfo(1).SignsOid);

            // An index past the end throws MobileException, and a negative index throws
            // ArgumentException.
            Assert.Throws<MobileException>(() => events.GetInfo(2));
            Assert.Throws<ArgumentException>(() => events.GetInfo(-1));
        }

        [Theory]
        [InlineData(1, new[] { 22 })]
        [InlineData(2, new[] { 23, 21 })]
        [InlineData(3, new[] { 23, 22, 21, 20 })]
        public void SearchEvents_EachMethodReturnsTheEventsItNames(int filterIndex, int[] expected)
        {
            Assert.Equal(expected, Oids(SignsEventsSearchInfoList.GetList(SignsEventsSearchInfoList.GetFilterMethod(filterIndex))));
        }

        [Fact]
        public void SortByDate_OrdersByYearThenMonthAndDay()
        {
            SignsEventsSearchInfoList events = SignsEventsSearchInfoList.GetList(SearchMethod.All);
            // The date sort expression orders by year before month and day, so event 23 comes
            // last; it is also the completed one, marked X.
            events.GetSortedList(SignsEventsSearchInfoList.GetSortExpression(1), ListSortDirection.Ascending);

            Assert.Equal(new[] { 22, 21, 20, 23 }, Oids(events));
            Assert.Equal("X", events.GetInfo(3).Completed);
        }
    }
}
