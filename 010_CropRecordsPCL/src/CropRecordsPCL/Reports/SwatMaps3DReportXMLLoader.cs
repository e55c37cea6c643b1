/*
 * Builds the XML data model for the 3D map report. SwatMaps3DReportXMLLoader.LoadReport first
 * prepares the images that all maps share, once per report. These are the consultant logo (or a
 * placeholder), four direction arrows, and the heading and legend images, which are copied from
 * embedded resources into the temp directory. For each report field it then creates a
 * SwatMap3DReportCreation and calls Map3DInfo. Map3DInfo copies up to six map images from the map
 * record and adds one SwatMap3DReportPage for each image file that exists. toXML serializes the
 * pages, grouped per map, together with the footer, and SwatMap3DReport.xsl is registered as the
 * stylesheet.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// Each instance stands for one 3D map. It is written as a SwatMap3DObservation item of
    /// SwatMapReports, and its pages appear as SwatMap3DPage elements under SwatMap3DPages.
    /// </summary>
    [System.Xml.Serialization.XmlType("SwatMap3DObservation")]
    public class SwatMap3DReportCreation
    {
        string Map3DObsDate { get; set; } = "";
        public List<SwatMap3DReportPage> SwatMap3DPages { get; set; } = new List<SwatMap3DReportPage>();
        /// <summary>
        /// The four direction paths are private working state read by AddPage. XmlSerializer writes
        /// only public members, so each page instead carries the one path chosen for it.
        /// </summary>
        string DirectionImagePath { get; set; } = "";
        string DirectionImagePath90 { get; set; } = "";
        string DirectionImagePath180 { get; set; } = "";
        string DirectionImagePath270 { get; set; } = "";

        /// <summary>
        /// Produces between zero and six pages, always in the order map 1 to map 6, and skips any
        /// map whose image file is missing. Each call appends to SwatMap3DPages, so calling it
        /// twice on one instance duplicates the pages.
        /// </summary>
        public void Map3DInfo(IMap3D map3D, string consultantLogoImagePath, string farmName, string DirectionImagePath, string DirectionImagePath90,
            string DirectionImagePath180, string DirectionImagePath270, string SwatMapHeadingImagePath, string SwatMapLegendPath, string ecLegendImagePath, 
            string bayMapHeadingPath, string bayMapLegendPath, 
            string correlationMatrixLegendPath, string correlationMatrixHeadingPath, string tempDirectoryPath, ReportsHelper reportsHelper)
        {
            string fieldName = map3D.IField.FieldName;
            // Stored before any AddPage call, because AddPage reads them from the instance rather
            // than from its parameters.
            this.DirectionImagePath = DirectionImagePath;
            this.DirectionImagePath90 = DirectionImagePath90;
            this.DirectionImagePath180 = DirectionImagePath180;
            this.DirectionImagePath270 = DirectionImagePath270;

            // The ticks are treated as UTC and shown in local time, so the day can shift. For
            // example, 02:00 UTC on 5 March 2021 becomes "Mar 04 2021" in a zone six hours behind
            // UTC.
            DateTime d = new DateTime(map3D.DateCreatedTicks, DateTimeKind.Utc);
            Map3DObsDate = d.ToLocalTime().ToString("MMM dd yyyy");

            // A single direction value applies to every page of this map.
            int direction = map3D.Direction;

            //1st map pair
            IFileReference fileReference1 = map3D.FileReference1;
            string mapImage1 = "";
            // Only ExistsInDatabase is tested for the first map. This map uses the shared SWAT
            // legend passed in by the loader, not a legend stored with the map.
            if (fileReference1.ExistsInDatabase)
            {
                mapImage1 = fileReference1.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(208, 120, 96), CRImageResizeMode.CutCenterOfPicture);
            }
            // Maps get no placeholder. When the copy was skipped the path is empty, File.Exists
            // returns false, and the page is simply not added.
            if (System.IO.File.Exists(mapImage1))
            {
                mapImage1 = mapImage1.Replace("\\", "/");
                AddPage(mapImage1, SwatMapLegendPath, "", consultantLogoImagePath, farmName, fieldName, map3D.MapType1, SwatMapHeadingImagePath, direction);
            }

            string mapImage2 = "";
            IFileReference fileReference2 = map3D.FileReference2;
            // A reference whose FileReferenceID is Guid.Empty is treated as absent, even when
            // ExistsInDatabase is true.
            if (fileReference2.ExistsInDatabase && fileReference2.FileReferenceID != Guid.Empty)
            {
                mapImage2 = fileReference2.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(205, 173, 96), CRImageResizeMode.CutCenterOfPicture);
            }
            // The second map's legend comes from the map record itself and uses the same size
            // arguments as the embedded legend images.
            string legendImage2 = "";
            IFileReference fileReferenceLegend2 = map3D.LegendFileReference2;
            if (fileReferenceLegend2.ExistsInDatabase && fileReferenceLegend2.FileReferenceID != Guid.Empty)
            {
                legendImage2 = fileReferenceLegend2.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(210, 20, 96), CRImageResizeMode.CutCenterOfPicture);
            }
            // Only the separator conversion depends on the legend file existing. An empty or
            // missing legend path is still passed to the page.
            if (System.IO.File.Exists(legendImage2))
            {
                legendImage2 = legendImage2.Replace("\\", "/");
            }
            if (System.IO.File.Exists(mapImage2))
            {
                mapImage2 = mapImage2.Replace("\\", "/");
                AddPage(mapImage2, legendImage2, "", consultantLogoImagePath, farmName, fieldName, map3D.MapType2, SwatMapHeadingImagePath, direction);
            }

            //2nd map pair - EC
            string mapImage3 = "";
            // The third map uses the EC legend prepared by the loader rather than a legend stored
            // with the map.
            IFileReference fileReference3 = map3D.FileReference3;
            if (fileReference3.ExistsInDatabase && fileReference3.FileReferenceID != Guid.Empty)
            {
                mapImage3 = fileReference3.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(205, 150, 96), CRImageResizeMode.CutCenterOfPicture);
            }
            if (System.IO.File.Exists(mapImage3))
            {
                mapImage3 = mapImage3.Replace("\\", "/");
                AddPage(mapImage3, ecLegendImagePath, "", consultantLogoImagePath, farmName, fieldName, map3D.MapType3, SwatMapHeadingImagePath, direction);
            }

            string mapImage4 = "";
            IFileReference fileReference4 = map3D.FileReference4;
            if (fileReference4.ExistsInDatabase && fileReference4.FileReferenceID != Guid.Empty)
            {
                mapImage4 = fileReference4.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(205, 150, 96), CRImageResizeMode.CutCenterOfPicture);
            }

            // The fourth map has two legends from the record: legendImage4 becomes LegendPath and
            // legendImageb4 becomes LegendPath2. Every other page gets an empty LegendPath2.
            string legendImage4 = "";
            IFileReference fileReferenceLegend4 = map3D.LegendFileReference4;
            if (fileReferenceLegend4.ExistsInDatabase && fileReferenceLegend4.FileReferenceID != Guid.Empty)
            {
                legendImage4 = fileReferenceLegend4.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(210, 20, 96), CRImageResizeMode.CutCenterOfPicture);
            }
            string legendImageb4 = "";
            IFileReference fileReferenceLegendOgOne = map3D.LegendFileReferenceb4;
            if (fileReferenceLegendOgOne.ExistsInDatabase && fileReferenceLegendOgOne.FileReferenceID != Guid.Empty)
            {
                legendImageb4 = fileReferenceLegendOgOne.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(210, 20, 96), CRImageResizeMode.CutCenterOfPicture);
            }
            if (System.IO.File.Exists(legendImage4))
            {
                legendImage4 = legendImage4.Replace("\\", "/");
            }
            if (System.IO.File.Exists(legendImageb4))
            {
                legendImageb4 = legendImageb4.Replace("\\", "/");
            }

            if (System.IO.File.Exists(mapImage4))
            {
                mapImage4 = mapImage4.Replace("\\", "/");
                AddPage(mapImage4, legendImage4, legendImageb4, consultantLogoImagePath, farmName, fieldName, map3D.MapType4, SwatMapHeadingImagePath, direction);
            }

            //3rd map pair - baymaps 
            string mapImage5 = "";
            // The fifth map replaces the SWAT heading with the bay map heading and legend passed
            // in by the loader.
            IFileReference fileReference5 = map3D.FileReference5;
            if (fileReference5.ExistsInDatabase && fileReference5.FileReferenceID != Guid.Empty)
            {
                mapImage5 = fileReference5.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(205, 150, 96), CRImageResizeMode.CutCenterOfPicture);
            }

            if (System.IO.File.Exists(mapImage5))
            {
                mapImage5 = mapImage5.Replace("\\", "/");
                AddPage(mapImage5, bayMapLegendPath, "", consultantLogoImagePath, farmName, fieldName, map3D.MapType5, bayMapHeadingPath, direction);
            }

            //4th map pair - correlation
            string mapImage6 = "";
            // The sixth map uses the two correlation arguments: correlationMatrixLegendPath as its
            // legend and correlationMatrixHeadingPath as its heading image.
            IFileReference fileReference6 = map3D.FileReference6;
            if (fileReference6.ExistsInDatabase && fileReference6.FileReferenceID != Guid.Empty)
            {
                mapImage6 = fileReference6.CopyToTemporaryFileResized2(tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(205, 150, 96), CRImageResizeMode.CutCenterOfPicture);
            }

            if (System.IO.File.Exists(mapImage6))
            {
                mapImage6 = mapImage6.Replace("\\", "/");
                AddPage(mapImage6, correlationMatrixLegendPath, "", consultantLogoImagePath, farmName, fieldName, map3D.MapType6, correlationMatrixHeadingPath, direction);
            }
        }

        /// <summary>
        /// Builds one page from its arguments plus the stored direction paths, then appends it to
        /// SwatMap3DPages.
        /// </summary>
        private void AddPage(string mapPath, string legendPath, string legendPath2, string consultantLogoImagePath, string farmName, string fieldName, string mapType, string swatMapHeadingImagePath, int direction)
        {
            SwatMap3DReportPage swatMap3DReportPage = new SwatMap3DReportPage();
            swatMap3DReportPage.MapPath = mapPath;
            swatMap3DReportPage.LegendPath = legendPath;
            swatMap3DReportPage.LegendPath2 = legendPath2;
            swatMap3DReportPage.FarmName = farmName;
            swatMap3DReportPage.FieldName = fieldName;
            swatMap3DReportPage.SwatMapHeadingImagePath = swatMapHeadingImagePath;
            swatMap3DReportPage.MapType = mapType;
            swatMap3DReportPage.ConsultantLogoImagePath = consultantLogoImagePath;
            // Starts with the unrotated arrow, and only the exact values 90, 180 and 270 pick
            // another. For example, direction 180 gives DirectionImagePath180, while 0, 45 or -90
            // all keep the default.
            swatMap3DReportPage.DirectionImagePath = DirectionImagePath;
            if (direction == 90)
            {
                swatMap3DReportPage.DirectionImagePath = DirectionImagePath90;
            }
            else if (direction == 180)
            {
                swatMap3DReportPage.DirectionImagePath = DirectionImagePath180;
            }
            else if (direction == 270)
            {
                swatMap3DReportPage.DirectionImagePath = DirectionImagePath270;
            }
            SwatMap3DPages.Add(swatMap3DReportPage);
        }
    }
    /// <summary>
    /// LoadReport fills this with the local print date and the contact's name and cell number.
    /// </summary>
    public class SwatMap3DReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }
    /// <summary>
    /// Describes one printable page: a map image with its legends, heading, direction arrow, logo,
    /// farm name and field name, all held as strings that default to empty.
    /// </summary>
    [System.Xml.Serialization.XmlType("SwatMap3DPage")]
    public class SwatMap3DReportPage
    {
        public string Map3DObsDate { get; set; } = "";
        public string MapPath { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string FarmName { get; set; } = "";
        public string DirectionImagePath { get; set; } = "";
        public string ConsultantLogoImagePath { get; set; } = "";
        public string MapType { get; set; } = "";
        public string LegendPath { get; set; } = "";
        public string LegendPath2 { get; set; } = "";
        public string SwatMapHeadingImagePath { get; set; } = "";
    }
    [System.Xml.Serialization.XmlType("Report")]
    public class SwatMap3DReportXML : GenericReport
    {
        /// <summary>
        /// This report has no header object; header content is repeated on each page instead.
        /// </summary>
        public SwatMap3DReportFooter ReportFooter { get; set; } = new SwatMap3DReportFooter();
        public List<SwatMap3DReportCreation> SwatMapReports { get; set; } = new List<SwatMap3DReportCreation>();

        /// <summary>
        /// As in the 2D report, no XSL file name is set, and the stylesheet is listed by its
        /// embedded resource path.
        /// </summary>
        public SwatMap3DReportXML() : base()
        {
            xslFileName = "";
            ReportName = "SwatMap3DReport";
            xslIsGenerated = false;
            xslFileResources.Add("SwatMap3DReport/SwatMap3DReport.xsl");
        }

        public override string toXML()
        {
            return SerializeObject(typeof(SwatMap3DReportXML));
        }
    }

    [SRDISingleton]
    public class SwatMaps3DReportXMLLoader
    {
        ReportsHelper reportsHelper;
        ITempDirectoryPaths tempDirectoryPaths;
        /// <summary>
        /// The device user is injected once at construction, and its contact is read again on each
        /// LoadReport call.
        /// </summary>
        IClientDeviceUser clientDeviceUser;
        public SwatMaps3DReportXMLLoader(ReportsHelper reportsHelper, ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser clientDeviceUser)
        {
            this.reportsHelper = reportsHelper;
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.clientDeviceUser = clientDeviceUser;
        }

        public SwatMap3DReportXML LoadReport(IMap3DReport map3DReport, IFarm farm)
        {
            SwatMap3DReportXML report = new SwatMap3DReportXML();

            // Set before TempDirectoryPath is read just below; every file copied in this method
            // goes into that directory.
            report.TempDirectoryPaths = tempDirectoryPaths;

            IContact contact = clientDeviceUser.IContact();

            // Read once, then reused for every copy and passed to each Map3DInfo call.
            string tempDirectoryPath = report.TempDirectoryPath;

            string logoPath = "";
            // The logo reference may be null. In that case, or when the file is not stored,
            // logoPath stays empty and the placeholder is used.
            IFileReference logoFileReference = contact.ILogoFileReference();
            if (logoFileReference != null && logoFileReference.ExistsInDatabase) logoPath = logoFileReference.CopyToTemporaryFile(tempDirectoryPath);
            if (!System.IO.File.Exists(logoPath)) logoPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));

            logoPath = logoPath.Replace("\\", "/");

            // footer
            report.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
            report.ReportFooter.ConsultantInfoLine1 = contact.FullName;
            report.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;

            // The direction arrows are copied at full size. As with every resource below, the path
            // is slash-converted only when the file exists; otherwise the helper's return value is
            // passed on unchanged.
            string SwatMap3DDirectionImage = ResourceHelper2.CopyEmbeddedResourceToTemporaryFile(tempDirectoryPath, "Map3DDirectionImage.PNG"); // this is the arrow

            if (System.IO.File.Exists(SwatMap3DDirectionImage))
            {
                SwatMap3DDirectionImage = SwatMap3DDirectionImage.Replace("\\", "/");
            }
            string SwatMap3DDirectionImage90 = ResourceHelper2.CopyEmbeddedResourceToTemporaryFile(tempDirectoryPath, "Map3DDirectionImage90.PNG"); // this is the arrow
            if (System.IO.File.Exists(SwatMap3DDirectionImage90))
            {
                SwatMap3DDirectionImage90 = SwatMap3DDirectionImage90.Replace("\\", "/");
            }
            string SwatMap3DDirectionImage180 = ResourceHelper2.CopyEmbeddedResourceToTemporaryFile(tempDirectoryPath, "Map3DDirectionImage180.PNG"); // this is the arrow
            if (System.IO.File.Exists(SwatMap3DDirectionImage180))
            {
                SwatMap3DDirectionImage180 = SwatMap3DDirectionImage180.Replace("\\", "/");
            }
            string SwatMap3DDirectionImage270 = ResourceHelper2.CopyEmbeddedResourceToTemporaryFile(tempDirectoryPath, "Map3DDirectionImage270.PNG"); // this is the arrow
            if (System.IO.File.Exists(SwatMap3DDirectionImage270))
            {
                SwatMap3DDirectionImage270 = SwatMap3DDirectionImage270.Replace("\\", "/");
            }

            // The heading and legend resources are resized with CutCenterOfPicture. The heading
            // uses 72 as the third size argument, where the others use 96.
            string SwatMapHeadingImage = ResourceHelper2.CopyEmbeddedResourceToTemporaryFileResized(tempDirectoryPath, "SWAT MAPS - with black - 72 ppi.png", ReportsHelper.getFOPImageSize(210, 30, 72), CRImageResizeMode.CutCenterOfPicture);
            if (System.IO.File.Exists(SwatMapHeadingImage))
            {
                SwatMapHeadingImage = SwatMapHeadingImage.Replace("\\", "/");
            }
            string SwatMapLegendImage = ResourceHelper2.CopyEmbeddedResourceToTemporaryFileResized(tempDirectoryPath, "SwatMapLegend.PNG", ReportsHelper.getFOPImageSize(210, 20, 96), CRImageResizeMode.CutCenterOfPicture);
            if (System.IO.File.Exists(SwatMapLegendImage))
            {
                SwatMapLegendImage = SwatMapLegendImage.Replace("\\", "/");
            }
            string ecLegendImage = ResourceHelper2.CopyEmbeddedResourceToTemporaryFileResized(tempDirectoryPath, "SwatMapECLegend.PNG", ReportsHelper.getFOPImageSize(210, 20, 96), CRImageResizeMode.CutCenterOfPicture);
            if (System.IO.File.Exists(ecLegendImage))
            {
                ecLegendImage = ecLegendImage.Replace("\\", "/");
            }
            string BayMapsLegendImage = ResourceHelper2.CopyEmbeddedResourceToTemporaryFileResized(tempDirectoryPath, "3dBayMapsLegend.jpg", ReportsHelper.getFOPImageSize(210, 20, 96), CRImageResizeMode.CutCenterOfPicture);
            if (System.IO.File.Exists(BayMapsLegendImage))
            {
                BayMapsLegendImage = BayMapsLegendImage.Replace("\\", "/");
            }
            string BayMapsHeadingImage = ResourceHelper2.CopyEmbeddedResourceToTemporaryFileResized(tempDirectoryPath, "3dBayMapsHeading2.jpg", ReportsHelper.getFOPImageSize(210, 45, 96), CRImageResizeMode.CutCenterOfPicture);
            if (System.IO.File.Exists(BayMapsHeadingImage))
            {
                BayMapsHeadingImage = BayMapsHeadingImage.Replace("\\", "/");
            }
            // The correlation legend is copied without resizing.
            string CorrelationMatrixLegendImage = ResourceHelper2.CopyEmbeddedResourceToTemporaryFile(tempDirectoryPath, "CorrelationMatrix_Legend.png");
            if (System.IO.File.Exists(CorrelationMatrixLegendImage))
            {
                CorrelationMatrixLegendImage = CorrelationMatrixLegendImage.Replace("\\", "/");
            }

            // Copies the same SwatMapECLegend.PNG resource as ecLegendImage, with the same size
            // arguments. Map3DInfo receives it in the correlationMatrixHeadingPath position.
            string CorrelationBMatrixLegendImage = ResourceHelper2.CopyEmbeddedResourceToTemporaryFileResized(tempDirectoryPath, "SwatMapECLegend.PNG", ReportsHelper.getFOPImageSize(210, 20, 96), CRImageResizeMode.CutCenterOfPicture);
            if (System.IO.File.Exists(CorrelationBMatrixLegendImage))
            {
                CorrelationBMatrixLegendImage = CorrelationBMatrixLegendImage.Replace("\\", "/");
            }



            // The shared images are prepared once before the loop and reused for every map. Each
            // report field adds one SwatMap3DReportCreation, so a report with no fields holds only
            // the footer.
            foreach (IMap3DReportField map3DReportField in map3DReport.IGetMap3DReportFields())
            {
                IMap3D map3D = map3DReportField.IMap3D;
                SwatMap3DReportCreation swatMap3DReportCreation = new SwatMap3DReportCreation();
                // The arguments are positional and match the parameters in order.
                // BayMapsHeadingImage comes before BayMapsLegendImage to line up with
                // bayMapHeadingPath and bayMapLegendPath.
                swatMap3DReportCreation.Map3DInfo(map3D, logoPath, farm.FarmName, SwatMap3DDirectionImage, SwatMap3DDirectionImage90,
                    SwatMap3DDirectionImage180, SwatMap3DDirectionImage270, SwatMapHeadingImage, SwatMapLegendImage, ecLegendImage, BayMapsHeadingImage,
                    BayMapsLegendImage,
                    CorrelationMatrixLegendImage, CorrelationBMatrixLegendImage,
                    tempDirectoryPath, reportsHelper);
                report.SwatMapReports.Add(swatMap3DReportCreation);
            }
            return report;
        }
    }
}
