/*
 * Checks the helpers that write SQL literals and read typed values from a SafeDataReader over the
 * seeded signs.
 */
using System.Data.SqlServerCe;
using Csla.Data;
using QuateRio.Mobile.Core;
using Xunit;

namespace QuateRio.Mobile.Signs.Tests
{
    public class DatabaseUtilitiesTests : DatabaseTest
    {
        [Fact]
        public void Literals_QuoteStringsAndWriteNullForNoValue()
        {
            // Single quotes are doubled and the text is wrapped in quotes; null becomes the bare
            // NULL keyword for both strings and integers.
            Assert.Equal("'O''Brien St'", DatabaseUtilities.FormatStringValue("O'Brien St"));
            Assert.Equal("NULL", DatabaseUtilities.FormatStringValue(null));
            Assert.Equal("7", DatabaseUtilities.FormatIntegerValue(7));
            Assert.Equal("NULL", DatabaseUtilities.FormatIntegerValue(null));
        }

        [Fact]
        public void Readers_GiveNullForNullAndConvertFloats()
        {
            // Column order matters: ordinal 1 is _Offset and ordinal 2 is _ReflectivePostStrip, so
            // the reads by index and by name below address the same columns.
            using (SqlCeCommand cmd = new SqlCeCommand("SELECT _HOUSENUM, _Offset, _ReflectivePostStrip, _cgSignsOid FROM _cgSigns ORDER BY _cgSignsOid", DbaseConnManager.GetConnection()))
            using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
            {
                dr.Read();
                Assert.Equal(120, DatabaseUtilities.GetInt32(dr, "_HOUSENUM"));
                Assert.Equal(3.0, DatabaseUtilities.GetDouble(dr, 1));
                // The first sign's _ReflectivePostStrip reads as null through GetInt32, while
                // GetBool turns the same column into false.
                Assert.Null(DatabaseUtilities.GetInt32(dr, 2));
                Assert.False(DatabaseUtilities.GetBool(dr, "_ReflectivePostStrip"));
                dr.Read();
                Assert.Null(DatabaseUtilities.GetDouble(dr, "_Offset"));
            }
            Assert.Equal("S-12", DatabaseUtilities.GetIdFromOid("_cgSigns", 12));
        }
    }
}
