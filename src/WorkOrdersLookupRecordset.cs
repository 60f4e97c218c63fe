/*
 * Describes the work-order lookup recordset: its table name, display name, shared name, Lookup
 * type and field list. WorkOrdersLookupInfo reads the same fields, prefixed with an underscore.
 */
using System.Collections.Generic;
using System;
using System.Data.SqlServerCe;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
    public class WorkOrdersLookupRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgWorkOrdersLookup";
        }

        public override string GetConceptualName()
        {
            return "Work Orders";
        }

        public override string GetShareName()
        {
            return "_cgWorkOrders";
        }

        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Lookup;
        }
        /// <summary>
        /// Each definition gives a field name and a data type; the displayed fields add an editor
        /// kind, a caption and, for LookUp fields, the table supplying the values. The oid has only
        /// a name and type, so it gets no caption.
        /// </summary>
        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> results = new List<FieldDefinition>();
            results.Add(new FieldDefinition("cgWorkOrdersOid", "Integer"));
            results.Add( new FieldDefinition("ID", "String", "Text", "Work Order Number", ""));
            // Declared Double, which is why WorkOrdersLookupInfo holds the house number as Double?
            // and sorts it through padding.
            results.Add( new FieldDefinition("HOUSENUM", "Double", "FloatingPoint", "Address Number", ""));
            results.Add(new FieldDefinition("STREETNAME", "String", "LookUp", "Route", "cgRoutes"));
            results.Add(new FieldDefinition("Issue", "String", "LookUp", "Issue", "cgRequestIssues"));
            results.Add(new FieldDefinition("Priority", "String", "LookUp", "Priority", "cgPriorities"));
            // Draws its values from cgWho, the same table WhoList reads.
            results.Add(new FieldDefinition("AssignedTo", "String", "LookUp", "Assigned To", "cgWho"));
            results.Add(new FieldDefinition("Department", "String", "LookUp", "Department", "cgWorkDepartments"));
            results.Add(new FieldDefinition("Activity", "String", "LookUp", "Activity", "cgActivities"));
            // Dates are stored as String with a Date editor, so WorkOrdersLookupInfo reads them as
            // text into SmartDate.
            results.Add(new FieldDefinition("StartDateActual", "String", "Date", "Start Date Actual", ""));
            results.Add(new FieldDefinition("StopDateActual", "String", "Date", "Stop Date Actual", ""));
            results.Add(new FieldDefinition("Status", "String", "LookUp", "Status", "cgWorkStatus"));
            return results;
        }
    }
}
