/*
 * Builds a yield report object for the selected farms and crop year, for later rendering from the
 * temp directory. It fills the header logo and footer, then walks each farm's plantings for that
 * year. For each planting it reads its harvesting work orders and field operations to get status,
 * dates, notes and job changes, then adds one yield row per yield record. The class keeps only its
 * injected collaborators, so each LoadReport call builds and returns a new report without touching
 * shared per-call state.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using System.IO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
namespace CropRecordsPCL.Reports
{
 [SRDISingleton]
        public class FarmYieldReportXmlLoader                                           
    {
        /// <summary>
        /// Injected dependencies assigned only in the constructor; LoadReport reads them and never
        /// replaces them.
        /// </summary>
        private ITempDirectoryPaths _tempDirectoryPaths;
        private IFarmRepository _farmRepository;
        private ReportsHelper _reportsHelper;
        
        public FarmYieldReportXmlLoader(ITempDirectoryPaths tempDirectoryPaths, IFarmRepository farmRepository, ReportsHelper reportsHelper)

        {
              _tempDirectoryPaths = tempDirectoryPaths;
            _farmRepository = farmRepository;
            _reportsHelper= reportsHelper;
        }
        
        /// <summary>
        /// Returns a report with header and footer filled even when FarmSelections is null or
        /// empty; in that case Farms stays empty.
        /// </summary>
        public FarmYieldReportXML  LoadReport(    List<IFarm> FarmSelections, int CropYear, IClientDeviceUser clientDeviceUser,  bool ShowNotes)    {            
               
FarmYieldReportXML report= new FarmYieldReportXML();
             
             // Set before the logo steps below, which read report.TempDirectoryPath.
             report.TempDirectoryPaths = _tempDirectoryPaths; // pass our injected paths to the report

            var clientContact = clientDeviceUser.IContact();

            var contactLogo = clientContact.ILogoFileReference();
            // The stored logo is copied into the temp directory only when the reference exists in
            // the database; otherwise the header keeps whatever it had.
            if (contactLogo != null && contactLogo.ExistsInDatabase)
            {
                report.ReportHeader.ConsultantLogo = contactLogo.CopyToTemporaryFile(report.TempDirectoryPath);
            }
                       
            // Also covers a failed or skipped copy: a missing path (File.Exists returns false for
            // null) falls back to a placeholder image written under the temp directory.
            if (!File.Exists(report.ReportHeader.ConsultantLogo))
            {
                report.ReportHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }      
                  
            // Whichever path was chosen, every backslash becomes a forward slash, so the header
            // path uses forward slashes throughout.
            report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace(@"\", @"/");

            report.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
            report.ReportFooter.ConsultantInfoLine1 = clientContact.FullName;
            report.ReportFooter.ConsultantInfoLine2 = "cell:" + clientContact.Cellular;

            if (FarmSelections != null)
            {
                // first loop: farms
                foreach (var f in FarmSelections)
                {
                    // Selections with an empty FarmID are skipped entirely and produce no farm
                    // section.
                    if (f.FarmID != Guid.Empty)
                    {
                        // Reloaded before FarmName is read, so the name and plantings come from
                        // the refreshed farm.
                        f.Reload();

                        var farm = new FarmYieldReportFarm();

                        farm.FarmName = f.FarmName;
                        farm.CropYear = CropYear.ToString();

                        var plantings = _farmRepository.CropPlantingsForCropYear(f, CropYear);

                        foreach (var p in plantings)
                        {
                            var jobChanges = new List<string>();

                            var cp = new FarmYieldReportCropPlanting();
                            // Format "0.##" keeps at most two decimals and drops trailing zeros:
                            // 40 gives "40", 12.5 gives "12.5", 3.456 gives "3.46".
                            cp.AcresNominal = p.Acres.ToString("0.##");
                            cp.FieldName = p.IField.FieldName;
                                                        
                            cp.Crop = p.CropsAndVarietiesPlantedString();

                            string harvestingStatus = "";
                            string harvestingDates = "";
                            // Exactly 100 gives "Harvested", any other positive value gives
                            // "Partly Harvested", and zero or below leaves the status empty.
                            if (p.HarvestPercentComplete == 100) harvestingStatus = "Harvested";
                            else if (p.HarvestPercentComplete > 0) harvestingStatus = "Partly Harvested";

                            var dateRanges = new List<DateRange>();
                            // Job changes are gathered from every harvesting work order completed
                            // with changes, but they are only copied into the report further down
                            // when ShowNotes is set.
                            foreach (var fwo in p.IFieldWorkOrdersWithHarvesting())
                            {
                                if(fwo.CompletedWithChanges)
                                {
                                    foreach (var change in fwo.IGetChangesList())
                                    {
                                        jobChanges.Add(change);
                                    }
                                    
                                }

                                foreach (var fo in fwo.IFieldOperations())
                                {                                    
                                    // A date range is recorded for every operation regardless of
                                    // ShowNotes, so harvest dates always appear.
                                    var d = new DateRange();
                                    d.StartDate = fo.StartTimeStamp;
                                    d.EndDate = fo.EndTimeStamp;
                                    dateRanges.Add(d);

                                    if (ShowNotes)
                                    {
                                        if (fo.Notes != "")
                                        {
                                            var n = new FarmYieldReportHarvestingNote();
                                            n.NoteAuthor = fo.IFarmContact.IContact.FullName;
                                            // The note date is the operation start converted with
                                            // the farm, formatted "MMM d", e.g. "Sep 3".
                                            n.NoteDate = fo.StartTimeStamp.ToFarmLocalTime(f).ToString("MMM d");
                                            n.NoteText = fo.Notes;
                                            cp.HarvestingNotes.Add(n);
                                        }
                                    }
                                    
                                }
                            }

                            if (ShowNotes)
                            {
                                foreach (var change in jobChanges)
                                {
                                    var j = new FarmYieldReportJobChange();
                                    j.ChangeString = change;
                                    cp.JobChanges.Add(j);
                                }
                            }

                            // All collected ranges are turned into one date string together with
                            // the farm; with no harvesting operations the list passed is empty.
                            harvestingDates = DateRangeHelper.DateRangesToDateString(dateRanges, f);

                            cp.HarvestedStatus = harvestingStatus;
                            cp.HarvestedDate = harvestingDates;

                            var yields = p.ICropPlantingYields(true);

                            // A null yield list leaves the planting with no yield rows.
                            if(yields != null)
                            {
                                // Records without a variety ID are treated as combined-variety
                                // yields; records with one belong to a specific planted variety.
                                var defaultRecords = yields.Where(t => t.CropPlantingVarietyID == Guid.Empty).ToList();
                                var specificRecords = yields.Where(t => t.CropPlantingVarietyID != Guid.Empty).ToList();

                                if (yields.Count > 0)
                                {

                                    // Variety-specific rows are added before combined rows, so
                                    // they come first in CropPlantingYields.
                                    foreach (var specificYield in specificRecords)
                                    {
                                        var cpy = new FarmYieldReportCropPlantingYield();
                                        var planted = specificYield.ICropPlantingVariety.CropAndVarietyPlantedString;

                                        // The variety prefix appears only when the planting has
                                        // more than one yield record in total: one record gives
                                        // "50 bu", while two give "Wheat A 50 bu" and "Wheat B 45
                                        // bu".
                                        string yieldNumber =   ((yields.Count > 1) ? (planted + " ") : "") + specificYield.Yield + " " + specificYield.YieldUnit;
                                        cpy.Yield = yieldNumber;

                                        cpy.BushelWeight = specificYield.BushelWeight;
                                        cpy.Dockage = specificYield.Dockage;
                                        cpy.Protein = specificYield.Protein;
                                        cpy.PercentFusarium = specificYield.PercentFusarium;
                                        cpy.PercentGreen = specificYield.PercentGreen;
                                        cp.CropPlantingYields.Add(cpy);
                                    }

                                    foreach (var defaultYield in defaultRecords)
                                    {
                                        var cpy = new FarmYieldReportCropPlantingYield();
                                        string combinedVarieties = "(combined varieties)";
                                        // The enclosing check already ensures yields.Count > 0, so
                                        // every combined row here gets the "(combined varieties)"
                                        // prefix, e.g. "(combined varieties) 48 bu".
                                        string yieldNumber = ((yields.Count > 0) ? (combinedVarieties + " ") : "") + defaultYield.Yield + " " + defaultYield.YieldUnit;

                                        cpy.Yield = yieldNumber;

                                        cpy.BushelWeight = defaultYield.BushelWeight;
                                        cpy.Dockage = defaultYield.Dockage;
                                        cpy.Protein = defaultYield.Protein;
                                        cpy.PercentFusarium = defaultYield.PercentFusarium;
                                        cpy.PercentGreen = defaultYield.PercentGreen;
                                        cp.CropPlantingYields.Add(cpy);
                                    }
                                }
                            }
                            

                            // Each planting is added even when it has no yield rows, status or
                            // dates.
                            farm.CropPlantings.Add(cp);
                        }

                        // The farm section is added after all its plantings, including a farm with
                        // no plantings for this crop year.
                        report.Farms.Add(farm);
                    }
                }
            }



            return report;
        }                                                    
    
       
        
    }
}
