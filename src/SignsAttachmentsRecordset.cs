/*
 * Describes the signs attachments table to the shared Recordset base: its table name, display
 * name, mobile recordset type, lack of child recordsets, and the ordered list of field
 * definitions.
 */
using System;
using System.Collections.Generic;
using Csla;
using Csla.Validation;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    /// <summary>
    /// SignsAttachments metadata class.
    /// </summary>
    public class SignsAttachmentsRecordset: Recordset
    {
        public override string GetRsetName()
        {
            // The same table name is queried in SignsAttachmentsInfoList.Fetch, so both must
            // change together.
            return "_cgSigns_cgAttachments";
        }

        public override string GetConceptualName()
        {
            return "Attachments";
        }

        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Mobile;
        }

        public override List<Recordset> GetChildRsets()
        {
            // A new empty list is returned on each call, so attachments have no child recordsets.
            List<Recordset> childRsets = new List<Recordset>();
            return childRsets;
        }

        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();

                fields.Add(new FieldDefinition("_cgAttachmentsOid", "Integer"));
                // Links each attachment row to its parent sign; the list query filters on this
                // column.
                fields.Add(new FieldDefinition("_cgSignsOid", "Integer"));

                fields.Add(new FieldDefinition("Attachment", "String", "Attachment", "Attachment", ""));
                // Stored as a String and parsed through SmartDate text when read.
                fields.Add(new FieldDefinition("FileDateTime", "String", "DateTime", "Date Time", ""));
                fields.Add(new FieldDefinition("Notes", "Memo", "Text", "Notes", ""));

            return fields;
        }
    }
}
