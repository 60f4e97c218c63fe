using System;
using System.Collections.Generic;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// How a recordset is kept on the device.
    /// </summary>
    public enum RecordsetType
    {
        Mobile,
        GPSLinked,
        Original,
        Lookup
    }

    /// <summary>
    /// The metadata of a table that the framework synchronises: its names, kind, children and fields.
    /// </summary>
    [Serializable()]
    public abstract class Recordset
    {
        public abstract string GetRsetName();

        public abstract string GetConceptualName();

        public abstract RecordsetType GetRecordsetType();

        public abstract List<FieldDefinition> GetFields();

        public virtual bool IsTopLevel()
        {
            return false;
        }

        public virtual string GetShareName()
        {
            return string.Empty;
        }

        public virtual List<Recordset> GetChildRsets()
        {
            return new List<Recordset>();
        }
    }
}
