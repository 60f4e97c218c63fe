/*
 * Checks support maintenance: issuing support IDs, ensuring a support row exists, counting the
 * signs on a support, moving a support to a new Oid and deleting it. It then reads support details
 * and searches supports by route.
 */
using System.ComponentModel;
using System.Linq;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Signs.Business;
using Xunit;

namespace QuateRio.Mobile.Signs.Tests
{
    public class SupportsTests : DatabaseTest
    {
        [Fact]
        public void MaintainSupports_NewIdsCountsAndChecks()
        {
            // The next ID starts at 1 although seeded supports carry IDs such as 100, so it is not
            // taken from the stored IDs.
            Assert.Equal("1", SignsSupports.NewSupportsId());
            SignsSupports.EnsureSupportExists("1");
            Assert.True(SignsSupports.IDExists("1"));
            Assert.Equal("2", SignsSupports.NewSupportsId());

            SignsSupports.EnsureSupportExists("");
            Assert.Equal(4, Value("SELECT COUNT(*) FROM _cgSupports"));

            Assert.Equal(2, SignsSupports.GetNumberOfSignsOnSupport("100"));
            Assert.Equal(0, SignsSupports.GetNumberOfSignsOnSupport("101"));

            // FixSupportOid moves the row with Oid 1 to a new Oid and returns that Oid; deleting
            // it then removes support 100, the ID the row held.
            int newOid = SignsSupports.FixSupportOid(1);
            Assert.False(SignsSupports.Exists(1));
            Assert.True(SignsSupports.Exists(newOid));
            SignsSupports.DeleteSupports(newOid);
            Assert.False(SignsSupports.Exists(newOid));
            Assert.False(SignsSupports.IDExists("100"));
        }

        [Fact]
        public void NextSupportId_MovesOnOnlyPastAUsedNumber()
        {
            // Ensuring 5 moves the next ID to 6; a lower number, a non-numeric ID and a repeat of
            // 5 leave it at 6.
            SignsSupports.EnsureSupportExists("5");
            Assert.Equal("6", SignsSupports.NewSupportsId());

            SignsSupports.EnsureSupportExists("3");
            SignsSupports.EnsureSupportExists("A7");
            SignsSupports.EnsureSupportExists("5");
            Assert.Equal("6", SignsSupports.NewSupportsId());
        }

        [Fact]
        public void SupportDetails_ComeFromItsSignWithFeetWhereNoUnit()
        {
            SupportsInfo support = SupportsInfo.GetSignSupport("100");

            Assert.Equal("POST", support.SupportType);
            Assert.Equal("CONCRETE", support.SupportBase);
            Assert.Equal("2 IN", support.Size);
            Assert.Equal("MAIN ST", support.Route);
            Assert.Equal(120, support.AddressNum);
            // A length stored without a unit is shown in feet.
            Assert.Equal("10 ft", support.Length);
            Assert.Equal("3 m", support.Offset);
            Assert.True(SupportsInfo.Exists("101"));
            Assert.False(SupportsInfo.Exists("999"));

            // Support 101 exists but carries no sign, so its details, which are read from a sign,
            // cannot be found.
            Assert.Equal("Support Not Found", Assert.Throws<MobileException>(() => SupportsInfo.GetSignSupport("101")).Message);
        }

        [Fact]
        public void SearchSupportsByRoute_AddsThoseWithNoRouteOrNoSign()
        {
            // Only 100 matches the route prefix. 101 and 102 come back because they have no route
            // or no sign, as the search with ZZ, which matches no route, confirms.
            SupportsSearchInfoList supports = SupportsSearchInfoList.GetList("ma");

            Assert.Equal(new[] { "100", "101", "102" },
                supports.GetSortedList("SortDriveBy", ListSortDirection.Ascending).Select(s => s.SupportId));
            Assert.Equal("120 MAIN ST", supports.Single(s => s.SupportId == "100").Route);
            Assert.Equal(new[] { "101", "102" }, SupportsSearchInfoList.GetList("ZZ").Select(s => s.SupportId).OrderBy(s => s));
        }

        [Fact]
        public void SearchAllSupports_HoldsEachSupportOnce()
        {
            Assert.Equal(new[] { "100", "101", "102" }, SupportsSearchInfoList.GetList("").Select(s => s.SupportId).OrderBy(s => s));
        }
    }
}
