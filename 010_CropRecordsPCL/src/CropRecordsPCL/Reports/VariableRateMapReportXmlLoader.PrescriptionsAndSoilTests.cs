/*
 * Builds a variable-rate map report by turning each selected prescription into one
 * VariableRateMapReportField and appending it to report.Fields. LoadReport computes the shared
 * inputs once: the print date, the soil test field areas named "Zone 1,2" through "Zone 9,10", and
 * the company's soil test format. It passes them to the per-prescription loader. That loader fills
 * the header, footer, field and crop history, and copies the map and legend images into the
 * report's temp directory, falling back to placeholders. When the prescription data is the V1
 * type, it also fills zone rates, nutrient averages, product averages and zone-pair percentages,
 * then loads the soil test rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// The fields are assigned only in the constructor, so an instance holds no per-report state.
    /// Everything built for a report lives in the report argument and in locals.
    /// </summary>
    [SRDISingleton]
    public class VariableRateMapReportXmlLoader
    {
        public VariableRateMapReportXmlLoader(ITempDirectoryPaths tempDirectoryPaths, IFieldRepository fieldRepository, IVariableRateMapReportSoilTestLoader soilTestLoader, VRMRProductCalculator vrmrProductCalculator, 
            ISoilTestFieldAreaRepository soilTestFieldAreaRepository, ReportsHelper reportsHelper, 
            IVariableRatePrescription_Manager variableRatePrescriptionManager)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
            _fieldRepository = fieldRepository;
            _soilTestLoader = soilTestLoader;
            _vrmrProductCalculator = vrmrProductCalculator;
            _soilTestFieldAreaRepository = soilTestFieldAreaRepository;
            _reportsHelper = reportsHelper;
            _variableRatePrescriptionManager = variableRatePrescriptionManager;
        }

        /// <summary>
        /// A null or empty specificVRPrescriptionIDs loads every prescription of the map report.
        /// Otherwise only prescriptions whose VariableRatePrescriptionID appears in the list are
        /// loaded, in the map report's own order. TempDirectoryPaths is assigned before any
        /// prescription is loaded, and each prescription copies its images into
        /// report.TempDirectoryPath.
        /// </summary>
        public void LoadReport(VariableRateMapReportXML report, IVariableRateMapReport variableRateMapReport, IContact contact, List<Guid> specificVRPrescriptionIDs)
        {
            // Treating null as an empty list lets the Count check in the loop mean "no filter" in
            // both cases.
            if (specificVRPrescriptionIDs == null) { specificVRPrescriptionIDs = new List<Guid>(); }
            report.TempDirectoryPaths = _tempDirectoryPaths;
            IFarm farm = variableRateMapReport.IFarm;

            // The date is taken once, so every page of one report shows the same string, formatted
            // with the current culture's long date pattern.
            string datePrintedLong = DateTime.Now.ToLongDateString();
            // Fetched once and shared by all prescriptions. Any named area that is not found is
            // left out, so the list can hold fewer than five entries.
            List<ISoilTestFieldArea> soilTestFieldAreas = GetSoilTestFieldAreas();

            int soilTestFormat = GetSoilTestFormat(contact.ICompany);
            foreach (IVariableRateMapReportPrescription vrMapReportPrescription in variableRateMapReport.IVariableRateMapReportPrescriptions())
            {
                // Example: with IDs {A, B}, a prescription with ID C is skipped. With an empty
                // list, nothing is skipped.
                if (specificVRPrescriptionIDs.Count > 0 && !specificVRPrescriptionIDs.Any(t => t == vrMapReportPrescription.VariableRatePrescriptionID)) { continue; }

                LoadSingleVariableRateMapReportPrescription(report, contact, vrMapReportPrescription, soilTestFormat, datePrintedLong, farm, soilTestFieldAreas);
            }
        }

        /// <summary>
        /// f1 is added to report.Fields at the end in every case. When the prescription data is not
        /// VariableRatePrescription_Data_V1, the zone, product, nutrient and soil test sections
        /// keep whatever defaults VariableRateMapReportField gives them.
        /// </summary>
        private void LoadSingleVariableRateMapReportPrescription(VariableRateMapReportXML report, IContact contact, IVariableRateMapReportPrescription vrMapReportPrescription,
            int soilTestFormat, string datePrinted, IFarm farm, List<ISoilTestFieldArea> soilTestFieldAreas)
        {
            IVariableRatePrescription variableRatePrescription = vrMapReportPrescription.IVariableRatePrescription;
            VariableRateMapReportField f1 = new VariableRateMapReportField();
            f1.SoilTestFormat = soilTestFormat;

            #region page header
            IFileReference cLogoFileReference = contact.ILogoFileReference();
            // The logo is copied only when the contact has a file reference that exists in the
            // database.
            if (cLogoFileReference != null && cLogoFileReference.ExistsInDatabase)
            {
                f1.PageHeader.ConsultantLogo = cLogoFileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            }

            // File.Exists returns false for a null or missing path. So when no copy was made, or
            // the copy failed to produce a file, the placeholder JPG is used instead.
            if (!File.Exists(f1.PageHeader.ConsultantLogo))
            {
                f1.PageHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }

            //needed for FOP
            f1.PageHeader.ConsultantLogo = f1.PageHeader.ConsultantLogo.Replace("\\", "/");

            f1.PageHeader.ConsultantInfoLine1 = contact.FullName;
            // The literal "cell:" prefix is written even when Cellular is empty.
            f1.PageHeader.ConsultantInfoLine2 = "cell:" + contact.Cellular;
            f1.PageHeader.Date = datePrinted;
            f1.PageHeader.FarmName = farm.FarmName;
            #endregion
            #region page footer
            f1.PageFooter.ReportDate = datePrinted;
            f1.PageFooter.ConsultantInfoLine1 = contact.FullName;
            f1.PageFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;
            #endregion

            #region main body
            f1.Notes = variableRatePrescription.Notes;
            // prescriptionType defaults to "Standard". The three fungicide types, matched as exact
            // case-sensitive strings, switch it to their report layout names and set hasSpreading.
            // hasSpreading later keeps a zone rate of 1 visible. SWAT MAPS uses a fixed map 2
            // title, while the other two use the prescription's Map2Name.
            string prescriptionType = "Standard";
            bool hasSpreading = false;
            if (variableRatePrescription.PrescriptionType == "VR Fungicide - Imagery")
            {
                prescriptionType = "FungicideImagery";
                f1.Map2Name = variableRatePrescription.Map2Name;
                hasSpreading = true;
            }
            else if (variableRatePrescription.PrescriptionType == "VR Fungicide - SWAT MAPS")
            {
                prescriptionType = "FungicideSwatMaps";
                f1.Map2Name = "SWAT MAP";
                hasSpreading = true;
            }
            else if (variableRatePrescription.PrescriptionType == "VR Fungicide - SWAT CAM")
            {
                prescriptionType = "FungicideElnoRex";
                f1.Map2Name = variableRatePrescription.Map2Name;
                hasSpreading = true;
            }



            f1.PrescriptionType = prescriptionType;
            IField field = variableRatePrescription.IField;
            f1.LandLocation = field.LandLocation;
            f1.FieldName = field.FieldName;
            // Both acreages use default double formatting. The unit headings come from the field's
            // own AcresUnit, not the farm's.
            f1.Acres = field.AcresNominal.ToString();
            f1.AcresGPS = field.AcresGPS.ToString();
            f1.AcresUnitHeading = AcresConverter.AcresUnitHeading(field.AcresUnit);
            f1.AcresUnitHeadingShort = AcresConverter.AcresUnitHeadingShort(field.AcresUnit);
            ICropPlanting cropPlanting = variableRatePrescription.ICropPlanting;
            f1.CurrentCrop = cropPlanting.CropsAndVarietiesPlantedString();
            f1.CurrentCropYear = cropPlanting.CropYear.ToString();
            int previousYear = cropPlanting.CropYear - 1;
            // The previous year is the planting's CropYear minus one. Only the first two plantings
            // found for that year are shown. With none, LastCrop and LastCropYear keep their
            // defaults.
            List<ICropPlanting> previousYearCropPlantings = _fieldRepository.CropPlantingsForYear(field, previousYear);
            if (previousYearCropPlantings.Count > 0)
            {
                f1.LastCrop = previousYearCropPlantings[0].CropsAndVarietiesPlantedString();
                f1.LastCropYear = previousYearCropPlantings[0].CropYear.ToString();
            }
            if (previousYearCropPlantings.Count > 1)
            {
                f1.LastCrop2 = previousYearCropPlantings[1].CropsAndVarietiesPlantedString();
                f1.LastCropYear2 = previousYearCropPlantings[1].CropYear.ToString();
            }

            IFileReference vrmap1FileReference = variableRatePrescription.IMapFileReference1;
            // Map 1 follows the same copy-then-placeholder pattern as the logo, and its path is
            // then made FOP compatible.
            if (vrmap1FileReference != null && vrmap1FileReference.ExistsInDatabase)
            {
                f1.VRMap1Path = vrmap1FileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            }

            if (!System.IO.File.Exists(f1.VRMap1Path))
            {
                //load placeholder
                f1.VRMap1Path = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }
            //needed for FOP
            f1.VRMap1Path = _reportsHelper.FOPCompatiblePath(f1.VRMap1Path);

            IFileReference vrmap2FileReference = variableRatePrescription.IMapFileReference2;
            // Map 2 is handled like map 1. After this step both slots hold either a copied image
            // or a placeholder path.
            if (vrmap2FileReference != null && vrmap2FileReference.ExistsInDatabase)
            {
                f1.VRMap2Path = vrmap2FileReference.CopyToTemporaryFile(report.TempDirectoryPath);
            }

            if (!System.IO.File.Exists(f1.VRMap2Path))
            {
                //load placeholder
                f1.VRMap2Path = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }
            f1.VRMap2Path = _reportsHelper.FOPCompatiblePath(f1.VRMap2Path);


            // For Standard prescriptions with only map 1 stored, map 1's image moves into slot 2
            // and slot 1 gets a fresh placeholder. This has to run before the next check, which
            // reads slot 2.
            if (prescriptionType == "Standard")
            {
                if (vrmap2FileReference == null || vrmap2FileReference.ExistsInDatabase == false)
                {
                    //we're only using map1 and VR Map2 is maybe a blank placeholder, so swap it over
                    if (vrmap1FileReference != null && vrmap1FileReference.ExistsInDatabase)
                    {
                        f1.VRMap2Path = f1.VRMap1Path;
                        f1.VRMap1Path = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
                    }
                }
            }
            // For Standard, if slot 2 names an existing file, slot 1 is set to it. Traced: with
            // only map 1 stored, the swap above puts map 1 in slot 2, and this line copies it
            // back, so both slots show map 1. With both maps stored, slot 1 shows map 2.
            if (prescriptionType == "Standard" && File.Exists(f1.VRMap2Path))
            {
                //we usually only use VRMap1Path location in the report layout so if VRMap2 has a file, set VRMap1Path to that file
                f1.VRMap1Path = _reportsHelper.FOPCompatiblePath(f1.VRMap2Path);
            }

            VariableRateLegend_Data_V1 legend_Data;
            // Only the three fungicide types copy a stored legend image. Standard prescriptions
            // reach the placeholder below unless VRLegend1Path already names an existing file.
            if (variableRatePrescription.PrescriptionType == "VR Fungicide - Imagery"
                || variableRatePrescription.PrescriptionType == "VR Fungicide - SWAT MAPS"
                || variableRatePrescription.PrescriptionType == "VR Fungicide - SWAT CAM")
            {
                //the VR image has a seconday map and that is used for the legend image
                IFileReference legend = variableRatePrescription.ILegendFileReference1;
                if (legend != null && legend.ExistsInDatabase)
                {
                    f1.VRLegend1Path = legend.CopyToTemporaryFile(report.TempDirectoryPath);
                }
            }
            if (!File.Exists(f1.VRLegend1Path))
            {
                //load placeholder
                f1.VRLegend1Path = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }
            f1.VRLegend1Path = _reportsHelper.FOPCompatiblePath(f1.VRLegend1Path);

            f1.PrescriptionFileName = variableRatePrescription.PrescriptionFileName;
            f1.MachineController = variableRatePrescription.MachineControllerType;

            legend_Data = new VariableRateLegend_Data_V1();
            // Only VariableRatePrescription_Data_V1 is handled. Any other data type leaves the
            // whole zone and product section unfilled.
            IVariableRatePrescription_Data vRPrescription_Data = _variableRatePrescriptionManager.GetPrescriptionData(variableRatePrescription);
            if (vRPrescription_Data is VariableRatePrescription_Data_V1)
            {
                VariableRatePrescription_Data_V1 vr_pd = (VariableRatePrescription_Data_V1)vRPrescription_Data;
                f1.NumZones = vr_pd.NumberOfZones;
                f1.YieldGoalUnits = vr_pd.YieldGoalUnit;
                legend_Data = VariableRateLegend_Data_V1.Load(vr_pd.LegendColors);

                // need to do some math here to provide Application totals		 
                for (int zone = 0; zone < vr_pd.NumberOfZones; ++zone)
                {                  
                    // f1.ZoneProducts must already hold at least NumberOfZones entries here,
                    // because it is indexed by zone before being trimmed further down. Zone
                    // colours and names come from the legend colours stored with the data.
                    f1.ZoneProducts[zone].ZoneAcres1 = vr_pd.ZoneAcres[zone].ToString();
                    f1.ZoneProducts[zone].ZoneYieldGoal1 = vr_pd.YieldGoals[zone].ToString();
                    f1.ZoneProducts[zone].ZoneColor = legend_Data.GetZoneColor(zone);
                    f1.ZoneProducts[zone].ZoneName = legend_Data.GetZoneName(zone);
                }
                // The average is formatted with one decimal (for example, 42.25 becomes "42.3" or
                // "42.2" depending on rounding), and YieldGoal shows the same string.
                f1.YieldGoalAverage = vr_pd.YieldGoalAverage.ToString("0.0");
                f1.YieldGoal = f1.YieldGoalAverage;

                // Products is read at indexes 0 to 4 here and in the loops below, so it must hold
                // five entries. Only product 1's unit is carried to the report.
                f1.Product1 = vr_pd.Products[0].ProductName;
                f1.Product1Unit = vr_pd.Products[0].ProductUnit;
                f1.Product2 = vr_pd.Products[1].ProductName;
                f1.Product3 = vr_pd.Products[2].ProductName;
                f1.Product4 = vr_pd.Products[3].ProductName;
                f1.Product5 = vr_pd.Products[4].ProductName;

                // Now start to figure out some application totals
                double totalAcresOff = 0;
                // The metric flag comes from the farm's acres unit, not the field's, and is passed
                // to the nutrient calculator for every zone.
                bool farmUsesMetric = IFertilizer_Manager.IsMetric(farm.AcresUnit);

                NutrientQuantitySet[] nutrientQuantitySetPerAcre = new NutrientQuantitySet[vr_pd.NumberOfZones];
                // Each zone gets its own empty per-acre nutrient set. Every fertilizer or blend
                // product applied in that zone is added into it.
                for (int i5 = 0; i5 < vr_pd.NumberOfZones; ++i5) { nutrientQuantitySetPerAcre[i5] = new NutrientQuantitySet(new UnknownWeightUnit()); }

                double totalAcres = 0;
                for (int zone = 0; zone < vr_pd.NumberOfZones; ++zone)
                {
                    double acres = vr_pd.ZoneAcres[zone];
                    totalAcres += acres;
                    for (int product = 0; product < 5; ++product)
                    {
                        // Rates are turned into display strings. The sentinel -10000 becomes "Off"
                        // and -10001 becomes "On", 0 becomes blank, and 1 becomes blank unless
                        // hasSpreading is set. Example: a rate of 1 shows blank in a Standard
                        // prescription and "1" in a fungicide one.
                        string productRateString = vr_pd.Products[product].ZoneRates[zone].ToString();
                        if (productRateString == "-10000")
                            productRateString = "Off";
                        else if (productRateString == "-10001")
                            productRateString = "On";
                        if (string.Compare(productRateString, "0") == 0)
                            productRateString = "";
                        if (string.Compare(productRateString, "1") == 0 && !hasSpreading)
                            productRateString = "";

                        f1.ZoneProducts[zone].ZoneProducts[product] = productRateString;

                        #region update npks
                        VRMRProduct p = vr_pd.Products[product];
                        // Only products linked to a fertilizer or blend ID contribute nutrients.
                        // The calculator is passed the zone index plus one.
                        if ((p != null) && (p.FertilizerID != Guid.Empty || p.BlendID != Guid.Empty))
                        {
                            NutrientQuantitySet nutrientQuantitySet_AtRate = _vrmrProductCalculator.GetNutrientQuantitySet_AtRate(p, zone + 1, farmUsesMetric, null, null);
                            nutrientQuantitySetPerAcre[zone].AddNutrientQuantitySet(nutrientQuantitySet_AtRate);
                        }
                        #endregion

                        //product == 0 is product 1, need to add it up
                        if (product == 0 && vr_pd.Products[product].ZoneRates[zone] != 0 && productRateString != "Off")
                        {
                            // totalAcresOff sums the acres of zones where product 1's rate is
                            // nonzero and not the Off sentinel, so "On" zones count too. It feeds
                            // the percentage computed further down.
                            totalAcresOff += vr_pd.ZoneAcres[zone];
                        }
                    }
                }

                #region npks
                for (int i = 0; i < vr_pd.NumberOfZones; i++)
                {
                    // Each zone's per-acre nutrient set is wrapped for display before the list is
                    // trimmed, so only the first NumberOfZones entries are touched.
                    f1.ZoneProducts[i].npks = new NPKS_lbsPerAcre(nutrientQuantitySetPerAcre[i]);
                }
                // Zone entries beyond NumberOfZones are dropped from the report.
                f1.ZoneProducts = new List<VariableRateMapReportFieldZone>(f1.ZoneProducts.Take(vr_pd.NumberOfZones));

                // This is the field's acre-weighted average of the per-acre sets. Example: 10
                // acres at 100 N and 30 acres at 60 N give (1000 + 1800) / 40 = 70 N. Each zone's
                // set is copied before it is multiplied, so the per-zone sets shown above are
                // unchanged.
                NutrientQuantitySet nutrientQuantitySetWeightedAverageForField = new NutrientQuantitySet(new UnknownWeightUnit());
                for (int i5 = 0; i5 < vr_pd.NumberOfZones; ++i5)
                {
                    NutrientQuantitySet nutrientQuantitySetWeightedAverageForZone = new NutrientQuantitySet(new UnknownWeightUnit());
                    nutrientQuantitySetWeightedAverageForZone.AddNutrientQuantitySet(nutrientQuantitySetPerAcre[i5]);
                    nutrientQuantitySetWeightedAverageForZone.MultiplyBy(vr_pd.ZoneAcres[i5]);
                    nutrientQuantitySetWeightedAverageForField.AddNutrientQuantitySet(nutrientQuantitySetWeightedAverageForZone);
                }
                // Zero total acres yields an all-zero average instead of dividing by zero.
                if (totalAcres == 0) { nutrientQuantitySetWeightedAverageForField.MultiplyBy(0); }
                else { nutrientQuantitySetWeightedAverageForField.MultiplyBy(1 / (totalAcres)); }

                f1.NutrientAverage = new NPKS_lbsPerAcre(nutrientQuantitySetWeightedAverageForField);
                #endregion

                // Calculate the product averages
                double[] productAverages = vr_pd.ProductAverages;
                string[] productAvgStrings = new string[5];
                for (int i = 0; i < 5; ++i)
                {
                    // Averages of zero or below show as blank, and positive ones with one decimal.
                    // Example: 12.34 gives "12.3".
                    if (productAverages[i] > 0)
                        productAvgStrings[i] = productAverages[i].ToString("0.0");
                    else
                        productAvgStrings[i] = "";
                }
                f1.Product1Avg = productAvgStrings[0];
                f1.Product2Avg = productAvgStrings[1];
                f1.Product3Avg = productAvgStrings[2];
                f1.Product4Avg = productAvgStrings[3];
                f1.Product5Avg = productAvgStrings[4];

                f1.ProteinGoal = vr_pd.ProteinGoal;
                // TotalAcres comes from the stored prescription rather than the summed zone acres.
                // A zero total is replaced by 1 so the percentages below stay finite.
                double totalAcresVRPrescription = vr_pd.TotalAcres;
                if (totalAcresVRPrescription == 0.0)
                    totalAcresVRPrescription = 1.0;
                double[] zoneAcresVRPrescription = vr_pd.ZoneAcres;
                List<double> percentOfFields = new List<double>();
                // Zones are paired 1+2, 3+4 and so on up to 9+10, to match the order of the five
                // soil test areas, so ZoneAcres must hold at least ten entries. Example: 12 and 8
                // acres out of 80 gives 25 percent.
                percentOfFields.Add(100.0 * ((zoneAcresVRPrescription[0] + zoneAcresVRPrescription[1]) / totalAcresVRPrescription));
                percentOfFields.Add(100.0 * ((zoneAcresVRPrescription[2] + zoneAcresVRPrescription[3]) / totalAcresVRPrescription));
                percentOfFields.Add(100.0 * ((zoneAcresVRPrescription[4] + zoneAcresVRPrescription[5]) / totalAcresVRPrescription));
                percentOfFields.Add(100.0 * ((zoneAcresVRPrescription[6] + zoneAcresVRPrescription[7]) / totalAcresVRPrescription));
                percentOfFields.Add(100.0 * ((zoneAcresVRPrescription[8] + zoneAcresVRPrescription[9]) / totalAcresVRPrescription));
                double percentOfFieldOff = 0.0;
                if (totalAcresVRPrescription != 0.0)
                    percentOfFieldOff = 100.0*(1.0-(totalAcresOff / totalAcresVRPrescription));
                // The result is 100 times (1 minus the fraction of acres counted above). Example:
                // 80 counted of 100 acres gives "20%", and 12.5 percent gives "12.5%".
                f1.PercentOfFieldOff = percentOfFieldOff.ToString("0.#") + "%";

                LoadSoilTestDataForVariableRatePrescription(farm, soilTestFieldAreas, variableRatePrescription, f1, percentOfFields, field);
            }

            #endregion
            report.Fields.Add(f1);
        }

        /// <summary>
        /// The soil test titles come from up to three of the prescription's most recent N years,
        /// capped by the latest soil test year actually available for these field areas.
        /// </summary>
        private void LoadSoilTestDataForVariableRatePrescription(IFarm farm, List<ISoilTestFieldArea> soilTestFieldAreas, IVariableRatePrescription variableRatePrescription, VariableRateMapReportField f1, List<double> percentOfFields, IField field)
        {
            //even though they may have asked for more, the prescription itself might not have gone back that far!!!
            int actualMaximumSTYear = variableRatePrescription.IGetMaxSoilTestNYear(soilTestFieldAreas);

            List<int> STYears = variableRatePrescription.IGetMostRecentThreeNYears(actualMaximumSTYear);
            int n_index = 0;
            foreach (int ny in STYears)
            {
                string ny_str = ny.ToString();
                string ny_text = "";
                //4 digits, 2 are year, 2 are NY
                if (ny_str.Length == 4)
                {
                    // Example: 2305 gives the title "N(05)". Values that are not four digits long
                    // leave the title empty, and any years after the third are ignored.
                    ny_text = "N(" + ny_str.Substring(2, 2) + ")";
                }
                if (n_index == 0) { f1.N1Title = ny_text; }
                if (n_index == 1) { f1.N2Title = ny_text; }
                if (n_index == 2) { f1.N3Title = ny_text; }
                n_index++;
            }

            for (int i = 0; i < 5; ++i)
            {
                // Exactly five rows are built, pairing area i with percentage i. This needs all
                // five named field areas to have been found, or the index goes past the list's
                // end.
                f1.SoilTests.Add(_soilTestLoader.GetSoilTestRow(soilTestFieldAreas[i], percentOfFields[i], variableRatePrescription, field, farm, true, actualMaximumSTYear, STYears));
            }
        }

        /// <summary>
        /// Any setting other than Format2 or EvdaRa, including null, gives format 1.
        /// </summary>
        private static int GetSoilTestFormat(ICompany company)
        {
            // The comparison is exact and case-sensitive, so "format2" also yields 1.
            int format = 1;
            if (company.VRSoilTestFormat == "Format2")
                format = 2;
            else if (company.VRSoilTestFormat == "EvdaRa")
                format = 3;
            return format;
        }

        private List<ISoilTestFieldArea> GetSoilTestFieldAreas()
        {
            // The lookup order fixes the list order that the soil test rows rely on: Zone 1,2
            // first through Zone 9,10 last.
            List<ISoilTestFieldArea> returnValue = new List<ISoilTestFieldArea>();
            ISoilTestFieldArea z1_2 = _soilTestFieldAreaRepository.GetSoilTestFieldAreaByName("Zone 1,2");
            if (z1_2 != null)
                returnValue.Add(z1_2);
            ISoilTestFieldArea z3_4 = _soilTestFieldAreaRepository.GetSoilTestFieldAreaByName("Zone 3,4");
            if (z3_4 != null)
                returnValue.Add(z3_4);
            ISoilTestFieldArea z5_6 = _soilTestFieldAreaRepository.GetSoilTestFieldAreaByName("Zone 5,6");
            if (z5_6 != null)
                returnValue.Add(z5_6);
            ISoilTestFieldArea z7_8 = _soilTestFieldAreaRepository.GetSoilTestFieldAreaByName("Zone 7,8");
            if (z7_8 != null)
                returnValue.Add(z7_8);
            ISoilTestFieldArea z9_10 = _soilTestFieldAreaRepository.GetSoilTestFieldAreaByName("Zone 9,10");
            if (z9_10 != null)
                returnValue.Add(z9_10);

            return returnValue;
        }



        ITempDirectoryPaths _tempDirectoryPaths;
        IFieldRepository _fieldRepository;
        IVariableRateMapReportSoilTestLoader _soilTestLoader;
        VRMRProductCalculator _vrmrProductCalculator;
        ISoilTestFieldAreaRepository _soilTestFieldAreaRepository;
        ReportsHelper _reportsHelper;
        IVariableRatePrescription_Manager _variableRatePrescriptionManager;

    }
}
