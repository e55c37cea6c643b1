/*
 * Groups a farm name with its list of assessments, both defaulting to empty rather than null.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public class ReportModel
    {
        public string FarmName { get; set; } = string.Empty;
        public IList<AssessmentModel> Assessments { get; set; } = new List<AssessmentModel>();
    }
}
