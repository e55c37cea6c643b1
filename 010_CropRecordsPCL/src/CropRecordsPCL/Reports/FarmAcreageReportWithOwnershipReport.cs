/*
 * Builds the data behind a farm acreage report. The loader fetches the consultant's logo and
 * contact details and every field of each selected farm, then fills a report object whose header,
 * footer and farm list become XML through toXML, with an XSL resource registered in the
 * constructor. Field acreages are copied as display strings. Per-farm totals are summed in the
 * farm's own unit, converting any field recorded in another unit first. The report title switches
 * to hectares wording when the first selected farm uses hectares.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// XmlType gives this type the name Report in the serialized output.
    /// </summary>
    [XmlType("Report")]
    public class FarmAcreageWithOwnershipReportXML : GenericReport
    {
        public FarmAcreageWithOwnershipReportHeader ReportHeader { get; set; } = new FarmAcreageWithOwnershipReportHeader();
        public FarmAcreageWithOwnershipReportFooter ReportFooter { get; set; } = new FarmAcreageWithOwnershipReportFooter();
        public List<FarmAcreageWithOwnershipReportFarm> Farms { get; set; } = new List<FarmAcreageWithOwnershipReportFarm>();
        /// <summary>
        /// Sets the inherited report settings: the report name, one XSL resource path,
        /// xslIsGenerated false and an empty xslFileName.
        /// </summary>
        public FarmAcreageWithOwnershipReportXML()
        {
            xslFileName = "";
            ReportName = "FarmAcreageOwnerReport";
            xslIsGenerated = false;
            xslFileResources.Add("FarmAcreageWithOwnershipReport/FarmAcreageWithOwnershipReport.xsl");
        }

        /// <summary>
        /// Passes its own concrete type to the inherited SerializeObject, so the header, footer and
        /// farm list declared here are the members it works from.
        /// </summary>
        public override string toXML()
        {
            System.Type type = typeof(FarmAcreageWithOwnershipReportXML);
            return SerializeObject(type);
        }
    }

    /// <summary>
    /// When held in a list, each field is written as a Field element; all its values are
    /// preformatted strings.
    /// </summary>
    [XmlType("Field")]
    public class FarmAcreageWithOwnershipReportField
    {
        public string FieldName { get; set; } = "";
        public string AcresNominal { get; set; } = "";
        public string AcresGPS { get; set; } = "";
        /// <summary>
        /// The loader leaves this empty when the field shares its farm's unit, so a unit shows only
        /// where it differs.
        /// </summary>
        public string FieldAcresUnit { get; set; } = "";
    }


    public class FarmAcreageWithOwnershipReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
       
	}

    public class FarmAcreageWithOwnershipReportHeader
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string ConsultantLogo { get; set; } = "";
        /// <summary>
        /// Default title; the loader replaces it with the hectares wording when the first selected
        /// farm is in hectares.
        /// </summary>
        public string FarmAcreageReportTitle { get; set; } = "Farm Acreage Report";
    }


    /// <summary>
    /// class to load the FarmAcreageWithOwnershipReport report
    /// </summary>
    /// tag::FarmAcreageReportWithOwnershipLoader[]
    [CropRecordsPCL.SRDISingleton]
    public class FarmAcreageWithOwnershipReportLoader
    {
        /// <summary>
        /// Injected through the constructor: the repository supplies each farm's fields and the
        /// helper supplies a placeholder logo.
        /// </summary>
        private ITempDirectoryPaths _tempDirectoryPaths;
        private IFarmRepository _farmRepository;
        private ReportsHelper _reportsHelper;
        public FarmAcreageWithOwnershipReportLoader(
            ITempDirectoryPaths tempDirectoryPaths,
            IFarmRepository farmRepository,
            ReportsHelper reportsHelper)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
            _farmRepository = farmRepository;
            _reportsHelper = reportsHelper;
        }

        /// <param name="farmSelections">list of IFarm objects</param>
        public FarmAcreageWithOwnershipReportXML LoadReport(List<IFarm> farmSelections, IClientDeviceUser ClientDeviceUser)
        {
            // The temp directory paths are handed to the report before TempDirectoryPath is read
            // below for the logo copy and the placeholder.
            var value = new FarmAcreageWithOwnershipReportXML();
            value.TempDirectoryPaths = _tempDirectoryPaths;
            IContact iConsultant = ClientDeviceUser.IContact();
            IFileReference iFileReference = iConsultant.ILogoFileReference();
            // A stored logo is copied into the report's temporary directory, and that copy's path
            // is kept.
            if (iFileReference != null && iFileReference.ExistsInDatabase == true)
                value.ReportHeader.ConsultantLogo = iFileReference.CopyToTemporaryFile(value.TempDirectoryPath);
            // Covers both cases, no stored logo and a copy that left no file, by falling back to a
            // placeholder JPG in the same directory.
            if (System.IO.File.Exists(value.ReportHeader.ConsultantLogo) == false)
                value.ReportHeader.ConsultantLogo =  _reportsHelper.GetPlaceholderJPG(new FilePathApp(value.TempDirectoryPath));
            // Normalises separators to forward slashes, e.g. C:\Temp\logo.jpg becomes
            // C:/Temp/logo.jpg.
            value.ReportHeader.ConsultantLogo = value.ReportHeader.ConsultantLogo.Replace(@"\", "/");

            // Long date in the current culture, taken at load time.
            value.ReportFooter.DatePrinted = System.DateTime.Now.ToLongDateString();
            value.ReportFooter.ConsultantInfoLine1 = iConsultant.FullName;
            value.ReportFooter.ConsultantInfoLine2 = "cell:" + iConsultant.Cellular;

     
            // A null selection yields a report with header and footer only and no farms.
            if (farmSelections != null)
            {
                //Determine if this ha report
                if (farmSelections.Count > 0)
                {
                    // Only the first farm decides the title, so a selection that mixes units still
                    // gets a single title.
                    IFarm ff = farmSelections[0];
                    if (ff.AcresUnit == "hectares")
                        value.ReportHeader.FarmAcreageReportTitle = "Farm Hectares Report";
                }

                foreach (IFarm f in farmSelections)
                {
                    FarmAcreageWithOwnershipReportFarm farmAcreageReportFarm = new FarmAcreageWithOwnershipReportFarm();
                    farmAcreageReportFarm.FarmName = f.FarmName;
                    // Only the exact lower-case string hectares is capitalised; any other unit
                    // string is shown as stored.
                    farmAcreageReportFarm.FarmAcresUnit = f.AcresUnit == "hectares" ? "Hectares" : f.AcresUnit; 
                    FarmAcresTotal farmAcresTotal = new FarmAcresTotal();
                    // A farm with no fields still gets an entry, with both totals at 0.
                    List<IField> fields = _farmRepository.Fields(f);
                    foreach (IField f2 in fields)
                    {
                        FarmAcreageWithOwnershipReportField farmAcreageReportField = new FarmAcreageWithOwnershipReportField();
                        // At most two decimals with trailing zeros dropped: 12.345 shows as 12.35
                        // and 40.0 as 40. Nominal acres on the next line use default formatting
                        // instead.
                        farmAcreageReportField.AcresGPS = f2.AcresGPS.ToString("0.##");
                        farmAcreageReportField.AcresNominal = f2.AcresNominal.ToString();
                        farmAcreageReportField.FieldName = f2.FieldName;
                        // Compares the raw unit strings. A field in another unit keeps its own
                        // unit label, and its GPS and nominal acres are converted into the farm's
                        // unit before they are added to the totals.
                        if (f.AcresUnit != f2.AcresUnit)
                        {
                            farmAcreageReportField.FieldAcresUnit = f2.AcresUnit;
                            farmAcresTotal.AcresGPS += AcresConverter.ConvertUnits(f2.AcresGPS, f2.AcresUnit, f.AcresUnit);
                            farmAcresTotal.AcresNominal += AcresConverter.ConvertUnits(System.Convert.ToDouble(f2.AcresNominal), f2.AcresUnit, f.AcresUnit);
                        }
                        else
                        {
                            // Same unit as the farm, so the acres are added unconverted.
                            farmAcresTotal.AcresGPS += f2.AcresGPS;
                            farmAcresTotal.AcresNominal += f2.AcresNominal;
                        }

                        // Counted for every field, whether or not its unit was converted.
                        farmAcresTotal.FieldCount++;
                        farmAcreageReportFarm.Fields.Add(farmAcreageReportField);
                    }

                    // Totals use the same 0.## format, e.g. fields of 10.5 and 20.25 print a total
                    // of 30.75.
                    farmAcreageReportFarm.FarmTotalAcresGPS = farmAcresTotal.AcresGPS.ToString("0.##");
                    farmAcreageReportFarm.FarmTotalAcresNominal = farmAcresTotal.AcresNominal.ToString("0.##");
                    value.Farms.Add(farmAcreageReportFarm);
                }
            }

            return value;
        }
     
    }
    // end::FarmAcreageReportWithOwnershipLoader[]
}
