/*
 * Builds an XML-serializable farm acreage report for a set of selected farms.
 * FarmAcreageReportLoader.LoadReport creates the report object and resolves the consultant logo to
 * a file in the report's temp directory. It fills the footer from the user's contact and the
 * current date, then adds one Farm element per selected farm, holding one Field element per field
 * from the farm repository. Field rows keep each field's own values, while farm totals are summed
 * in the farm's unit after converting fields recorded in another unit.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;


namespace CropRecordsPCL.Reports
{

    public class FarmAcreageReportHeader
    {
        public string ConsultantLogo { get; set; } = "";
        /// <summary>
        /// LoadReport replaces this default with "Farm Hectares Report" when the first selected
        /// farm uses hectares.
        /// </summary>
        public string FarmAcreageReportTitle { get; set; } = "Farm Acreage Report";
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";

    }

    public class FarmAcreageReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }

    
    
    
    
    [XmlType("Report")]
    public class FarmAcreageReportXML : GenericReport
    {
        public FarmAcreageReportHeader ReportHeader { get; set; } = new FarmAcreageReportHeader();
        public FarmAcreageReportFooter ReportFooter { get; set; } = new FarmAcreageReportFooter();
        public List<FarmAcreageReportFarm> Farms { get; set; } = [];

        public FarmAcreageReportXML()
        {
            // Sets the report name and adds the FarmAcreageReport stylesheet to the base class's
            // xslFileResources list.
            xslFileName = "";
            ReportName = "FarmAcreageReport";
            xslIsGenerated = false;
            xslFileResources.Add("FarmAcreageReport/FarmAcreageReport.xsl");
        }

        // ---- override methods ----

        public override string toXML()
        {
            return SerializeObject(typeof(FarmAcreageReportXML));
        }

    }

    [XmlType("Field")]
    public class FarmAcreageReportField
    {
        public string FieldName { get; set; } = "";
        public string AcresNominal { get; set; } = "";
        public string AcresGPS { get; set; } = "";
        /// <summary>
        /// Left empty when the field shares its farm's unit; LoadReport fills it only for fields
        /// recorded in a different unit.
        /// </summary>
        public string AcresUnit { get; set; } = "";
    }


    [XmlType("Farm")]
    public class FarmAcreageReportFarm
    {
        public string FarmName { get; set; } = "";
        public string FarmTotalAcresNominal { get; set; } = "";
        public string FarmTotalAcresGPS { get; set; } = "";
        public string FarmAcresUnit { get; set; } = "";

        public List<FarmAcreageReportField> Fields { get; set; } = [];
    }


    [SRDISingleton]
    public class FarmAcreageReportLoader
    {
        // ---- constructor ----

        public FarmAcreageReportLoader(ITempDirectoryPaths tempDirectoryPaths, IFarmRepository farmRepository, ReportsHelper reportsHelper)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
            _farmRepository = farmRepository;
            _reportsHelper = reportsHelper;
        }

        // ---- private data ----

        private ITempDirectoryPaths _tempDirectoryPaths;
        private IFarmRepository _farmRepository;
        private ReportsHelper _reportsHelper;

        // ---- public methods ----

        public FarmAcreageReportXML LoadReport(IClientDeviceUser clientDeviceUser, List<IFarm>? farmSelections)
        {
            
            // Fills the report in place: header logo first, then footer, then one farm entry per
            // selection. A null selection returns a report with no farms and the default title.
            FarmAcreageReportXML reportXML = new FarmAcreageReportXML();
            // Assigned before the logo steps, which read reportXML.TempDirectoryPath.
            reportXML.TempDirectoryPaths = _tempDirectoryPaths;

            IContact contact = clientDeviceUser.IContact();

            IFileReference? logoFileRef = contact.ILogoFileReference();
            if (logoFileRef != null && logoFileRef.ExistsInDatabase)
            {
                reportXML.ReportHeader.ConsultantLogo = logoFileRef.CopyToTemporaryFile(reportXML.TempDirectoryPath);
            }
            // Reached both when there is no stored logo and when the copy produced no existing
            // file; either way the placeholder JPG is used.
            if (!File.Exists(reportXML.ReportHeader.ConsultantLogo))
            {
                reportXML.ReportHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(reportXML.TempDirectoryPath));
            }
            reportXML.ReportHeader.ConsultantLogo = reportXML.ReportHeader.ConsultantLogo.Replace("\\", "/");

            // Uses local time in the current culture's long date format.
            reportXML.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
            reportXML.ReportFooter.ConsultantInfoLine1 = contact.FullName;
            reportXML.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;

            if (farmSelections != null)
            {

                // set report title
                if (farmSelections.Count > 0)
                {
                    IFarm farm = farmSelections[0];
                    // The title follows only the first farm's unit, so a selection that mixes
                    // units still gets one title.
                    reportXML.ReportHeader.FarmAcreageReportTitle = (farm.AcresUnit == "hectares") ? "Farm Hectares Report" : "Farm Acreage Report";
                }

                foreach (IFarm farm in farmSelections)
                {
                    FarmAcreageReportFarm farmAR = new FarmAcreageReportFarm();

                    farmAR.FarmName = farm.FarmName;
                    // Only the exact value "hectares" is reworded for display; any other unit
                    // string is shown as stored.
                    farmAR.FarmAcresUnit = (farm.AcresUnit == "hectares") ? "Hectares" : farm.AcresUnit;

                    FarmAcresTotal farmAcresTotal = new FarmAcresTotal();

                    List<IField> fields = _farmRepository.Fields(farm);
                    foreach (IField field in fields)
                    {
                        FarmAcreageReportField farmAcreageReportField = new FarmAcreageReportField();
                        // "0.##" keeps at most two decimals and drops trailing zeros, so 40.0
                        // shows as "40" and 12.5 as "12.5"; the nominal value uses default
                        // formatting.
                        farmAcreageReportField.AcresGPS = field.AcresGPS.ToString("0.##");
                        farmAcreageReportField.AcresNominal = field.AcresNominal.ToString();
                        farmAcreageReportField.FieldName = field.FieldName;

                        // A field in another unit keeps its unconverted values and shows its own
                        // unit, while the farm totals receive the converted amounts. For example,
                        // a hectares field on an acres farm is listed in hectares but added to the
                        // total in acres.
                        if (farm.AcresUnit != field.AcresUnit)
                        {
                            farmAcreageReportField.AcresUnit = field.AcresUnit;
                            farmAcresTotal.AcresGPS += AcresConverter.ConvertUnits(field.AcresGPS, field.AcresUnit, farm.AcresUnit);
                            farmAcresTotal.AcresNominal += AcresConverter.ConvertUnits(Convert.ToDouble(field.AcresNominal), field.AcresUnit, farm.AcresUnit);
                        }
                        else
                        {
                            farmAcresTotal.AcresGPS += field.AcresGPS;
                            farmAcresTotal.AcresNominal += field.AcresNominal;
                        }
                        farmAcresTotal.FieldCount += 1;
                        farmAR.Fields.Add(farmAcreageReportField);
                    }
                    // Totals are in the farm's unit; a farm with no fields shows "0".
                    farmAR.FarmTotalAcresGPS = farmAcresTotal.AcresGPS.ToString("0.##");
                    farmAR.FarmTotalAcresNominal = farmAcresTotal.AcresNominal.ToString("0.##");

                    reportXML.Farms.Add(farmAR);
                }
            }
            return reportXML;
        }
    }

}
