using System;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Use this to describe how to display the list of records and guide users through their creation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ListColumnAttribute : System.Attribute
    {
        /// <summary>
        /// Columns left at the default of 999 sort after every column given an explicit order.
        /// </summary>
        public int Order { get; set; } = 999;
        public string Caption { get; set; } = string.Empty;
        public bool IsEditable { get; set; } = true;
        public string Control { get; set; } = string.Empty;
        /// <summary>
        /// Lets the column order be passed positionally, for example ListColumn(2).
        /// </summary>
        public ListColumnAttribute(int order) { Order = order; }
        public ListColumnAttribute() { }
        //width used for editing forms and lists
        public int Width { get; set; }
        //some values need a different width for reports to avoid wrapping
        public int ReportWidth { get; set; } 
        public String ReportDisplayFormat { get; set; }
        public String GraphStyle { get; set; }

        /// <summary>
        /// When set, the column is shown without its Caption text.
        /// </summary>
        public bool IsCaptionless { get; set; }
    }
}
