/*
 * Declares the Activities lookup recordset to the Recordset base: storage and share names, display
 * name, lookup kind and three fields. Every method returns a fixed value, so the methods may be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    [Serializable()]
    public class ActivitiesRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgActivities";
        }
        public override string GetConceptualName()
        {
            return "Activities";
        }
        public override string GetShareName()
        {
            return "_cgActivities";
        }
        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Lookup;
        }
        
        /// <summary>
        /// A fresh list is built on each call, so changes a caller makes to the returned list never
        /// reach later calls.
        /// </summary>
        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();
            fields.Add(new FieldDefinition("cgActivitiesOid", "Integer"));
            fields.Add(new FieldDefinition("Activity", "String", "Text", "Activity", ""));
            fields.Add(new FieldDefinition("AppliesToSigns", "Integer"));

            return fields;
        }

    }
}
