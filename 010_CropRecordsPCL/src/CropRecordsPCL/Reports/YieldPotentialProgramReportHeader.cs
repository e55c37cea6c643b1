/*
 * Holds five public string fields for a report header; each starts null until it is set.
 */
namespace CropRecordsPCL.Reports
{
    public class YieldPotentialProgramReportHeader
    {
        public string ConsultantLogo;
        public string FarmName;
        public string Date;
        public string ConsultantInfoLine1;
        public string ConsultantInfoLine2;
    }
}
