/*
 * Builds the XML data for the field map report, with one page per IFieldMap passed in.
 * FieldMapReportXMLLoader.LoadFieldMapReport creates the FieldMapReportXML, sets its temp
 * directory paths, and calls LoadFieldMapPage for each map. LoadFieldMapPage copies the consultant
 * logo and the map image into the temporary directory, falling back to a placeholder, and fills
 * field details, the print date and up to six note lines. The page classes only carry values, and
 * their XmlElement names set the shape of the output XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using RenraTec.Reports;

// ##XML------------------------------------------------------------------------------------##
// ##XML When you change class, change the Resource file used.                             ##
// ##XML When you change class, ChangeHistory to track changes in all Reports              ##
// ##XML When you change class, ReplaceHistory to track XSL renames                        ##
// ##XML When you change class, RenameHistory to track XSL renames                         ##
// ##XML-----------------------------------------------------------------------------------##

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// One field map per page. FieldMapNotes holds the full notes text, while CommentsLine1 to
    /// CommentsLine6 hold its first six lines; any lines after the sixth appear only in
    /// FieldMapNotes.
    /// </summary>
    [XmlType("ReportPage")]
    public class FieldMapReportPage
    {
        [XmlElement(ElementName = "PageHeader")]
        public FieldMapReportPageHeader PageHeader { get; set; } = new FieldMapReportPageHeader();
        [XmlElement(ElementName = "PageFooter")]
        public FieldMapReportPageFooter PageFooter { get; set; } = new FieldMapReportPageFooter();
        [XmlElement(ElementName = "FieldMapNotes")]
        public string FieldMapNotes { get; set; } = "";
        [XmlElement(ElementName = "CommentsLine1")]
        public string CommentsLine1 { get; set; } = "";
        [XmlElement(ElementName = "CommentsLine2")]
        public string CommentsLine2 { get; set; } = "";
        [XmlElement(ElementName = "CommentsLine3")]
        public string CommentsLine3 { get; set; } = "";
        [XmlElement(ElementName = "CommentsLine4")]
        public string CommentsLine4 { get; set; } = "";
        [XmlElement(ElementName = "CommentsLine5")]
        public string CommentsLine5 { get; set; } = "";
        [XmlElement(ElementName = "CommentsLine6")]
        public string CommentsLine6 { get; set; } = "";
        [XmlElement(ElementName = "FieldMapPath")]
        public string FieldMapPath { get; set; } = "";
        [XmlElement(ElementName = "FieldName")]
        public string FieldName { get; set; } = "";
        [XmlElement(ElementName = "Acres")]
        public string Acres { get; set; } = "";
        [XmlElement(ElementName = "AcresGPS")]
        public string AcresGPS { get; set; } = "";
        [XmlElement(ElementName = "AcresUnitHeading")]
        public string AcresUnitHeading { get; set; } = "";
        [XmlElement(ElementName = "LandLocation")]
        public string LandLocation { get; set; } = "";
    }
    
    /// <summary>
    /// Page header; FarmName may come from the field's first crop planting rather than from the
    /// farm passed to the loader.
    /// </summary>
    public class FieldMapReportPageHeader
    {
        [XmlElement(ElementName = "FarmName")]
        public string FarmName { get; set; } = "";
        [XmlElement(ElementName = "FieldName")]
        public string FieldName { get; set; } = "";
        [XmlElement(ElementName = "ConsultantLogo")]
        public string ConsultantLogo { get; set; } = "";
    }

    /// <summary>
    /// Page footer; DatePrinted is the long date string of the local clock when the page is built,
    /// in the current culture's format.
    /// </summary>
    public class FieldMapReportPageFooter
    {
        [XmlElement(ElementName = "ConsultantInfoLine1")]
        public string ConsultantInfoLine1 { get; set; } = "";
        [XmlElement(ElementName = "ConsultantInfoLine2")]
        public string ConsultantInfoLine2 { get; set; } = "";
        [XmlElement(ElementName = "DatePrinted")]
        public string DatePrinted { get; set; } = "";
    }

    /// <summary>
    /// Root Report element; the constructor names the XSL file and registers its embedded resource.
    /// </summary>
    [XmlType("Report")]
    public class FieldMapReportXML : GenericReport
    {
        /// <summary>
        /// The attributes apply to the property below despite the blank line; the output is
        /// FieldMapReportPages with one FieldMapReportPage element per map.
        /// </summary>
        [XmlArray(ElementName = "FieldMapReportPages"), XmlArrayItem(ElementName = "FieldMapReportPage")]

        public List<FieldMapReportPage> FieldMapReportPages { get; set; } = new List<FieldMapReportPage>();

        public FieldMapReportXML() : base()
        {
            xslFileName = "FieldMapReport.xsl";
            ReportName = "FieldMapReport";
            xslIsGenerated = false;
            xslFileResources.Add("FieldMapReport/FieldMapReport.xsl");

        }

        public override String toXML()
        {
            return SerializeObject(typeof(FieldMapReportXML));
        }


    }



    /// <summary>
    /// Holds only the injected references and no per-report state, so successive calls share no
    /// page data.
    /// </summary>
    [SRDISingleton]
    public class FieldMapReportXMLLoader
    {
        private ITempDirectoryPaths tempDirectoryPaths { get; set; }
        private IClientDeviceUser clientDeviceUser { get; set; }
        private IFieldRepository fieldRepository { get; set; }
        private ReportsHelper reportsHelper { get; set; }

        public FieldMapReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser clientDeviceUser, IFieldRepository fieldRepository, ReportsHelper reportsHelper)
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.clientDeviceUser = clientDeviceUser;
            this.fieldRepository = fieldRepository;
            this.reportsHelper = reportsHelper;

        }

        /// <summary>
        /// Pages follow the order of fieldMaps, and an empty list gives a report with no pages;
        /// currentFarm is only a fallback for the farm name.
        /// </summary>
        public FieldMapReportXML LoadFieldMapReport(IFarm currentFarm, List<IFieldMap> fieldMaps)
        {
            FieldMapReportXML report = new FieldMapReportXML();
            report.TempDirectoryPaths = tempDirectoryPaths;

            foreach (IFieldMap ifieldmap in fieldMaps)
            {
                FieldMapReportPage page = LoadFieldMapPage(currentFarm, ifieldmap, report.TempDirectoryPath);
                report.FieldMapReportPages.Add(page);
            }

            return report;
        }

        private FieldMapReportPage LoadFieldMapPage(IFarm currentFarm, IFieldMap fieldmap, String tempDirectoryPath)
        {
            FieldMapReportPage reportPage = new FieldMapReportPage();

            IContact consultantContact = clientDeviceUser.IContact();
            
            IFileReference logoFileReference = consultantContact.ILogoFileReference();
            if (logoFileReference != null && logoFileReference.ExistsInDatabase)
            {
                reportPage.PageHeader.ConsultantLogo = logoFileReference.CopyToTemporaryFile(tempDirectoryPath);
            }
            // An empty or missing logo path falls back to a placeholder image made for the
            // temporary directory.
            if (!System.IO.File.Exists(reportPage.PageHeader.ConsultantLogo))
            {
                reportPage.PageHeader.ConsultantLogo = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
            }
            reportPage.PageHeader.ConsultantLogo = reportPage.PageHeader.ConsultantLogo.Replace("\\", "/");

            reportPage.PageFooter.DatePrinted = DateTime.Now.ToLongDateString(); ;
            reportPage.PageFooter.ConsultantInfoLine1 = consultantContact.FullName;
            reportPage.PageFooter.ConsultantInfoLine2 = "cell:" + consultantContact.Cellular;

            IField field = fieldmap.IField;
            reportPage.PageHeader.FieldName = field.FieldName;
            reportPage.Acres = field.AcresNominal.ToString();
            reportPage.AcresGPS = field.AcresGPS.ToString();
            reportPage.AcresUnitHeading = AcresConverter.AcresUnitHeading(field.AcresUnit);
            reportPage.LandLocation = field.LandLocation;

            // Prefers the farm of the field's first crop planting, in repository order, over
            // currentFarm; with no plantings, the caller's farm is used.
            IFarm farm = currentFarm;
            List<ICropPlanting> icropPlantings = fieldRepository.CropPlantings(field);
            if (icropPlantings.Count > 0)
            {
                farm = icropPlantings[0].IFarm;
            }

            reportPage.PageHeader.FarmName  = farm.FarmName;

            // Follows the same copy-then-fallback pattern as the logo: a missing or unsaved file
            // reference, or a path not on disk, gives the placeholder image.
            IFileReference fieldMapfileReference = fieldmap.IFileReference;
            if (fieldMapfileReference != null && fieldMapfileReference.ExistsInDatabase)
            {
                reportPage.FieldMapPath = fieldMapfileReference.CopyToTemporaryFile(tempDirectoryPath);
            }
            if (!System.IO.File.Exists(reportPage.FieldMapPath))
            {
                reportPage.FieldMapPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
            }
            // Forward slashes only, e.g. C:\maps\f1.jpg becomes C:/maps/f1.jpg.
            reportPage.FieldMapPath = reportPage.FieldMapPath.Replace("\\", "/");

            reportPage.FieldMapNotes = fieldmap.Notes;

            // \r\n is listed before \r so a Windows line ending counts as one break, not two; e.g.
            // "a\r\nb\nc" splits into a, b and c.
            string[] newLines = new string[] { "\r\n", "\n", "\r" };
            // StringSplitOptions.None keeps empty lines, so a blank line in the notes still takes
            // one of the six comment slots; empty notes give a single empty line.
            string[] linesFromFieldMapNotes = reportPage.FieldMapNotes.Split(newLines, StringSplitOptions.None);

            // Copies at most six lines in order; any CommentsLine fields left unused keep their
            // empty defaults.
            if (linesFromFieldMapNotes != null)
            {
                if (linesFromFieldMapNotes.Length > 0)
                    reportPage.CommentsLine1 = linesFromFieldMapNotes[0];
                if (linesFromFieldMapNotes.Length > 1)
                    reportPage.CommentsLine2 = linesFromFieldMapNotes[1];
                if (linesFromFieldMapNotes.Length > 2)
                    reportPage.CommentsLine3 = linesFromFieldMapNotes[2];
                if (linesFromFieldMapNotes.Length > 3)
                    reportPage.CommentsLine4 = linesFromFieldMapNotes[3];
                if (linesFromFieldMapNotes.Length > 4)
                    reportPage.CommentsLine5 = linesFromFieldMapNotes[4];
                if (linesFromFieldMapNotes.Length > 5)
                    reportPage.CommentsLine6 = linesFromFieldMapNotes[5];
            }
            return reportPage;
        }
    }

}
