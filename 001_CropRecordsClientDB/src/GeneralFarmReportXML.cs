/*
 * Holds the text fields of a general farm report, filled by GeneralFarmReportLoader and read when
 * printing. Every field starts as "" instead of null.
 */
using CropRecordsPCL;

using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    public class GeneralFarmReportXML
    {


        public string Attention = "";
        public string Fax = "";
        public string ReportTextRTF = "";

        public string FarmName = "";
        public string DatePrinted = "";
        public string CreatedBy = "";
        public string Cellular = "";

        public string ConsultantLogoPath = "";

        public string TempDirectoryPath = "";



    }
}
