/*
 * Builds the XML data model for the two-dimensional SWAT map report.
 * SwatMapReportXMLLoader.LoadReport fills the header and footer from the farm and from the device
 * user's contact. It then calls SwatMapReportCreationLoader.LoadSwatInfo once per report field,
 * and each call produces one SwatMapReportCreation. Every image path in the model names a file in
 * the report's temp directory, or the image from GetPlaceholderJPG when there is no such file, and
 * uses forward slashes. toXML serializes the finished SwatMapReportXML, and the SwatMapsReport.xsl
 * resource is registered as its stylesheet.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{

    /// <summary>
    /// An SwatMapReportCreation is an object that has all the information needed for a single SwatMap creation
    /// </summary>
    [System.Xml.Serialization.XmlType("SwatMapObservation")]
    public class SwatMapReportCreation
    {
        /// <summary>
        /// Every property defaults to an empty string rather than null, so XmlSerializer still
        /// writes the element when nothing is assigned. Each item of SwatMapReports is written
        /// under the type name SwatMapObservation.
        /// </summary>
        public string CropName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string SwatMapObsDate { get; set; } = "";
        public string Zone1MapPath { get; set; } = "";
        public string Zone2MapPath { get; set; } = "";
        public string Zone3MapPath { get; set; } = "";
        public string Zone1MapCaption { get; set; } = "";
        public string Zone2MapCaption { get; set; } = "";
        public string Zone3MapCaption { get; set; } = "";
        public string Notes { get; set; } = "";
    }

    /// <summary>
    /// Between calls it keeps only its two injected dependencies; each LoadSwatInfo call builds a
    /// new result object.
    /// </summary>
    [SRDISingleton]
    public class SwatMapReportCreationLoader
    {
        IFarmRepository farmRepository;
        readonly ReportsHelper reportsHelper;

        public SwatMapReportCreationLoader(IFarmRepository farmRepository, ReportsHelper reportsHelper)
        {
            this.farmRepository = farmRepository;
            this.reportsHelper = reportsHelper;
        }

        public SwatMapReportCreation LoadSwatInfo(ISwatMap swatMap, IFarm farm1, string tempDirectoryPath)
        {
            SwatMapReportCreation swatMapReportCreation = new SwatMapReportCreation();


            // Scans every field of the farm for a FieldID match without stopping early. With
            // duplicate IDs the last match wins, and with no match FieldName stays empty.
            foreach (IField field in farmRepository.Fields(farm1))
            {
                if (field.FieldID == swatMap.FieldID)
                {
                    swatMapReportCreation.FieldName = field.FieldName;
                }
            }
            swatMapReportCreation.CropName = swatMap.ICropPlanting.CropsAndVarietiesPlantedString();

            // The ticks are read as DateTimeKind.Unspecified and formatted with no time-zone
            // conversion. For example, a value on 5 March 2021 becomes "Mar 05 2021", with the
            // month abbreviation taken from the current culture.
            long oTicks = swatMap.DateCreatedTicks;
            DateTime d = new DateTime(oTicks);

            swatMapReportCreation.SwatMapObsDate = d.ToString("MMM dd yyyy");
            IFileReference zone1FileReference = swatMap.IFileReference1;
            // Each of the three zones goes through the same steps. A stored file is copied into
            // the temp directory, resized with Stretch and the same size arguments for every zone.
            // The placeholder is used if no file exists at the resulting path, and then the
            // separators are normalized.
            if (zone1FileReference.ExistsInDatabase)
            {
                swatMapReportCreation.Zone1MapPath = zone1FileReference.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(59, 100, 96), CRImageResizeMode.Stretch);
            }
            // This also covers a skipped copy: the path is still the empty default, File.Exists
            // returns false for it, and the placeholder takes its place.
            if (!System.IO.File.Exists(swatMapReportCreation.Zone1MapPath))
            {
                swatMapReportCreation.Zone1MapPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
            }
            // Backslashes become forward slashes, so the path is written into the XML in a single
            // form.
            swatMapReportCreation.Zone1MapPath = swatMapReportCreation.Zone1MapPath.Replace("\\", "/");
            IFileReference zone2FileReference = swatMap.IFileReference2;
            if (zone2FileReference.ExistsInDatabase)
            {
                swatMapReportCreation.Zone2MapPath = zone2FileReference.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(59, 100, 96), CRImageResizeMode.Stretch);

            }
            if (!System.IO.File.Exists(swatMapReportCreation.Zone2MapPath))
            {
                swatMapReportCreation.Zone2MapPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
            }
            swatMapReportCreation.Zone2MapPath = swatMapReportCreation.Zone2MapPath.Replace("\\", "/");
            IFileReference zone3FileReference = swatMap.IFileReference3;
            if (zone3FileReference.ExistsInDatabase)
            {
                swatMapReportCreation.Zone3MapPath = zone3FileReference.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(59, 100, 96), CRImageResizeMode.Stretch);
            }
            if (!System.IO.File.Exists(swatMapReportCreation.Zone3MapPath))
            {
                swatMapReportCreation.Zone3MapPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
            }
            swatMapReportCreation.Zone3MapPath = swatMapReportCreation.Zone3MapPath.Replace("\\", "/");
            // Captions and notes are copied as stored; a null value replaces the empty-string
            // default.
            swatMapReportCreation.Zone1MapCaption = swatMap.MapCaption1;
            swatMapReportCreation.Zone2MapCaption = swatMap.MapCaption2;
            swatMapReportCreation.Zone3MapCaption = swatMap.MapCaption3;
            swatMapReportCreation.Notes = swatMap.Notes;
            return swatMapReportCreation;
        }
    }
    /// <summary>
    /// Footer of the output pdf
    /// </summary>
    public class SwatMapReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }
    /// <summary>
    /// Header of the output pdf
    /// </summary>
    public class SwatMapReportHeader
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string ConsultantLogo { get; set; } = "";
        public string CropYear { get; set; } = "";
    }
    /// <summary>
    /// The full xml that gets processed by the SwatMapsReport.xsl
    /// </summary>
    [System.Xml.Serialization.XmlType("Report")]
    public class SwatMapReportXML : GenericReport
    {
        /// <summary>
        /// This is the header information for the report
        /// 
        /// Farm Name, consultant logo
        /// </summary>
        public SwatMapReportHeader ReportHeader { get; set; } = new SwatMapReportHeader();
        public SwatMapReportFooter ReportFooter { get; set; } = new SwatMapReportFooter();
        public List<SwatMapReportCreation> SwatMapReports { get; set; } = new List<SwatMapReportCreation>();


        public SwatMapReportXML() : base()
        {
            // No XSL file name is set and xslIsGenerated is false; instead, the stylesheet is
            // named by its embedded resource path in xslFileResources.
            xslFileName = "";
            ReportName = "SwatMapsReport";
            xslIsGenerated = false;

            xslFileResources.Add("SWATMapReport/SwatMapsReport.xsl");
        }

        public override string toXML()
        {
            return SerializeObject(typeof(SwatMapReportXML));
        }
    }

    [SRDISingleton]
    public class SwatMapReportXMLLoader
    {
        ITempDirectoryPaths tempDirectoryPaths;
        SwatMapReportCreationLoader swatReportCreationLoader;
        readonly ReportsHelper reportsHelper;

        public SwatMapReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths, SwatMapReportCreationLoader swatMapReportCreationLoader, ReportsHelper reportsHelper)
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.swatReportCreationLoader = swatMapReportCreationLoader;
            this.reportsHelper = reportsHelper;
        }

        public SwatMapReportXML LoadReport(IFarm farm, IClientDeviceUser clientDeviceUser, ISwatMapReport swatMapReport)
        {

            SwatMapReportXML report = new SwatMapReportXML();

            // Assigned before any image is copied, because every copy below writes into
            // report.TempDirectoryPath.
            report.TempDirectoryPaths = tempDirectoryPaths;


            IContact contact = clientDeviceUser.IContact();
            IFileReference logoFileReference = contact.ILogoFileReference();
            // The logo reference may be null. In that case, or when the file is not stored,
            // ConsultantLogo stays empty and the next line swaps in the placeholder.
            if (logoFileReference != null && logoFileReference.ExistsInDatabase) report.ReportHeader.ConsultantLogo = logoFileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            if (!System.IO.File.Exists(report.ReportHeader.ConsultantLogo)) report.ReportHeader.ConsultantLogo = reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace("\\", "/");
            report.ReportHeader.FarmName = farm.FarmName;

            // The print date uses local time and the current culture's long date pattern.
            report.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
            report.ReportFooter.ConsultantInfoLine1 = contact.FullName;
            // String concatenation turns a null Cellular into just "cell:".
            report.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;



            // Adds one SwatMapReportCreation per report field, in enumeration order; with no
            // fields the report holds only the header and footer.
            foreach (ISwatMapReportField swatMapReportField in swatMapReport.IGetSwatMapReportFields(false))
            {
                ISwatMap swatMap = swatMapReportField.ISwatMap;

                SwatMapReportCreation swatMapReportCreation = swatReportCreationLoader.LoadSwatInfo(swatMap, farm, report.TempDirectoryPath);

                report.SwatMapReports.Add(swatMapReportCreation);


            }

            return report;
        }
    }
}
