/*
 * Assembles a bay map report for one farm. It prepares the consultant logo and the heading image
 * in the temporary directory, fills the footer from the current user, and then adds one
 * BayMapReportCreation for each bay map of the report, in the order IBayMapReportFields returns
 * them. TempDirectoryPaths is assigned first, before any step reads retval.TempDirectoryPath.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.IO;

namespace CropRecordsPCL.Reports
{
    [SRDISingleton]
    public class BayMapReportXMLLoader
    {
        private ITempDirectoryPaths tempDirectoryPaths;
        private BayMapReportCreationLoader bayMapReportCreationLoader;
        private ReportsHelper reportsHelper;

        public BayMapReportXMLLoader(
            ITempDirectoryPaths tempDirectoryPaths,
            BayMapReportCreationLoader bayMapReportCreationLoader,
            ReportsHelper reportsHelper)
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.bayMapReportCreationLoader = bayMapReportCreationLoader;
            this.reportsHelper = reportsHelper;
        }

        public BayMapReportXML LoadReport(IFarm farm, IClientDeviceUser clientDeviceUser, IBayMapReport bayMapReport)
        {

            var retval = new BayMapReportXML();


            retval.TempDirectoryPaths = tempDirectoryPaths;

            var currentUser = clientDeviceUser.IContact();
            var logo3 = currentUser.ILogoFileReference();
            if (logo3 != null)
            {
                if (logo3.ExistsInDatabase)
                {
                    retval.ReportHeader.ConsultantLogo = logo3.CopyToTemporaryFile(retval.TempDirectoryPath);
                }
            }

            // A null logo reference, or one absent from the database, leaves ConsultantLogo empty.
            // File.Exists then fails and the placeholder JPG is used.
            if (!File.Exists(retval.ReportHeader.ConsultantLogo))
            {
                retval.ReportHeader.ConsultantLogo = reportsHelper.GetPlaceholderJPG(new FilePathApp(retval.TempDirectoryPath));
            }

            retval.ReportHeader.ConsultantLogo = retval.ReportHeader.ConsultantLogo.Replace("\\", "/");

            string baymapheading = ResourceHelper2.CopyEmbeddedResourceToTemporaryFileResized(retval.TempDirectoryPath,
                "3dBayMapsHeading2.jpg", ReportsHelper.getFOPImageSize(210, 45), CRImageResizeMode.ScaleToExactAspectRatio);
            // Unlike the logo, the heading has no placeholder: if no file exists, the path is
            // stored unchanged.
            if (File.Exists(baymapheading))
            {
                baymapheading = baymapheading.Replace("\\", "/");
            }


            retval.ReportHeader.HeadingPath = baymapheading;
            retval.ReportHeader.FarmName = farm.FarmName;

            retval.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
            retval.ReportFooter.ConsultantInfoLine1 = currentUser.FullName;
            // The second footer line is the text "cell:" followed directly by the user's cellular
            // number.
            retval.ReportFooter.ConsultantInfoLine2 = "cell:" + currentUser.Cellular;


            foreach (var thebayreportarea in bayMapReport.IBayMapReportFields(false))
            {

                var b3 = thebayreportarea.IBayMap;

                // Each bay map's images go into the same temporary directory as the logo and the
                // heading.
                var c1 = bayMapReportCreationLoader.LoadBayInfo(b3, farm, retval.TempDirectoryPath);

                retval.BayMapReports.Add(c1);

            }

            return retval;
        }
    }
}
