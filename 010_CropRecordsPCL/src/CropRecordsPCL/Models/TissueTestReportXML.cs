/*
 * Builds the data for a tissue test report and turns it into XML for an XSL stylesheet.
 * TissueTestReportXMLLoader.LoadReport reads the farm, the contact from the client device user,
 * and the fields on an ITissueTestReport. It fills a TissueTestReportXML with a header, a footer
 * and one TissueTestReportField per field. For each field it calls AddTissueTestsForField, which
 * adds one TissueTestReportFieldArea per tissue test. The loader keeps only its injected services,
 * so every call starts from a new report object, and the caller serializes the result with toXML.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using RenraTec.Reports;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// One tissue test sample of a field, flattened to strings: lab and sample identifiers, then
    /// for each nutrient a measured value, an interpretation, and low and high bounds. XmlType
    /// names this type FieldArea in the XML. Every property defaults to an empty string, so
    /// XmlSerializer still writes the element when nothing was assigned, because it skips null
    /// strings.
    /// </summary>
    [XmlType("FieldArea")]
    public class TissueTestReportFieldArea
    {
        public string AreaName { get; set; } = "";
        public string LabNumber { get; set; } = "";
        public string GrowthStage { get; set; } = "";
        public string SampleID { get; set; } = "";
        public string Crop { get; set; } = "";
        /// <summary>
        /// Values are copied unchanged from the tissue test, so their format is whatever the source
        /// holds; the _Percent and _ppm suffixes are the only unit marking.
        /// </summary>
        public string Ca_Percent { get; set; } = "";
        public string Cl_Percent { get; set; } = "";
        public string K_Percent { get; set; } = "";
        public string Mg_Percent { get; set; } = "";
        public string N_Percent { get; set; } = "";
        public string Na_Percent { get; set; } = "";
        public string P_Percent { get; set; } = "";
        public string S_Percent { get; set; } = "";
        public string B_ppm { get; set; } = "";
        public string Cu_ppm { get; set; } = "";
        public string Fe_ppm { get; set; } = "";
        public string Mn_ppm { get; set; } = "";
        public string Zn_ppm { get; set; } = "";
        public string Al_ppm { get; set; } = "";
        public string Mo_ppm { get; set; } = "";
        public string N1_ppm { get; set; } = "";
        public string NO3N_ppm { get; set; } = "";
        /// <summary>
        /// Interp values come straight from the matching ITissueTest property; nothing here derives
        /// them from the measured value and its range.
        /// </summary>
        public string Ca_Interp { get; set; } = "";
        public string Cl_Interp { get; set; } = "";
        public string K_Interp { get; set; } = "";
        public string Mg_Interp { get; set; } = "";
        public string N_Interp { get; set; } = "";
        public string Na_Interp { get; set; } = "";
        public string P_Interp { get; set; } = "";
        public string S_Interp { get; set; } = "";
        public string B_Interp { get; set; } = "";
        public string Cu_Interp { get; set; } = "";
        public string Fe_Interp { get; set; } = "";
        public string Mn_Interp { get; set; } = "";
        public string Zn_Interp { get; set; } = "";
        public string Al_Interp { get; set; } = "";
        public string Mo_Interp { get; set; } = "";
        public string N1_Interp { get; set; } = "";
        public string NO3N_Interp { get; set; } = "";
        /// <summary>
        /// Low and High form a pair per nutrient, for example K_Percent_Low with K_Percent_High,
        /// and are carried as text with no check that low is below high.
        /// </summary>
        public string Ca_Percent_Low { get; set; } = "";
        public string Cl_Percent_Low { get; set; } = "";
        public string K_Percent_Low { get; set; } = "";
        public string Mg_Percent_Low { get; set; } = "";
        public string N_Percent_Low { get; set; } = "";
        public string Na_Percent_Low { get; set; } = "";
        public string P_Percent_Low { get; set; } = "";
        public string S_Percent_Low { get; set; } = "";
        public string B_ppm_Low { get; set; } = "";
        public string Cu_ppm_Low { get; set; } = "";
        public string Fe_ppm_Low { get; set; } = "";
        public string Mn_ppm_Low { get; set; } = "";
        public string Zn_ppm_Low { get; set; } = "";
        public string Al_ppm_Low { get; set; } = "";
        public string Mo_ppm_Low { get; set; } = "";
        public string N1_ppm_Low { get; set; } = "";
        public string NO3N_ppm_Low { get; set; } = "";
        public string Ca_Percent_High { get; set; } = "";
        public string Cl_Percent_High { get; set; } = "";
        public string K_Percent_High { get; set; } = "";
        public string Mg_Percent_High { get; set; } = "";
        public string N_Percent_High { get; set; } = "";
        public string Na_Percent_High { get; set; } = "";
        public string P_Percent_High { get; set; } = "";
        public string S_Percent_High { get; set; } = "";
        public string B_ppm_High { get; set; } = "";
        public string Cu_ppm_High { get; set; } = "";
        public string Fe_ppm_High { get; set; } = "";
        public string Mn_ppm_High { get; set; } = "";
        public string Zn_ppm_High { get; set; } = "";
        public string Al_ppm_High { get; set; } = "";
        public string Mo_ppm_High { get; set; } = "";
        public string N1_ppm_High { get; set; } = "";
        public string NO3N_ppm_High { get; set; } = "";
    }
    //-----------------------------------------------------------------------
    public class TissueTestReportFooter
    {
        public string ReportDate { get; set; } = "";
        /// <summary>
        /// LoadReport fills both consultant lines with the same name and cell text it puts in the
        /// header.
        /// </summary>
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }
    //------------------------------------------------------------------------
    public class TissueTestReportHeader
    {
        /// <summary>
        /// Holds a file path, not image data: LoadReport sets it to a copied logo or a placeholder
        /// image in the report's temp directory, written with forward slashes.
        /// </summary>
        public string ConsultantLogo { get; set; } = "";
        public string FarmName { get; set; } = "";
        public string Date { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }

    //-------------------------------------------------------------------------
    [XmlType("Report")]
    public class TissueTestReportXML : GenericReport
    {
        /// <summary>
        /// Header, footer and field list start non-null, so LoadReport can fill their members in
        /// place without creating them.
        /// </summary>
        public TissueTestReportHeader ReportHeader { get; set; } = new TissueTestReportHeader();
        public TissueTestReportFooter ReportFooter { get; set; } = new TissueTestReportFooter();
        /// <summary>
        /// One entry per field on the report, in the order the tissue test report lists them; each
        /// entry carries its own FieldAreas.
        /// </summary>
        public List<TissueTestReportField> Fields { get; set; } = new List<TissueTestReportField>();
        public string ReportComment { get; set; } = "";

        //data sent to report
        public TissueTestReportXML() : base()
        {
            // The stylesheet comes only from the resource listed in xslFileResources; xslFileName
            // stays empty and xslIsGenerated stays false.
            xslFileName = "";
            ReportName = "TissueTestReport";
            xslIsGenerated = false;
            xslFileResources.Add("TissueTestReport/TissueTestReport.xsl");
        }

        public override string toXML()
        {
            // Hands SerializeObject this derived type, so the header, footer, fields and comment
            // declared here are part of the output.
            return SerializeObject(typeof(TissueTestReportXML));
        }
    }
    //------------------------------------------------------------------------
    [SRDISingleton]
    public class TissueTestReportXMLLoader
    {
        /// <summary>
        /// Services given through the constructor; no per-report state is kept, so one instance can
        /// build any number of reports.
        /// </summary>
        ITempDirectoryPaths _tempDirectoryPaths;
        IClientDeviceUser _clientDeviceUser;
        IFieldRepository _fieldRepository;
        ReportsHelper _reportsHelper;

        public TissueTestReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths,
                                           IClientDeviceUser clientDeviceUser,
                                           IFieldRepository fieldRepository,
                                           ReportsHelper reportsHelper)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
            _clientDeviceUser = clientDeviceUser; 
            _fieldRepository = fieldRepository;
            _reportsHelper = reportsHelper;
        }

        //load tissue test report
        public TissueTestReportXML LoadReport(ITissueTestReport tissuetestreport)
        {
            //create report
            TissueTestReportXML report = new TissueTestReportXML();
            // Assigned before the logo steps below, which write the logo copy or the placeholder
            // into report.TempDirectoryPath.
            report.TempDirectoryPaths = _tempDirectoryPaths;
            IFarm farm = tissuetestreport.IFarm;
            // The header date is the local time when the report is built, as a long date string,
            // not the tissue test report's own ReportDate.
            string date = DateTime.Now.ToLongDateString();
            IContact contact = _clientDeviceUser.IContact();

            // Logo resolution: copy the stored logo into the temp directory when the reference
            // exists; if there is none, or the copied path is not found, fall back to a
            // placeholder JPG.
            IFileReference consultanLogofileReference = contact.ILogoFileReference();
            if ((consultanLogofileReference != null) && (consultanLogofileReference.ExistsInDatabase))
            {
                report.ReportHeader.ConsultantLogo = consultanLogofileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            }
            // Also covers the case where no copy was made: ConsultantLogo is then still an empty
            // string, and File.Exists returns false for an empty or null path, so the placeholder
            // is used.
            if(!File.Exists(report.ReportHeader.ConsultantLogo))
            {
                report.ReportHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }
            // Turns a path such as temp\logo.jpg into temp/logo.jpg, so the path written to the
            // XML has forward slashes only.
            report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace("\\", "/");
			
            report.ReportHeader.FarmName = farm.FarmName;
            report.ReportHeader.Date = date;
            report.ReportHeader.ConsultantInfoLine1 = contact.FullName;
            // The prefix cell: is joined with no space, so a Cellular of 123 gives cell:123, and
            // an empty Cellular leaves just cell:.
            report.ReportHeader.ConsultantInfoLine2 = "cell:" + contact.Cellular;

            report.ReportFooter.ConsultantInfoLine1 = contact.FullName;
            report.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;

            //get list of fields on report
            List<IField> tissueTestReportFields = tissuetestreport.IFieldsOnReport();
            // Fields are taken in the order IFieldsOnReport returns them; an empty list gives a
            // report with only a header and a footer.
            foreach(IField field in tissueTestReportFields)
            {
                //create Tissue Test field
                TissueTestReportField ttrf = new TissueTestReportField()
                {
                    FieldName = field.FieldName,
                    Crop = _fieldRepository.CropDescriptionForYear(field, tissuetestreport.ReportDate.Year)
                };

                //get tissue tests for this field and date - update FieldAreas
                List<ITissueTest> tissueTests = tissuetestreport.IGetTissueTestsOnReportForField(field);
                // The field's Crop comes from the repository for the calendar year of ReportDate,
                // while each area's Crop comes from its own tissue test, so the two can differ.
                // The date passed here is first converted to the farm's local time.
                AddTissueTestsForField(ttrf, tissueTests, IFarm_Manager.ToFarmLocalTime(tissuetestreport.ReportDate, farm));
                //add field to field list

                report.Fields.Add(ttrf);
            }
            return report;
        }

        /// <summary>
        /// Appends one FieldArea to ttrf.FieldAreas for every tissue test, in list order, copying
        /// each value unchanged; an empty list leaves the field with no areas. AreaName is read
        /// through tt.ITissueTestFieldArea, so each test needs that link set, or the read throws.
        /// </summary>
        void AddTissueTestsForField(TissueTestReportField ttrf, List<ITissueTest> tissueTests, DateTime reportDate)
        {
            foreach(ITissueTest tt in tissueTests)
            {
                //add each area to the report
                TissueTestReportFieldArea ttrfa = new TissueTestReportFieldArea()
                {  
                    SampleID = tt.SampleID,
                    AreaName = tt.ITissueTestFieldArea.FieldArea,
                    LabNumber = tt.LabNumber,
                    GrowthStage = tt.GrowthStage,
                    Crop = tt.Crop,
                    Ca_Percent = tt.Ca_Percent,
                    Cl_Percent = tt.Cl_Percent,
                    K_Percent = tt.K_Percent,
                    Mg_Percent = tt.Mg_Percent,
                    N_Percent = tt.N_Percent,
                    Na_Percent = tt.Na_Percent,
                    P_Percent = tt.P_Percent,
                    S_Percent = tt.S_Percent,
                    B_ppm = tt.B_ppm,
                    Cu_ppm = tt.Cu_ppm,
                    Fe_ppm = tt.Fe_ppm,
                    Mn_ppm = tt.Mn_ppm,
                    Zn_ppm = tt.Zn_ppm,
                    Al_ppm = tt.Al_ppm,
                    Mo_ppm = tt.Mo_ppm,
                    N1_ppm = tt.N1_ppm,
                    NO3N_ppm = tt.NO3N_ppm,
                    Ca_Interp = tt.Ca_Interp,
                    Cl_Interp = tt.Cl_Interp,
                    K_Interp = tt.K_Interp,
                    Mg_Interp = tt.Mg_Interp,
                    N_Interp = tt.N_Interp,
                    Na_Interp = tt.Na_Interp,
                    P_Interp = tt.P_Interp,
                    S_Interp = tt.S_Interp,
                    B_Interp = tt.B_Interp,
                    Cu_Interp = tt.Cu_Interp,
                    Fe_Interp = tt.Fe_Interp,
                    Mn_Interp = tt.Mn_Interp,
                    Zn_Interp = tt.Zn_Interp,
                    Al_Interp = tt.Al_Interp,
                    Mo_Interp = tt.Mo_Interp,
                    N1_Interp = tt.N1_Interp,
                    NO3N_Interp = tt.NO3N_Interp,
                    Ca_Percent_Low = tt.Ca_Percent_Low,
                    Cl_Percent_Low = tt.Cl_Percent_Low,
                    K_Percent_Low = tt.K_Percent_Low,
                    Mg_Percent_Low = tt.Mg_Percent_Low,
                    N_Percent_Low = tt.N_Percent_Low,
                    Na_Percent_Low = tt.Na_Percent_Low,
                    P_Percent_Low = tt.P_Percent_Low,
                    S_Percent_Low = tt.S_Percent_Low,
                    B_ppm_Low = tt.B_ppm_Low,
                    Cu_ppm_Low = tt.Cu_ppm_Low,
                    Fe_ppm_Low = tt.Fe_ppm_Low,
                    Mn_ppm_Low = tt.Mn_ppm_Low,
                    Zn_ppm_Low = tt.Zn_ppm_Low,
                    Al_ppm_Low = tt.Al_ppm_Low,
                    Mo_ppm_Low = tt.Mo_ppm_Low,
                    N1_ppm_Low = tt.N1_ppm_Low,
                    NO3N_ppm_Low = tt.NO3N_ppm_Low,
                    Ca_Percent_High = tt.Ca_Percent_High,
                    Cl_Percent_High = tt.Cl_Percent_High,
                    K_Percent_High = tt.K_Percent_High,
                    Mg_Percent_High = tt.Mg_Percent_High,
                    N_Percent_High = tt.N_Percent_High,
                    Na_Percent_High = tt.Na_Percent_High,
                    P_Percent_High = tt.P_Percent_High,
                    S_Percent_High = tt.S_Percent_High,
                    B_ppm_High = tt.B_ppm_High,
                    Cu_ppm_High = tt.Cu_ppm_High,
                    Fe_ppm_High = tt.Fe_ppm_High,
                    Mn_ppm_High = tt.Mn_ppm_High,
                    Zn_ppm_High = tt.Zn_ppm_High,
                    Al_ppm_High = tt.Al_ppm_High,
                    Mo_ppm_High = tt.Mo_ppm_High,
                    N1_ppm_High = tt.N1_ppm_High,
                    NO3N_ppm_High = tt.NO3N_ppm_High
                };
                // Areas are appended, not replaced, so calling this twice for the same field lists
                // each test twice.
                ttrf.FieldAreas.Add(ttrfa);
            }
            
        }
    }
}
