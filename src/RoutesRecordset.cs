/*
 * Declares the Routes lookup recordset to the Recordset base: fixed storage and share names, the
 * display name Routes, a lookup kind and two fields.
 */
using System;
using System.Collections.Generic;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class RoutesRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgRoutes";
        }
        public override string GetConceptualName()
        {
            return "Routes";
        }
        public override string GetShareName()
        {
            return "_cgRoutes";
        }
        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Lookup;
        }
        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();
            fields.Add(new FieldDefinition("cgRoutesOid", "Integer"));
            // Only this field uses the longer form; its stored name STREETNAME is paired with the
            // different text Route.
            fields.Add(new FieldDefinition("STREETNAME", "String", "Text", "Route", ""));
            return fields;
        }
    }
}
