/*
 * Turns one column of a soft-coded soil test format into the display strings for one details row.
 * SoftCodedFormatDetails_ViewModel creates a row per column and calls SetFromColumn once with the
 * column's 1-based position. Every string starts empty, and only SetFromColumn can change it.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;
using System;

namespace DalbeZo.Views.SoilTests.SoilTestFormatDetails
{
    public class SoftCodedFormatDetails_Row_ViewModel : ViewModelBase
    {
        public string ExcelColumnHeader { get; private set; } = "";
        public string Header { get; private set; } = "";
        public string Role { get; private set; } = "";
        public string Nutrient { get; private set; } = "";
        public string Method { get; private set; } = "";
        public string Unit { get; private set; } = "";
        public string JalmeDorColumn { get; private set; } = "";

        public override Type WPFViewType()
        {
            return typeof(SoftCodedFormatDetails_Row_View);
        }

        public void SetFromColumn(FormatColumn column, int columnNumber)
        {
            ExcelColumnHeader = ExcelHelper.ExcelColumnName(columnNumber);
            Header = column.PrimaryHeader;

            // A column with a role shows only its role. The method returns before any measurement
            // field is set, so Nutrient, Method, Unit and JalmeDorColumn stay empty.
            if (!string.IsNullOrEmpty(column.Role))
            {
                Role = column.Role;
                return;
            }

            if (column.IsMeasurement)
            {
                Nutrient = column.Nutrient ?? "";
                Method = column.Method ?? "UNK";
                // Only a FixedUnitSource supplies a unit name. Any other unit source, or none,
                // shows "UNK".
                Unit = (column.Unit as FixedUnitSource)?.Unit ?? "UNK";

                // The matcher gets the raw nutrient and method, which can be null, and an empty
                // unit instead of "UNK". A match with a null MappedTo shows blank.
                var matcher = ColumnMatcher.Match(column.Nutrient, column.Method,
                    (column.Unit as FixedUnitSource)?.Unit ?? "", column.Qualifier);
                JalmeDorColumn = matcher.IsMatched ? matcher.MappedTo ?? "" : "No Match";
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
