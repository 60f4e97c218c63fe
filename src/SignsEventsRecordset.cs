/*
 * Describes the _cgSigns_cgEvents table to the framework as a Mobile recordset with no children
 * and five fields.
 */
using System;
using System.Collections.Generic;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    /// <summary>
    /// SignsEvents metadata class.
    /// </summary>
    public class SignsEventsRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgSigns_cgEvents";
        }

        public override string GetConceptualName()
        {
            return "Events";
        }

        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Mobile;
        }

        public override List<Recordset> GetChildRsets()
        {
            List<Recordset> childRsets = new List<Recordset>();
            return childRsets;
        }

        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();

            // The two oid keys already start with "_" and are used as column names as they are,
            // while Activity, WhenStarted and Completed map to _Activity, _WhenStarted and
            // _Completed.
            fields.Add(new FieldDefinition("_cgEventsOid", "Integer"));
            fields.Add(new FieldDefinition("_cgSignsOid", "Integer"));

            fields.Add(new FieldDefinition("Activity", "String", "LookUp", "Activity", "cgActivities"));
            fields.Add(new FieldDefinition("WhenStarted", "String", "Date", "When Started", ""));
            // Kept as an integer behind a YN editor; SignsEventsSearchInfo shows any non-zero
            // value as "X".
            fields.Add(new FieldDefinition("Completed", "Integer", "YN", "Completed", ""));

            return fields;
        }
    }
}
