/*
 * Checks the sign list: its default drive-by order, its column setup, index lookup, and filtering
 * by a SQL condition whose count must agree with the list's.
 */
using System.ComponentModel;
using System.Linq;
using QuateRio.Mobile.Signs.Business;
using Xunit;

namespace QuateRio.Mobile.Signs.Tests
{
    public class SignsTests : DatabaseTest
    {
        [Fact]
        public void ListSigns_InDriveByOrder_CountingTheFilter()
        {
            // An empty condition lists all five signs; the first sign has an empty Entry.
            SignsInfoList signs = SignsInfoList.GetList("");

            string[] entries = Enumerable.Range(0, signs.GetCount()).Select(i => signs.GetInfo(i).Entry).ToArray();
            Assert.Equal(new[] { "", "ELM ST", "5 ELM ST", "120 MAIN ST", "120 MAIN ST" }, entries);
            Assert.Equal("SortDriveBy", SignsInfoList.GetSortExpression(SignsInfoList.GetDefaultColumnToSort()));
            Assert.Equal("Route", SignsInfoList.GetColumnHeaders()[3].Text);
            Assert.Equal("Entry", SignsInfoList.GetColumnBindings()[3]);
            Assert.Equal(1, signs.GetIndex(14));
            Assert.Equal(-1, signs.GetIndex(999));

            // The filter is a WHERE condition over the table's columns, and GetSignsCount accepts
            // the same text.
            SignsInfoList onMain = SignsInfoList.GetList("_STREETNAME = 'MAIN ST'");
            Assert.Equal(2, onMain.GetCount());
            Assert.Equal(2, SignsInfoList.GetSignsCount("_STREETNAME = 'MAIN ST'"));
            Assert.Equal(5, SignsInfoList.GetSignsCount(""));

            // Sorting on column 0 descending puts S-11 first of the two MAIN ST signs.
            onMain.GetSortedList(SignsInfoList.GetSortExpression(0), ListSortDirection.Descending);
            Assert.Equal("S-11", onMain.GetInfo(0).ID);
        }
    }
}
