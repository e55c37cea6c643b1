/*
 * Builds the data for a sample name report that lists, per farm and field, the tissue test sample
 * names for up to five chosen field areas. LoadTissueTestSampleNameReport takes a list of farm
 * selections. For each selection with a farm ID, it resolves the chosen area names to IDs, writes
 * the names as the farm's five area headings, picks the field IDs, and asks GetField for each
 * field's sample names. The headings and the IDs come from the same list in the same order, so
 * heading N lines up with SampleName N. The header and footer carry the consultant logo, name,
 * cell number and print date.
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
    /// One farm block of the report: FarmName, five area headings and one row per field.
    /// SetFarmFieldAreas resets the headings for each farm, so unused headings are empty strings.
    /// </summary>
    [XmlType("Farm")]
    public class TissueTestIDReportFarm
    {
        public string FarmName { get; set; }= "";
        public string FieldArea1 { get; set; }= "";
        public string FieldArea2 { get; set; }= "";
        public string FieldArea3 { get; set; }= "";
        public string FieldArea4 { get; set; }= "";
        public string FieldArea5 { get; set; }= "";
        public List<TissueTestIDReportField> Fields { get; set; } = new List<TissueTestIDReportField>();
    }
    //-----------------------------------------------------------------------
    [XmlType("Field")]
    public class TissueTestIDReportField
    {
        /// <summary>
        /// One row: the field name and the sample names under headings one to five. A slot stays
        /// empty when its position has no area ID.
        /// </summary>
        public string FieldName { get; set; }= "";
        public string SampleName1 { get; set; }= "";
        public string SampleName2 { get; set; }= "";
        public string SampleName3 { get; set; }= "";
        public string SampleName4 { get; set; }= "";
        public string SampleName5 { get; set; }= "";
    }
    //-----------------------------------------------------------------------
    public class TissueTestIDReportFooter
    {
        public string ConsultantInfoLine1 { get; set; }= "";
        public string ConsultantInfoLine2 { get; set; }= "";
        public string DatePrinted { get; set; }= "";
    }
    //-----------------------------------------------------------------------
    public class TissueTestSampleNameReportFarmSelection
    {
        /// <summary>
        /// Input to the loader, not serialized output, so it uses public fields rather than
        /// properties. A FarmID of Guid.Empty makes the loader skip the whole selection.
        /// </summary>
        public Guid FarmID   = Guid.Empty;
        /// <summary>
        /// AllFields decides whether FieldIDs is used at all; AllFieldsThisYearOnly matters only
        /// when AllFields is true.
        /// </summary>
        public bool AllFields = false;
        public bool AllFieldsThisYearOnly = false;
        /// <summary>
        /// Used exactly as given when AllFields is false, including its order and any repeated IDs.
        /// </summary>
        public List<Guid> FieldIDs = new List<Guid>();
        /// <summary>
        /// Area names in heading order. Only the first five are used, and each one drives both a
        /// heading and a sample name column.
        /// </summary>
        public List<string> TissueTestFieldAreas = new List<string>();
    }
    //-----------------------------------------------------------------------
    public class TissueTestSampleNameReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }
    //-----------------------------------------------------------------------
    public class TissueTestSampleNameReportHeader
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        /// <summary>
        /// Filled with a file path by the loader: the copied logo or the placeholder, with forward
        /// slashes.
        /// </summary>
        public string ConsultantLogo { get; set; } = "";
    }
    //-----------------------------------------------------------------------
    [XmlType("Report")]
    public class TissueTestSampleNameReportXML : GenericReport
    {
        /// <summary>
        /// All three start non-null, so the loader fills them in place.
        /// </summary>
        public TissueTestSampleNameReportHeader ReportHeader { get; set; } = new TissueTestSampleNameReportHeader();
        public TissueTestSampleNameReportFooter ReportFooter { get; set; } = new TissueTestSampleNameReportFooter();
        public List<TissueTestIDReportFarm> Farms { get; set; } = new List<TissueTestIDReportFarm>();
        
        //data sent to report
        public TissueTestSampleNameReportXML() : base()
        {
            // The stylesheet comes only from the listed XSL resource; no file name is set, and it
            // is not marked as generated.
            xslFileName = "";
            ReportName = "TissueTestSampleNameReport";
            xslIsGenerated = false;
            xslFileResources.Add("TissueTestSampleNameReport/TissueTestSampleNameReport.xsl");
        }

        public override string toXML()
        {
            // Serializes as this derived type, so Farms, the header and the footer are written.
            return SerializeObject(typeof(TissueTestSampleNameReportXML));
        }
    }
    //------------------------------------------------------------------------
    [SRDISingleton]
    public class TissueTestSampleNameReportXMLLoader
    {
        /// <summary>
        /// Injected services only; nothing carries over between reports.
        /// </summary>
        ITempDirectoryPaths _tempDirectoryPaths;
        IClientDeviceUser _clientDeviceUser;
        IFarmRepository _farmRepository;
        IFieldRepository _fieldRepository;
        /// <summary>
        /// Looks up field area IDs by name for GetTissueTestFieldAreaIDs.
        /// </summary>
        ITissueTestFieldAreaRepository _tissueTestFieldAreaService;
        ReportsHelper _reportsHelper;

        public TissueTestSampleNameReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths,
                                                                         IClientDeviceUser ClientDeviceUser,
                                                                         IFarmRepository farmRepository, 
                                                                         IFieldRepository fieldRepository, 
                                                                         ITissueTestFieldAreaRepository tissueTestFieldAreaRepository,
                                                                         ReportsHelper reportsHelper)
        {
             _tempDirectoryPaths = tempDirectoryPaths;
            _clientDeviceUser = ClientDeviceUser;
            _farmRepository = farmRepository;
            _fieldRepository = fieldRepository;
            _tissueTestFieldAreaService = tissueTestFieldAreaRepository;
            _reportsHelper = reportsHelper;
        }

        //load the report
        public TissueTestSampleNameReportXML LoadTissueTestSampleNameReport(List<TissueTestSampleNameReportFarmSelection> FarmSelections)
        {
            TissueTestSampleNameReportXML report = new TissueTestSampleNameReportXML();
            report.TempDirectoryPaths = _tempDirectoryPaths;
            // The contact supplies the logo, and the name and cell lines of the footer; this
            // report's header has no consultant lines.
            IContact contact = _clientDeviceUser.IContact();

            IFileReference consultanLogofileReference = contact.ILogoFileReference();
            if ((consultanLogofileReference != null) && (consultanLogofileReference.ExistsInDatabase))
            {
                report.ReportHeader.ConsultantLogo = consultanLogofileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            }
            // Falls back to the placeholder JPG when no logo copy exists. This includes the case
            // where ConsultantLogo is still empty, because File.Exists is false for an empty path.
            if (!File.Exists(report.ReportHeader.ConsultantLogo))
            {
                report.ReportHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }
            // Backslashes become forward slashes, so the path in the XML uses one separator.
            report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace("\\", "/");

            // The print date is the local time of the build, as a long date string.
            report.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
            report.ReportFooter.ConsultantInfoLine1 = contact.FullName;
            report.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;

            // A null selection list yields a report with a header and footer but no farms.
            if(FarmSelections!=null)
            {
                //process each farm
                foreach (TissueTestSampleNameReportFarmSelection tissueTestIDReportFarmSelection in FarmSelections)
                {
                    Guid FarmID = tissueTestIDReportFarmSelection.FarmID;  
                    // A selection with an empty FarmID is skipped and adds no farm block.
                    if( FarmID != Guid.Empty)
                    {
                        //create a report farm
                        IFarm farm = _farmRepository.GetByID(FarmID);
                        TissueTestIDReportFarm report_farm = new TissueTestIDReportFarm();                        
                        // The area IDs and the headings are both built from the same
                        // TissueTestFieldAreas list, so each index refers to the same area in
                        // both.
                        report_farm.FarmName = farm.FarmName;

                        //get the TissueTestFieldAreIDs
                        List<Guid> TissueTestFieldAreaIDs = GetTissueTestFieldAreaIDs(tissueTestIDReportFarmSelection.TissueTestFieldAreas);
                        //override menu item default field areas - set from User picked areas.
                        SetFarmFieldAreas(report_farm, tissueTestIDReportFarmSelection.TissueTestFieldAreas);

                        //get the fields for this farm
                        List<Guid> fieldIDsForFarm;
                        // Field choice: AllFields with AllFieldsThisYearOnly takes fields planted
                        // in the farm's most recent crop year, and AllFields alone takes fields
                        // planted in any year. Otherwise the caller's FieldIDs are used, so
                        // AllFields false with AllFieldsThisYearOnly true still uses FieldIDs.
                        if(tissueTestIDReportFarmSelection.AllFields)
                        {
                            if(tissueTestIDReportFarmSelection.AllFieldsThisYearOnly)
                            {
                                fieldIDsForFarm  = GetFieldsForFarmForThisYear(farm);
                            }
                            else //All Fields All Years
                            {
                                fieldIDsForFarm = GetFieldsForFarmAllYears(farm);
                            }
                            
                        }
                        else
                        {
                            fieldIDsForFarm = tissueTestIDReportFarmSelection.FieldIDs;
                        }
                        
                        // One row per ID, in list order; GetField fetches each field again from
                        // the field repository.
                        foreach (Guid FieldID in fieldIDsForFarm)
                        {
                            TissueTestIDReportField report_field =  GetField( FieldID, TissueTestFieldAreaIDs);
                            report_farm.Fields.Add(report_field);
                        }

                        // The farm block is added even when it has no rows, for example when
                        // FieldIDs is empty.
                        report.Farms.Add(report_farm);  
                    }
                }
            }

            return report;
        }

        /// <summary>
        /// Names that resolve to Guid.Empty are kept as Guid.Empty, so each ID stays at the same
        /// position as its name and its FieldArea heading.
        /// </summary>
        List<Guid> GetTissueTestFieldAreaIDs(List<string> TissueTestFieldAreas)
        {
            // One repository lookup per name, appended in input order, so the result has as many
            // entries as the input; duplicate names give duplicate IDs.
            List<Guid> ids = new List<Guid>();

            foreach(string tissueTestFieldArea in TissueTestFieldAreas)
            {
                Guid id = _tissueTestFieldAreaService.GetTissueTestFieldAreaIDByName(tissueTestFieldArea);
                ids.Add(id);
            }

            return ids;
        }

        //get field with SampleNames added
        TissueTestIDReportField GetField(Guid FieldID, List<Guid> TissueTestFieldAreaIDs)
        {
            // Fills SampleName1 to SampleName5 from the first five IDs by position. A missing
            // index or Guid.Empty leaves that slot empty, and IDs past the fifth are ignored.
            // Example: IDs [a, Empty, c] fill slots 1 and 3, and slots 2, 4 and 5 stay empty.
            TissueTestIDReportField report_field = new TissueTestIDReportField();
            IField field = _fieldRepository.GetByID(FieldID);
            report_field.FieldName = field.FieldName;
            // A null ID list gives a row with just the field name.
            if(TissueTestFieldAreaIDs != null)
            { 
                if (TissueTestFieldAreaIDs.Count > 0 && TissueTestFieldAreaIDs[0] != Guid.Empty)
                {
                    // TissueTestSampleName is read directly from the result, so the repository
                    // must return an object for every non-empty ID.
                    var name1 = _fieldRepository.TissueTestSampleName(field, TissueTestFieldAreaIDs[0]);
                    report_field.SampleName1 = name1.TissueTestSampleName;
                }

                if (TissueTestFieldAreaIDs.Count > 1 && TissueTestFieldAreaIDs[1] != Guid.Empty)
                {
                    var name2 = _fieldRepository.TissueTestSampleName(field, TissueTestFieldAreaIDs[1]);
                    report_field.SampleName2 = name2.TissueTestSampleName;
                }

                if (TissueTestFieldAreaIDs.Count > 2 && TissueTestFieldAreaIDs[2] != Guid.Empty)
                {
                    var name3 = _fieldRepository.TissueTestSampleName(field, TissueTestFieldAreaIDs[2]);
                    report_field.SampleName3 = name3.TissueTestSampleName;
                }

                if (TissueTestFieldAreaIDs.Count > 3 && TissueTestFieldAreaIDs[3] != Guid.Empty)
                {
                    var name4 = _fieldRepository.TissueTestSampleName(field, TissueTestFieldAreaIDs[3]);
                    report_field.SampleName4 = name4.TissueTestSampleName;
                }

                if (TissueTestFieldAreaIDs.Count > 4 && TissueTestFieldAreaIDs[4] != Guid.Empty)
                {
                    var name5 = _fieldRepository.TissueTestSampleName(field, TissueTestFieldAreaIDs[4]);
                    report_field.SampleName5 = name5.TissueTestSampleName;
                }
            }

            return report_field;
        }

        /// <summary>
        /// Resets all five headings, then copies up to the first five names by position. Each
        /// position rewrites one exact name to its number: zone 1,2 at position one becomes 1, zone
        /// 3,4 at position two becomes 2, and so on up to zone 9,10 at position five, which becomes
        /// 5. string.Compare here is case-sensitive and each match is tied to its position, so Zone
        /// 1,2 anywhere, or zone 1,2 at position two, is kept as written.
        /// </summary>
        void SetFarmFieldAreas(TissueTestIDReportFarm Farm, List<string> TissueTestFieldAreas)
        {
            //set any fields left empty by the user to empty string in the report
            Farm.FieldArea1 = "";
            Farm.FieldArea2 = "";
            Farm.FieldArea3 = "";
            Farm.FieldArea4 = "";
            Farm.FieldArea5 = "";

            // A null list leaves all five headings empty.
            if (TissueTestFieldAreas != null)
            {
                if (TissueTestFieldAreas.Count > 0)
                {
                    Farm.FieldArea1 = TissueTestFieldAreas[0];
                    if( string.Compare(Farm.FieldArea1,"zone 1,2")==0)
                    {
                        Farm.FieldArea1 = "1";
                    }
                }
                
                if (TissueTestFieldAreas.Count > 1)
                {
                    Farm.FieldArea2 = TissueTestFieldAreas[1];
                    if (string.Compare(Farm.FieldArea2, "zone 3,4") == 0)
                    {
                        Farm.FieldArea2 = "2";
                    }
                }

                if (TissueTestFieldAreas.Count > 2)
                {
                    Farm.FieldArea3 = TissueTestFieldAreas[2];
                    if (string.Compare(Farm.FieldArea3, "zone 5,6") == 0)
                    {
                        Farm.FieldArea3 = "3";
                    }
                }

                if (TissueTestFieldAreas.Count > 3)
                {
                    Farm.FieldArea4 = TissueTestFieldAreas[3];
                    if (string.Compare(Farm.FieldArea4, "zone 7,8") == 0)
                    {
                        Farm.FieldArea4 = "4";
                    }
                }
                if (TissueTestFieldAreas.Count > 4)
                {
                    Farm.FieldArea5 = TissueTestFieldAreas[4];
                    if (string.Compare(Farm.FieldArea5, "zone 9,10") == 0)
                    {
                        Farm.FieldArea5 = "5";
                    }
                }
            }
        }

        /// <summary>
        /// Gets the farm's planted fields from FieldsPlanted with true and keeps each FieldID once,
        /// in first-seen order, even if the returned list repeats a field.
        /// </summary>
        List<Guid> GetFieldsForFarmAllYears(IFarm farm)
        {
            // add all fields planted in any year
            List<Guid> fieldIDsForFarm = new List<Guid>();
            List<IField> fields = _farmRepository.FieldsPlanted(farm, true);
            foreach (IField field in fields)
            {
                if (!fieldIDsForFarm.Contains(field.FieldID))
                {
                    fieldIDsForFarm.Add(field.FieldID);
                }
            }
            return fieldIDsForFarm;
        }

        /// <summary>
        /// Like GetFieldsForFarmAllYears, but limited to the year from IMostRecentCropYear, which
        /// need not be the current calendar year.
        /// </summary>
        List<Guid> GetFieldsForFarmForThisYear(IFarm farm)
        {
            // add all fields planted this year
            List<Guid> fieldIDsForFarm = new List<Guid>();
            List<IField> fields = _farmRepository.FieldsPlanted(farm, farm.IMostRecentCropYear(), true);
            foreach (IField field in fields)
            {
                if (!fieldIDsForFarm.Contains(field.FieldID))
                {
                    fieldIDsForFarm.Add(field.FieldID);
                }
            }
            return fieldIDsForFarm;
        }
    }

      
      
}
