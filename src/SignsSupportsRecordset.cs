/*
 * Declares the layout of the top-level "_cgSupports" recordset: it is conceptually named
 * "Supports", is shared under the same name, and is of the Original recordset type. Its field list
 * is an integer object-identifier column and a string ID column.
 */
using System.Collections.Generic;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    public class SignsSupportsRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgSupports";
        }
        public override string GetConceptualName()
        {
            return "Supports";
        }
        public override bool IsTopLevel()
        {
            return true;
        }
        public override string GetShareName()
        {
            return "_cgSupports";
        }
        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Original;
        }
        public override List<FieldDefinition> GetFields()
        {
            // A new list is built on each call, so callers may change the returned list without
            // affecting later calls.
            List<FieldDefinition> results = new List<FieldDefinition>();
            results.Add(new FieldDefinition("_cgSupportsOID", "Integer"));
            results.Add(new FieldDefinition("_ID", "String"));
            return results;
        }
    }
}
