/*
 * Describes the signs table _cgSigns to the Recordset framework: its name, its caption, that it is
 * top level and GPS linked, its child recordsets for events and attachments, and its fields.
 * GetFields gives each column's storage type and, for editable ones, a kind, a caption and a
 * lookup source.
 */
using System;
using System.Collections.Generic;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Signs.Business
{
	/// <summary>
	/// Summary description for SignsRecordset.
	/// </summary>
	public class SignsRecordset : QuateRio.Mobile.Core.Recordset
	{
		public override string GetRsetName()
		{
			return "_cgSigns";
		}

		public override string GetConceptualName()
		{
			return "Signs";
		}

		public override bool IsTopLevel() {return true;}

		/// <summary>
		/// Declared GPS linked; the field list carries X and Y values.
		/// </summary>
		public override RecordsetType GetRecordsetType() {return RecordsetType.GPSLinked;}

		public override List<Recordset> GetChildRsets()
		{

			// A new list on each call; events come before attachments.
			List<Recordset> l = new List<Recordset>();
			l.Add (new SignsEventsRecordset());
			l.Add (new SignsAttachmentsRecordset());
			return l;
		}
		public override List<QuateRio.Mobile.Core.FieldDefinition> GetFields()
		{
			// The third argument is one of LookUp, Text, FloatingPoint, Quantity, YN or Date. The
			// fourth is the caption, and the fifth names the lookup table for LookUp entries and
			// is empty otherwise.
			List<FieldDefinition> rsetFields = new List<FieldDefinition>();

			// The key column keeps its underscore prefix and is given only a name and type.
			rsetFields.Add(new FieldDefinition("_cgSignsOid", "Integer"));
			rsetFields.Add(new FieldDefinition("ID", "String", "Text", "ID", ""));
			// The Route caption matches the Route column header in SignsInfoList, whose Entry text
			// combines HOUSENUM with this street name.
			rsetFields.Add(new FieldDefinition("STREETNAME","String", "LookUp", "Route", "cgRoutes"));
			rsetFields.Add(new FieldDefinition("HOUSENUM", "Double","FloatingPoint", "Address Number", ""));
			rsetFields.Add(new FieldDefinition("MUTCDCode","String", "LookUp", "MUTCD Code", "cgMUTCDCodes"));
			// The sixth argument "_ID" names the column matched in _cgSupports, an
			// underscore-prefixed recordset like _cgSigns; SupportID2 uses the same pairing.
			rsetFields.Add(new FieldDefinition("SupportID", "String","LookUp", "Support ID", "_cgSupports", "_ID"));
			// cgSignSupportTypes, cgSignSupportSizes and cgSignSheetingMaterials are the tables
			// behind the SimpleLookup lists with their Exists rules.
			rsetFields.Add(new FieldDefinition("SupportType", "String", "LookUp", "Support Type", "cgSignSupportTypes"));
			rsetFields.Add(new FieldDefinition("BaseType", "String", "LookUp", "Base Type", "cgBaseTypes"));
			rsetFields.Add(new FieldDefinition("SupportSize", "String", "LookUp", "Support Size", "cgSignSupportSizes"));
			// Every Quantity field is immediately followed by a String field with the same name
			// plus _unit.
			rsetFields.Add(new FieldDefinition("SupportLength", "Double", "Quantity", "Support Length", ""));
			rsetFields.Add(new FieldDefinition("SupportLength_unit", "String"));
			rsetFields.Add(new FieldDefinition("RouteAhead", "String", "LookUp", "Route Ahead", "cgRoutes"));
			rsetFields.Add(new FieldDefinition("RouteBack", "String", "LookUp", "Route Back", "cgRoutes"));
			rsetFields.Add(new FieldDefinition("Position", "String", "LookUp", "Position", "cgSignPositions"));
			rsetFields.Add(new FieldDefinition("Offset", "Double", "Quantity", "Offset", ""));
			rsetFields.Add(new FieldDefinition("Offset_unit", "String"));
			rsetFields.Add(new FieldDefinition("DistanceAhead", "Double", "Quantity", "Distance Ahead", ""));
			rsetFields.Add(new FieldDefinition("DistanceAhead_unit", "String"));
			rsetFields.Add(new FieldDefinition("DistanceBack", "Double", "Quantity", "Distance Back", ""));
			rsetFields.Add(new FieldDefinition("DistanceBack_unit", "String"));
			rsetFields.Add(new FieldDefinition("X", "Double", "FloatingPoint", "X", ""));
			rsetFields.Add(new FieldDefinition( "Y", "Double", "FloatingPoint", "Y", ""));
			rsetFields.Add(new FieldDefinition( "SizeHeight", "Double", "Quantity", "Size Height", ""));
			rsetFields.Add(new FieldDefinition("SizeHeight_unit", "String"));
			rsetFields.Add(new FieldDefinition( "SizeWidth", "Double", "Quantity", "Size Width", ""));
			rsetFields.Add(new FieldDefinition("SizeWidth_unit", "String"));
			rsetFields.Add(new FieldDefinition("Legend", "String", "Text", "Legend", ""));
			rsetFields.Add(new FieldDefinition("SheetingMaterial", "String", "LookUp","Sheeting Material", "cgSignSheetingMaterials"));
			rsetFields.Add(new FieldDefinition("Notes", "Memo","Text", "Notes", ""));
			rsetFields.Add(new FieldDefinition( "ApproximateInstall", "String", "Text", "Approximate Install", ""));
			rsetFields.Add(new FieldDefinition("IntersectingRouteBack", "String", "LookUp","Intersecting Route Back", "cgRoutes"));
			rsetFields.Add(new FieldDefinition("IntersectingRouteAhead", "String", "LookUp","Intersecting Route Ahead", "cgRoutes"));
			rsetFields.Add(new FieldDefinition("TravelDirection1", "String","LookUp", "Travel Direction", "cgDirections"));
			rsetFields.Add(new FieldDefinition("SupportID2","String", "LookUp", "Support ID2", "_cgSupports", "_ID"));
			rsetFields.Add(new FieldDefinition("MountingHeight", "Double", "Quantity", "Mounting Height", ""));
			rsetFields.Add(new FieldDefinition("MountingHeight_unit", "String"));
			// Stored as Integer but given the YN kind; RPSDate below is a String with the Date
			// kind.
			rsetFields.Add(new FieldDefinition("ReflectivePostStrip", "Integer", "YN", "Reflective Post Strip", ""));
			rsetFields.Add(new FieldDefinition( "RPSDate", "String", "Date", "RPS Date", ""));

			return rsetFields;
		}
	}
}
