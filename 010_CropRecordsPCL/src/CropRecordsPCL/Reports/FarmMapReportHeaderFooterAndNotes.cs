/*
 * Plain string holders for a farm map report's header, footer and note lines; each property starts
 * as an empty string rather than null.
 */
using CropRecordsPCL.Models;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    public class FarmMapReportHeader
    {
        public string FarmName { get; set; } = "";
 
        public string ConsultantLogo { get; set; } = "";
    }

    public class FarmMapReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }

    public class FarmMapNote
    {
        public string NoteLine { get; set; } = "";
    }
}
