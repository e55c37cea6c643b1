/*
 * Report row for soil tests, keyed by a field area shown as a fixed, non-editable first column.
 */
using System.Collections.Generic;
using CropRecordsPCL.Helper;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;


namespace DalbeZo.Views.SoilTests.SoilTestsCustomReportsWPF
{
    public class SoilTestsReportRow : AttributeRow
    {
        public SoilTestsReportRow(string fieldArea)
        {
            this.FieldArea = fieldArea;
        }

        /// <summary>
        /// Chaining sets FieldArea first. Each dictionary pair is then added to the inherited
        /// Attributes; a null dictionary makes the foreach throw.
        /// </summary>
        public SoilTestsReportRow(string fieldArea, Dictionary<string, string> attributes)
            : this(fieldArea)
        {
            foreach (KeyValuePair<string, string> kvp in attributes)
                this.Attributes.Add(kvp.Key, kvp.Value);
        }

        //Columns
        [ListColumn(1, ReportWidth = 27, IsEditable = false)]
        public string FieldArea { get; set; }
    }
}
