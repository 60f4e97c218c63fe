/*
 * Checks that the recordset definitions match the created schema. Every field of each recordset,
 * including the signs' child recordsets, must name a column of that recordset's table. The signs
 * definition must also report its children, level, type and share names.
 */
using System.Data.SqlServerCe;
using System.Linq;
using Csla.Data;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Signs.Business;
using Xunit;

namespace QuateRio.Mobile.Signs.Tests
{
    public class RecordsetsTests : DatabaseTest
    {
        [Fact]
        public void Recordsets_FieldsNameColumnsOfTheirTables()
        {
            SignsRecordset signs = new SignsRecordset();
            Recordset[] recordsets = new Recordset[] { signs, new SignsSupportsRecordset(), new ActivitiesRecordset(),
                new MUTCDCodesRecordset(), new RoutesRecordset(), new WorkOrdersLookupRecordset() }.Concat(signs.GetChildRsets()).ToArray();

            foreach (Recordset rset in recordsets)
            {
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM " + rset.GetRsetName(), DbaseConnManager.GetConnection()))
                using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                {
                    foreach (FieldDefinition field in rset.GetFields())
                        dr.GetOrdinal(field.Name.StartsWith("_") ? field.Name : "_" + field.Name);
                }
            }

            Assert.Equal(new[] { "_cgSigns_cgEvents", "_cgSigns_cgAttachments" }, signs.GetChildRsets().Select(r => r.GetRsetName()));
            Assert.True(signs.IsTopLevel());
            Assert.Equal(RecordsetType.GPSLinked, signs.GetRecordsetType());
            // Signs share no table, while the work order lookup shares _cgWorkOrders.
            Assert.Equal("", signs.GetShareName());
            Assert.Equal("Events", new SignsEventsRecordset().GetConceptualName());
            Assert.False(new SignsEventsRecordset().IsTopLevel());
            Assert.Equal("_cgWorkOrders", new WorkOrdersLookupRecordset().GetShareName());
        }
    }
}
