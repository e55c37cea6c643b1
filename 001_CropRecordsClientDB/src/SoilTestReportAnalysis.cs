/*
 * Key and value pairs for soil test summaries: per field and column, a year's count with minimum
 * and maximum. In the nutrient history the year moves into the key, alongside the field area.
 */
using CropRecordsPCL;
using System;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsClientDB
{
    public struct SoilTestSummaryKey
    {
        public Guid FieldID;
        public string FieldName;
        public string ColumnName;
    }

    public struct SoilTestSummaryValue
    {
        public long Year;
        public decimal Count;
        public decimal ColumnMinimum;
        public decimal ColumnMaximum;
    }

    public struct SoilTestNutrientHistoryKey
    {
        public Guid FieldID;
        public string FieldName;
        public string FieldArea;
        public string ColumnName;
        public long Year;
    }

    public struct SoilTestNutrientHistoryValue
    {
        public decimal Count;
        public decimal ColumnMinimum;
        public decimal ColumnMaximum;
    }
}
