/*
 * Declares the MUTCD sign codes lookup recordset to the Recordset base with fixed names, a lookup
 * kind and nine fields. The identifier field comes first, followed by the code, the default height
 * and width, the description, the favorite flag and the attachment.
 */
using System;
using System.Collections.Generic;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class MUTCDCodesRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgMUTCDCodes";
        }
        public override string GetConceptualName()
        {
            return "MUTCD Sign Codes";
        }
        public override string GetShareName()
        {
            return "_cgMUTCDCodes";
        }
        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Lookup;
        }
        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();
            fields.Add(new FieldDefinition("cgMUTCDCodesOid", "Integer"));
            fields.Add(new FieldDefinition("MUTCDCode", "String", "Text", "MUTCD Code", ""));
            // Height and Width are Double fields, each followed by a String field with a _unit
            // suffix; those suffix fields use the shorter two-argument form, which passes only a
            // name and a type.
            fields.Add(new FieldDefinition("Height", "Double", "Quantity", "Default Height", ""));
            fields.Add(new FieldDefinition("Height_unit", "String"));
            fields.Add(new FieldDefinition("Width", "Double", "Quantity", "Default Width", ""));
            fields.Add(new FieldDefinition("Width_unit", "String"));
            fields.Add(new FieldDefinition("CodeDescription", "String", "Text", "Description", ""));
            // Favorite is stored as an Integer but is passed the YN kind.
            fields.Add(new FieldDefinition("Favorite", "Integer", "YN", "Favorite", ""));
            fields.Add(new FieldDefinition("Attachment", "String", "Attachment", "Attachment", ""));

            return fields;
        }

    }
}
