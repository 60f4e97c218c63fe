/*
 * Holds the description of one column for a Recordset: its name and data type, plus an optional
 * editor type, caption, lookup table and lookup field, all read-only once built. The three
 * constructors chain, each adding parameters, so whatever a shorter one leaves out stays an empty
 * string rather than null.
 */
using System;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// A field of a <see cref="Recordset"/>: its column is "_" + Name, unless Name starts with "_".
    /// </summary>
    [Serializable()]
    public class FieldDefinition
    {
        #region Fields

        private string name;
        private string dataType;
        /// <summary>
        /// Empty by default, so key fields built with the two-argument constructor read "" here and
        /// in the next three fields.
        /// </summary>
        private string editorType = string.Empty;
        private string caption = string.Empty;
        private string lookupTable = string.Empty;
        private string lookupField = string.Empty;

        #endregion

        #region Constructors

        public FieldDefinition(string name, string dataType)
        {
            this.name = name;
            this.dataType = dataType;
        }

        public FieldDefinition(string name, string dataType, string editorType, string caption, string lookupTable)
            : this(name, dataType)
        {
            this.editorType = editorType;
            this.caption = caption;
            this.lookupTable = lookupTable;
        }

        /// <summary>
        /// Only this form sets LookupField; SignsEventsRecordset builds Activity with the
        /// five-argument form, so its LookupField is "".
        /// </summary>
        public FieldDefinition(string name, string dataType, string editorType, string caption, string lookupTable, string lookupField)
            : this(name, dataType, editorType, caption, lookupTable)
        {
            this.lookupField = lookupField;
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return name; }
        }

        public string DataType
        {
            get { return dataType; }
        }

        public string EditorType
        {
            get { return editorType; }
        }

        public string Caption
        {
            get { return caption; }
        }

        public string LookupTable
        {
            get { return lookupTable; }
        }

        public string LookupField
        {
            get { return lookupField; }
        }

        #endregion
    }
}
