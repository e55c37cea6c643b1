/*
 * Holds the crop year, acres unit label and one title-and-units entry per blend column that a
 * fertility plan stylesheet needs; all strings and the list start non-null.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Reports.FertilityPlanReport
{
    public class FertilityPlanStyleSheetData
    {
        public int CropYear { get; set; }
        public string AcresUnit { get; set; } = string.Empty;
        public List<BlendColumnInfo> BlendColumns { get; set; } = new List<BlendColumnInfo>();  // blend name, units

        public class BlendColumnInfo
        {
            public string Title { get; set; } = string.Empty;
            public string Units { get; set; } = string.Empty;
        }
    }
}
