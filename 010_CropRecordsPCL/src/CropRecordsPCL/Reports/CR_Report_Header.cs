/*
 * Fills a report header's logo path, consultant lines, date and titles from a contact. Load keeps
 * ConsultantLogo only if it already names an existing file, and otherwise uses the helper's
 * placeholder JPG. LoadWithCropRecordsLogo first copies an embedded banner image to the temp
 * directory, then runs the same steps. Contact text and the second title pass through CleanXML,
 * while the report title and date are stored as given.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
    public class CR_Report_Header
    {
        // ---- public data ----

        public string ConsultantLogo { get; set; } = "";
        public string Date { get; set; } = "";
        public string ReportTitle { get; set; } = "";
        public string Title2 { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";


        // ---- public methods ----

        public void Load(IContact contact, string datePrinted, string reportTitle, string title2, string tempDirectoryPath, ReportsHelper reportsHelper)
        {
            // consultant logo
            if (!File.Exists(ConsultantLogo)) { ConsultantLogo = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath)); }
            // Backslashes become forward slashes, so the stored path uses one separator style
            // whichever source supplied it.
            ConsultantLogo = ConsultantLogo.Replace("\\", "/");

            ConsultantInfoLine1 = reportsHelper.CleanXML(contact.FullName);
            // The "cell:" prefix is added even when Cellular is empty, unlike in CR_Page_Footer.
            ConsultantInfoLine2 = reportsHelper.CleanXML("cell:" + contact.Cellular);
            Date = datePrinted;
            Title2 = reportsHelper.CleanXML(title2);
            ReportTitle = reportTitle;
        }

        public void LoadWithCropRecordsLogo(IContact contact, string datePrinted, string reportTitle, string title2, string tempDirectoryPath, ReportsHelper reportsHelper)
        {
            // If the copy yields no existing file, the check below falls back to the placeholder,
            // as Load does.
            ConsultantLogo = ResourceHelper2.CopyEmbeddedResourceToTemporaryFile(tempDirectoryPath, "JalmeDorBanner2.jpg");  // copy resource from dll to temp

            // consultant logo
            if (!File.Exists(ConsultantLogo)) { ConsultantLogo = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath)); }
            ConsultantLogo = ConsultantLogo.Replace("\\", "/");

            ConsultantInfoLine1 = reportsHelper.CleanXML(contact.FullName);
            ConsultantInfoLine2 = reportsHelper.CleanXML("cell:" + contact.Cellular);
            Date = datePrinted;
            Title2 = reportsHelper.CleanXML(title2);
            ReportTitle = reportTitle;
        }


    }

}
