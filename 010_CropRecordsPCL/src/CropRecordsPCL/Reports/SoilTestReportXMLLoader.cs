/*
 * Builds a soil test report object for one soil test report. Header and footer are filled from the
 * device user's contact. The default sampling depths and nutrient target are looked up for the
 * contact's company and the farm. For each report field, a fresh result object goes to the graph
 * generator with the report's format, filter and sample settings. Afterwards, zone-named field
 * areas are colored and parenthesized text is stripped from their P values.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest;
using static CropRecordsPCL.Models.ISoilTestReportFormat_Manager;
using static CropRecordsPCL.Models.SoilTest.SoilTestFieldArea.SoilTestFieldAreaNames;
using static CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator.SoilTestGraphGenerator;
using static CropRecordsPCL.TalreVans.TalreVanColors;
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;

namespace CropRecordsPCL.Reports
{
    [CropRecordsPCL.SRDISingleton]
	public class SoilTestReportXMLLoader
    {	
        ITempDirectoryPaths tempDirectoryPaths ;
        SoilTestGraphGenerator soilTestGraphGenerator;
        ISoilTest_Manager soilTest_Manager;
        private ReportsHelper reportsHelper;

        //Injected constructor arguments
		public SoilTestReportXMLLoader(
            ITempDirectoryPaths tempDirectoryPaths, 
            SoilTestGraphGenerator soilTestGraphGenerator,
            ISoilTest_Manager soilTest_Manager,
            ReportsHelper reportsHelper
        ) 
		{
            this.tempDirectoryPaths = tempDirectoryPaths ;
            this.soilTestGraphGenerator = soilTestGraphGenerator;
            this.soilTest_Manager = soilTest_Manager;
            this.reportsHelper = reportsHelper;
		}



        public SoilTestReportXML LoadSoilTestReport(
            SoilTestReportType soilTestReportType,
            ISoilTestReport soilTestReport, 
            ISoilTestReportFormat soilTestReportFormat,
            IClientDeviceUser clientDeviceUser,
            SoilTestSampleType soilTestSampleType,
            string FieldAreaFilter,
            string reportComment
            )
        {
            var report = new SoilTestReportXML();
            report.TempDirectoryPaths = tempDirectoryPaths ;
            // Without a format, the column lookup keeps whatever SoilTestReportXML starts with,
            // and that value is still passed to every graph call below.
            if( soilTestReportFormat != null )
                report.ColumnDisplayFormatLookup = GetColumnDisplayFormatLookup(soilTestReportFormat);

            report.ReportHeader.Date = DateTime.Now.ToLongDateString() ;

            report.ReportFooter.ReportDate = report.ReportHeader.Date ;

            var contact = clientDeviceUser.IContact() ;
            var company  = contact.ICompany ;

            var logoFileReference = contact.ILogoFileReference() ;
            if( logoFileReference != null && logoFileReference.ExistsInDatabase )
            {
              report.ReportHeader.ConsultantLogo = logoFileReference.CopyToTemporaryFile( report.TempDirectoryPath );
            }

            // Any path that does not name an existing file, including one never set above, is
            // replaced by the placeholder image.
            if( !File.Exists( report.ReportHeader.ConsultantLogo ) ) {
              report.ReportHeader.ConsultantLogo = reportsHelper.GetPlaceholderJPG( new FilePathApp(report.TempDirectoryPath) ) ;
            }

            report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace( @"\", "/" ) ;
            report.ReportHeader.ConsultantInfoLine1 = contact.FullName ;
            report.ReportHeader.ConsultantInfoLine2 = "cell:" + contact.Cellular ;
            // Footer copies the header lines, so both show the same name and cell text.
            report.ReportFooter.ConsultantInfoLine1 = report.ReportHeader.ConsultantInfoLine1 ;
            report.ReportFooter.ConsultantInfoLine2 = report.ReportHeader.ConsultantInfoLine2 ;
            report.ReportComment = reportComment;

            var farm = soilTestReport.IFarm ;
            report.ReportHeader.FarmName = farm.FarmName ;

            ( var eVariableRateDepthsCm, var eFixedRateDepthsCm, var highVariableRateNutrientTarget) = soilTest_Manager.GetDefaultSoilTestSampleDepths(company, farm.FarmID) ;

            var variableRateTestNames = GetVariableRateSoilTestFieldAreaNames() ;

            // Sample detail is hidden for every report type except Custom.
            var hideSamples = soilTestReportType != SoilTestReportType.Custom;
            
            foreach( var soilTestReportField in soilTestReport.ISoilTestReportFields() )
            {
                var fieldSoilTestResult = new FieldConsolidatedSoilTestResult() ;

                var field = soilTestReportField.IField ;
                // The label is the field name, followed by " - " and the land location only when
                // that is not null or whitespace.
                fieldSoilTestResult.FieldName = String.IsNullOrWhiteSpace(field.LandLocation) ? field.FieldName : field.FieldName + " - " + field.LandLocation;

                // The result object goes in carrying only its name. FormatFieldAreaNames then
                // works on whatever FieldAreas it holds after this call.
                soilTestGraphGenerator.GetSoilTestsForFieldAndGenerateGraphs( 
                    farm,
                    field, 
                    fieldSoilTestResult, 
                    soilTestReport.ReportDate, 
                    soilTestSampleType,
                    variableRateTestNames,
                    soilTestReportFormat,
                    FieldAreaFilter,
                    eVariableRateDepthsCm,
                    eFixedRateDepthsCm,
                    highVariableRateNutrientTarget,
                    hideSamples,
                    SoilTestReportXML.SubSoilExclusions,
                    report.ColumnDisplayFormatLookup );
                    
                FormatFieldAreaNames(fieldSoilTestResult);
                report.Fields.Add( fieldSoilTestResult );
            }
            return report ;
        }

        /// <summary>
        /// Edits the field areas in place: zone coloring for names containing "zone" in any case,
        /// and removal from P of every parenthesized group along with the spaces before it.
        /// Example: "18 (High) (3%)" becomes "18".
        /// </summary>
        private static void FormatFieldAreaNames(FieldConsolidatedSoilTestResult field)
        {

            // Fetched once per field and shared by all its areas.
            var zoneColors = Standard10ZoneColors();

            foreach( var fieldArea in field.FieldAreas )
            {
                // Set color of zone background based on zone number in name. Then if light, set black font, if dark, set white font
                if(fieldArea.Name.Contains("zone", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetZoneColor(fieldArea, zoneColors);
                }
                // Clean-up all P entries to remove the (...)% 
                if( !String.IsNullOrEmpty( fieldArea.P ) )
                {
                    // The lazy .*? stops at the first closing parenthesis, so each group is
                    // removed separately; Trim clears spaces left at the ends.
                    fieldArea.P = Regex.Replace( fieldArea.P, @"\s*\(.*?\)", String.Empty ).Trim();
                }
            }
        }


        /// <summary>
        /// Reads the number after the first four characters, so the name must begin with the word
        /// zone. "Zone 3, North" becomes "3, north", splits on the comma, parses 3 and picks
        /// zoneColors[2]. "Field zone 2" leaves "d zone 2", which does not parse, so no color is
        /// set.
        /// </summary>
        private static void SetZoneColor( ConsolidatedSoilTestResult fieldArea, string[] zoneColors)
        {
            var zoneNameParts = fieldArea.Name.ToLower().Substring(4).Trim().Split(",");
            // A number outside 1 to 10, or text that is not a number, leaves both colors
            // untouched.
            if(zoneNameParts.Length>0 && int.TryParse(zoneNameParts[0].Trim(), out var zoneIndex) && zoneIndex>=1 && zoneIndex <=10)
            {
                fieldArea.ZoneColor = zoneColors[zoneIndex-1];
                fieldArea.ZoneFontColor = GetContrastingFontColor(fieldArea.ZoneColor);
            }
        }


        /// <summary>
        /// Expects #RRGGBB; each hex pair gives 0 to 255. Brightness above 140 gets black text,
        /// otherwise white: #808080 gives 128 and white, #FFFF00 gives about 225.9 and black.
        /// </summary>
        private static string GetContrastingFontColor(string hexColor)
        {
            // Convert hex to RGB
            int r = Convert.ToInt32(hexColor.Substring(1, 2), 16);
            int g = Convert.ToInt32(hexColor.Substring(3, 2), 16);
            int b = Convert.ToInt32(hexColor.Substring(5, 2), 16);

            // Calculate perceived brightness using weighted average
            double brightness = 0.299 * r + 0.587 * g + 0.114 * b;
            
            return brightness > 140 ? "#000000" : "#FFFFFF";
        }
	}
}
