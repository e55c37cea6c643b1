/*
 * Builds the data for an adjacent crops report: for one crop year, the fields of the chosen farms
 * with their planted crop and the crops to the north, south, east and west.
 * AdjacentCropReportXMLLoader.LoadReport collects all crop plantings of each farm for that year.
 * It keeps the plantings whose planted-crop text contains the filter and groups them into Farm
 * blocks. The XmlIgnore members carry the year, date and filter into the loader's logic without
 * appearing in the XML.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using CropRecordsPCL.Models;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]
    public class AdjacentCropReportXML : GenericReport
    {
        [XmlIgnore] public int CropYear;
        [XmlIgnore] public DateTime ReportDate;

        [XmlIgnore] public string CropFilter = "";
        public AdjacentCropsReportHeader ReportHeader { get; set; } = new AdjacentCropsReportHeader();
        public AdjacentCropsReportFooter ReportFooter { get; set; } = new AdjacentCropsReportFooter();
        public List<AdjacentCropsReportFarm> Farms { get; set; } = new List<AdjacentCropsReportFarm>();

        //data sent to report
        public AdjacentCropReportXML() : base()
		{
			xslFileName = "";
            ReportName = "AdjacentCropsReport";
			xslIsGenerated = false;			
			xslFileResources.Add("AdjacentCropReport/AdjacentCropsReport.xsl");
        }

		/// <summary>
		/// Serializes as this derived type, so the header, footer and Farms are written.
		/// </summary>
		public override string toXML()
		{
			return SerializeObject(typeof(AdjacentCropReportXML));
		}
    }
    //-----------------------------------------------------------------------
    [SRDISingleton]
    public class AdjacentCropReportXMLLoader
    {
        ITempDirectoryPaths _tempDirectoryPaths;
        IFarmRepository _farmRepository;
        ReportsHelper _reportsHelper;

        public AdjacentCropReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths,IFarmRepository farmRepository, ReportsHelper reportsHelper)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
            _farmRepository = farmRepository;
            _reportsHelper = reportsHelper;
        }

        /// <summary>
        /// The contact is passed in by the caller and supplies the logo, name and cell lines.
        /// FarmIDs are processed in the order given.
        /// </summary>
        public AdjacentCropReportXML LoadReport(List<Guid> FarmIDs, int CropYear, string CropFilter, IContact contact)
        {
            AdjacentCropReportXML report = new AdjacentCropReportXML();
            report.TempDirectoryPaths = _tempDirectoryPaths;
            report.CropYear = CropYear;
            report.CropFilter = CropFilter;
            // Read once, so the header and footer show the same date string.
            report.ReportDate = DateTime.Now;

            IFileReference consultanLogofileReference = contact.ILogoFileReference();
            if((consultanLogofileReference != null) &&(consultanLogofileReference.ExistsInDatabase))
            {
                report.ReportHeader.ConsultantLogo = consultanLogofileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            }

            // The placeholder is used when no copy was made, because File.Exists is false for the
            // empty default, or when the copied path is not found.
            if(!File.Exists(report.ReportHeader.ConsultantLogo))
            {
                report.ReportHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }
            
            report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace("\\", "/");

            report.ReportHeader.Date = report.ReportDate.ToLongDateString();
            report.ReportHeader.ConsultantInfoLine1 = contact.FullName;
            report.ReportHeader.ConsultantInfoLine2 = "cell:" + contact.Cellular;
            report.ReportFooter.ReportDate = report.ReportDate.ToLongDateString();
            report.ReportFooter.ConsultantInfoLine1 = contact.FullName;
            report.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;

            List<ICropPlanting> cropPlantings = new List<ICropPlanting>();
            // Plantings of all farms go into one list, farm after farm, and the grouping loop
            // below relies on that order.
            foreach (Guid FarmID in FarmIDs)
            {
                IFarm farm = _farmRepository.GetByID(FarmID);
                cropPlantings.AddRange(_farmRepository.CropPlantingsForCropYear(farm, report.CropYear));
            }

            // Grouping state: a new Farm block starts whenever a matching planting's FarmID
            // differs from that of the previous matching planting. Example: plantings from farms
            // A, A, B give two blocks, while A, B, A would give three.
            Guid currentFarmID = Guid.Empty;
            AdjacentCropsReportFarm reportFarm = null;

            foreach (ICropPlanting cropPlanting in cropPlantings)
            {
                IFarm f = cropPlanting.IFarm;
                IField field = cropPlanting.IField;
                // A case-sensitive substring match on the planted crops text. An empty CropFilter
                // matches every planting, because Contains with an empty string returns true.
                if (cropPlanting.CropsAndVarietiesPlantedString().Contains(report.CropFilter))
                {
                    if (cropPlanting.FarmID != currentFarmID)
                    {
                        reportFarm = new AdjacentCropsReportFarm();
                        reportFarm.FarmName = f.FarmName;
                        currentFarmID = cropPlanting.FarmID;
                        report.Farms.Add(reportFarm);
                    }

                    AdjacentCropsReportField adjacentCropsReportField = new AdjacentCropsReportField();
                    adjacentCropsReportField.FieldName = field.FieldName;
                    // Appends the planting description after a dash when there is one, so crops
                    // text Corn with description early gives Corn - early; otherwise the crops
                    // text is used alone.
                    adjacentCropsReportField.CropName = (!String.IsNullOrEmpty(cropPlanting.PlantingDescription) &&
                                                             (cropPlanting.PlantingDescription != ""))
                                                            ? cropPlanting.CropsAndVarietiesPlantedString() + " - " +
                                                              cropPlanting.PlantingDescription
                                                            : cropPlanting.CropsAndVarietiesPlantedString();
                    // The year is stored as text, since every value in the field row is a string.
                    adjacentCropsReportField.CropYear = cropPlanting.CropYear.ToString();
                    adjacentCropsReportField.CropToNorth = cropPlanting.CropToNorth;
                    adjacentCropsReportField.CropToSouth = cropPlanting.CropToSouth;
                    adjacentCropsReportField.CropToEast = cropPlanting.CropToEast;
                    adjacentCropsReportField.CropToWest = cropPlanting.CropToWest;
                    reportFarm.Fields.Add(adjacentCropsReportField);
                }
            }
            return report;
        }
    }

    //-----------------------------------------------------------------------
    [XmlType("Farm")]
    public class AdjacentCropsReportFarm
    {
        /// <summary>
        /// One farm block; its Fields keep the order in which the plantings were returned.
        /// </summary>
        public string FarmName { get; set; } = "";
        public List<AdjacentCropsReportField> Fields { get; set; } = new List<AdjacentCropsReportField>();

    }
    //-----------------------------------------------------------------------
    [XmlType("Field")]
    public class AdjacentCropsReportField
    {
        public string FieldName { get; set; } = "";
        public string CropName { get; set; } = "";
        public string CropYear { get; set; } = "";
        public string CropToNorth { get; set; } = "";
        public string CropToSouth { get; set; } = "";
        public string CropToEast { get; set; } = "";
        public string CropToWest { get; set; } = "";
    }
    //-----------------------------------------------------------------------
    public class AdjacentCropsReportFooter
    {
        /// <summary>
        /// The loader fills this with the same long date string as the header Date.
        /// </summary>
        public string ReportDate { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }
}
