/*
 * Builds one box-plot chart image per soil nutrient for a farm's crop year, grouping soil-test
 * values by yield zone. Generate collects the year's crop plantings, and GetNutrientData walks
 * each planting's zone yields. It maps each zone to a soil-test field area, takes the most recent
 * nutrients at a date chosen per planting, and appends parsed values to a per-zone
 * YPPFarmBoxPlotNutrientData. Each chart method then pulls one nutrient's lists from that shared
 * dictionary through FilterNutrientValues and, unless its image exists and overwriting is off,
 * draws a temporary PNG and hands it to the summary image.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SoilTest;
using CropRecordsPCL.Models.SoilTest.NutrientsSummary;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.BoxPlotZoneChart;
using CropRecordsPCL.NutrientPPM;
using CropRecordsPCL.Nutrients;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    /// <summary>
    /// Holds, for one zone, a value list for each of the nine charted soil measures;
    /// GetNutrientData creates one per zone name and AddValue appends to its lists.
    /// </summary>
    public class YPPFarmBoxPlotNutrientData
    {
        public YPPFarmBoxPlotNutrientItem N { get; set; }
        public YPPFarmBoxPlotNutrientItem P { get; set; }
        public YPPFarmBoxPlotNutrientItem K { get; set; }
        public YPPFarmBoxPlotNutrientItem S { get; set; }
        public YPPFarmBoxPlotNutrientItem OM { get; set; }
        public YPPFarmBoxPlotNutrientItem Salinity { get; set; }
        public YPPFarmBoxPlotNutrientItem Zn { get; set; }
        public YPPFarmBoxPlotNutrientItem Cu { get; set; }
        public YPPFarmBoxPlotNutrientItem pH { get; set; }
        /// <summary>
        /// Every item starts with its nutrient and an empty list, so callers can append without
        /// null checks.
        /// </summary>
        public YPPFarmBoxPlotNutrientData()
        {
            N = new YPPFarmBoxPlotNutrientItem(new Nutrient_N(), new List<double>());
            P = new YPPFarmBoxPlotNutrientItem(new Nutrient_P(), new List<double>());
            K = new YPPFarmBoxPlotNutrientItem(new Nutrient_K(), new List<double>());
            S = new YPPFarmBoxPlotNutrientItem(new Nutrient_S(), new List<double>());
            OM = new YPPFarmBoxPlotNutrientItem(new Nutrient_OM(), new List<double>());
            Salinity = new YPPFarmBoxPlotNutrientItem(new Nutrient_Salinity(), new List<double>());
            Zn = new YPPFarmBoxPlotNutrientItem(new Nutrient_Zn(), new List<double>());
            Cu = new YPPFarmBoxPlotNutrientItem(new Nutrient_Cu(), new List<double>());
            pH = new YPPFarmBoxPlotNutrientItem(new Nutrient_pH(), new List<double>());
        }

        /// <summary>
        /// Returns the first item, checked in a fixed order, whose Nutrient.Abbrev equals the given
        /// string exactly (== is an ordinal, case-sensitive comparison). Returns null when none
        /// matches, which FilterNutrientValues treats as no values.
        /// </summary>
        public YPPFarmBoxPlotNutrientItem GetByNutrientAbbreviation(string abbreviation)
        {
            if (this.N.Nutrient.Abbrev == abbreviation) { return N; }
            if (this.P.Nutrient.Abbrev == abbreviation) { return P; }
            if (this.K.Nutrient.Abbrev == abbreviation) { return K; }
            if (this.S.Nutrient.Abbrev == abbreviation) { return S; }
            if (this.OM.Nutrient.Abbrev == abbreviation) { return OM; }
            if (this.Salinity.Nutrient.Abbrev == abbreviation) { return Salinity; }
            if (this.Zn.Nutrient.Abbrev == abbreviation) { return Zn; }
            if (this.Cu.Nutrient.Abbrev == abbreviation) { return Cu; }
            if (this.pH.Nutrient.Abbrev == abbreviation) { return pH; }
            return null;
        }

    }

    /// <summary>
    /// Pairs a nutrient with the numbers collected for it; the list is the instance passed in and
    /// is appended to in place.
    /// </summary>
    public class YPPFarmBoxPlotNutrientItem
    {
        public YPPFarmBoxPlotNutrientItem(Nutrients.Nutrient nutrient, List<double> values)
        {
            this.Nutrient = nutrient;
            this.Values = values;
        }

        public Nutrients.Nutrient Nutrient { get; set; }
        public List<double> Values { get; set; }
    }

    /// <summary>
    /// Generates charts for the yield potential program summary images
    /// </summary>
    [SRDISingleton]
    public class YPPBoxPlotAutoGenerator
    {
        private readonly BoxPlotZoneChartGenerator BoxPlotZoneChartGenerator;
        /// <summary>
        /// Supplies the nutrient summary for one field area's soil tests at a given date.
        /// </summary>
        private readonly INutrientsSummaryListGenerator NutrientsSummaryListGenerator;
        /// <summary>
        /// Used only to pick, per planting, the date passed to
        /// GetMostRecentNutrientsForFieldAreaAtDate.
        /// </summary>
        private readonly IYPPNutrientMapsDateCalculator NutrientWeightPerAcreCalculator;

        public YPPBoxPlotAutoGenerator(BoxPlotZoneChartGenerator chartGenerator, INutrientsSummaryListGenerator nutrientsSummaryListGenerator, IYPPNutrientMapsDateCalculator nutrientWeightPerAcreCalculator)
        {
            this.BoxPlotZoneChartGenerator = chartGenerator;
            this.NutrientsSummaryListGenerator = nutrientsSummaryListGenerator;
            this.NutrientWeightPerAcreCalculator = nutrientWeightPerAcreCalculator;
        }


        /// <summary>
        /// Runs the whole box-plot pass: a dry run returns before any data is read; otherwise the
        /// nutrient data is built once and shared by all nine chart methods.
        /// </summary>
        public AutoGenerateYPPResult Generate(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
        {
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();
            if (settings.DryRun)
            {
                return result;
            }

            List<ICropPlanting> cropPlantings = farm.IGetCropPlantingsForCropYear(selectedYear);
            Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData = GetNutrientData(cropPlantings);
            // When no zone has soil-test data, no chart is drawn, so existing images stay as they
            // are.
            if (nutrientData is null || nutrientData.Count == 0)
            {
                return result;
            }

            // The nine calls are independent: each decides on its own whether to skip its image,
            // and each only reads the shared dictionary, because FilterNutrientValues copies
            // values into new lists.
            GetNBoxPlotChart(farm, nutrientData, selectedYear, settings);
            GetPBoxPlotChart(farm, nutrientData, selectedYear, settings);
            GetKBoxPlotChart(farm, nutrientData, selectedYear, settings);
            GetSBoxPlotChart(farm, nutrientData, selectedYear, settings);
            GetOMBoxPlotChart(farm, nutrientData, selectedYear, settings);
            GetSalinityBoxPlotChart(farm, nutrientData, selectedYear, settings);
            GetZnBoxPlotChart(farm, nutrientData, selectedYear, settings);
            GetCuBoxPlotChart(farm, nutrientData, selectedYear, settings);
            GetPhBoxPlotChart(farm, nutrientData, selectedYear, settings);

            return result;
        }

        /// <summary>
        /// Expression-bodied, so each access builds a new parameter object. Page1 sizing is used
        /// for N, P, K and S, Page2 for OM, Salinity, Zn and Cu, and Wide only for pH.
        /// </summary>
        private static BoxPlotZoneChartParameters Page1ChartParameters => new BoxPlotZoneChartParameters(800, 1000);
        private static BoxPlotZoneChartParameters Page2ChartParameters => new BoxPlotZoneChartParameters(1000, 900);
        private static BoxPlotZoneChartParameters WideChartParameters => new BoxPlotZoneChartParameters(1500, 700);

        /// <summary>
        /// Maps zone name to collected values. A planting contributes only if its field has soil
        /// tests grouped by field area and a zone's mapped field area is among them. Zones that
        /// share a name across fields, such as zone 1 of two fields, land in the same entry and are
        /// pooled into one box.
        /// </summary>
        private Dictionary<string, YPPFarmBoxPlotNutrientData> GetNutrientData(List<ICropPlanting> cropPlantings)
        {
            Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData = new Dictionary<string, YPPFarmBoxPlotNutrientData>();
            foreach (ICropPlanting cropPlanting in cropPlantings)
            {
                IField field = cropPlanting.IField;
                Dictionary<string, List<ISoilTest>> fieldAreaSoilTest = field.ISoilTestByFieldArea();
                if (fieldAreaSoilTest != null && fieldAreaSoilTest.Count > 0)
                {
                    // Computed once per planting, before its zones are looped, and used for every
                    // zone of that planting.
                    DateTime dateForNutrients = NutrientWeightPerAcreCalculator.FigureOutTheDateToBaseTheNutrientsOn(field, cropPlanting);
                    List<ICropPlantingZoneYield> zoneYields = cropPlanting.ICropPlantingZoneYields();
                    // Zones are visited in numeric order, e.g. 1, 2, 10 rather than the string
                    // order 1, 10, 2, so new dictionary entries are added in that order. A zone
                    // name that is not an integer makes int.Parse throw and ends the whole run.
                    foreach (ICropPlantingZoneYield zoneYield in zoneYields.OrderBy(x => int.Parse(x.Zone)))
                    {
                        string zoneName = zoneYield.Zone;
                        // The zone name is turned into a soil-test field area name, which keys the
                        // field's soil-test dictionary; a zone without a matching entry adds
                        // nothing.
                        string fieldArea = SoilTest.SoilTestFieldArea.SoilTestFieldAreaNames.GetSoilTestFieldAreaNameFromZone(zoneName);
                        if (fieldAreaSoilTest.TryGetValue(fieldArea, out List<ISoilTest> soilTests))
                        {
                            // Picks, from this field area's soil tests, the nutrient summary that
                            // applies at the planting's chosen date.
                            NutrientsSummaryList nutrients = NutrientsSummaryListGenerator.GetMostRecentNutrientsForFieldAreaAtDate(soilTests, dateForNutrients);
                            (double sampleDepthInInches, double earTipDepthInInches) = SoilTestHelper.GetSampleDepthInInches(nutrients.SampleDepth, 8, 24); // assume default depths of 8 or 24 inches
                            // Sulfur is converted to pounds per acre using the sample and ear-tip
                            // depths from the line above, which is why the S chart is labelled
                            // lbs/ac while P and K are used as read.
                            string SinLbPerAc = NutrientPPM.NutrientWeightPerAcreCalculator.ConvertNutrientToPounds(nutrients.S_Consolidated, nutrients.S_ConsolidatedUnit, sampleDepthInInches, earTipDepthInInches);
                            // The zone entry is created only after a soil-test match, so every key
                            // in the result has had values offered to it.
                            if (nutrientData.TryGetValue(zoneName, out YPPFarmBoxPlotNutrientData nutrientItem) == false)
                            {
                                nutrientItem = new YPPFarmBoxPlotNutrientData();
                                nutrientData.Add(zoneName, nutrientItem);
                            }

                            // Decimal limits are 0 places for N, P, K and S, 1 for OM and pH, and
                            // 2 for Cu, Zn and Salinity. A blank or unparsable value is dropped,
                            // so the lists within one zone can differ in length.
                            AddValue(nutrientItem.N.Values, nutrients.N_Total_Consolidated_lb, decimalLimit: 0);
                            AddValue(nutrientItem.P.Values, nutrients.P_Consolidated, decimalLimit: 0);
                            AddValue(nutrientItem.K.Values, nutrients.K, decimalLimit: 0);
                            AddValue(nutrientItem.S.Values, SinLbPerAc, decimalLimit: 0);
                            AddValue(nutrientItem.OM.Values, nutrients.OMPercent, decimalLimit: 1);
                            AddValue(nutrientItem.pH.Values, nutrients.pH, decimalLimit: 1);
                            AddValue(nutrientItem.Cu.Values, nutrients.Cu, decimalLimit: 2);
                            AddValue(nutrientItem.Zn.Values, nutrients.Zn, decimalLimit: 2);
                            AddValue(nutrientItem.Salinity.Values, nutrients.Salinity, decimalLimit: 2);
                        }



                    }
                }
            }
            return nutrientData;

        }

        /// <summary>
        /// Appends one parsed value. Null, empty or whitespace input is ignored, and the string
        /// goes through LimitDecimals with the given limit before double.TryParse. A value that
        /// then fails to parse is skipped without raising.
        /// </summary>
        private void AddValue(List<double> nutrientValueList, string nutrientValue, int decimalLimit)
        {
            if (string.IsNullOrWhiteSpace(nutrientValue))
            {
                return;
            }

            string limitedNutrientValue = StringDoubleHelper.LimitDecimals(nutrientValue, decimalLimit);
            if (double.TryParse(limitedNutrientValue, out double salinityValue))
            {
                nutrientValueList.Add(salinityValue);
            }
        }

        /// <summary>
        /// Builds zone name to the values of one nutrient, copying them into new lists so the
        /// shared data is not altered. Every zone gets a key, and its list stays empty when it has
        /// no values for this nutrient or no item matches the abbreviation.
        /// </summary>
        private static Dictionary<string, List<double>> FilterNutrientValues(string abbreviation, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData)
        {
            Dictionary<string, List<double>> filteredNutrientData = new Dictionary<string, List<double>>();
            foreach (KeyValuePair<string, YPPFarmBoxPlotNutrientData> nutrientItem in nutrientData)
            {
                if (filteredNutrientData.TryGetValue(nutrientItem.Key, out List<double> zoneList) == false)
                {
                    zoneList = new List<double>();
                    filteredNutrientData.Add(nutrientItem.Key, zoneList);
                }
                // Values come through only if the abbreviation equals the Nutrient.Abbrev of one
                // of the items.
                YPPFarmBoxPlotNutrientItem item = nutrientItem.Value.GetByNutrientAbbreviation(abbreviation);
                if (item is not null)
                {
                    zoneList.AddRange(item.Values);
                }
            }
            return filteredNutrientData;
        }

        private void GetNBoxPlotChart(IFarm farm, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData, int selectedYear, AutoGenerateYPPSettings settings)
        {
            IFarmSummaryImage image = IFarmSummaryImagesManager.NBoxPlot(farm, selectedYear);
            // Skips when the farm already has this year's N box plot and overwriting is off;
            // nothing is filtered or drawn then.
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return;
            }
            // N values come from the consolidated total N in pounds, matching the lbs/ac axis
            // label.
            var data = FilterNutrientValues("N", nutrientData);
            BoxPlotZoneChartData chartData = new BoxPlotZoneChartData("N lbs/ac", "Zone", string.Empty, "N", data);
            // The settings add their saving suffix to the base name, which becomes the temporary
            // file name.
            CreateChart(image, this.BoxPlotZoneChartGenerator, settings.AppendSavingSuffix("NBoxPlot"), chartData, Page1ChartParameters);
        }

        private void GetPBoxPlotChart(IFarm farm, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData, int selectedYear, AutoGenerateYPPSettings settings)
        {
            IFarmSummaryImage image = IFarmSummaryImagesManager.PBoxPlot(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            var data = FilterNutrientValues("P", nutrientData);
            BoxPlotZoneChartData chartData = new BoxPlotZoneChartData("P ppm", "Zone", string.Empty, "P", data);
            CreateChart(image, this.BoxPlotZoneChartGenerator, settings.AppendSavingSuffix("PBoxPlot"), chartData, Page1ChartParameters);
        }

        private void GetKBoxPlotChart(IFarm farm, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData, int selectedYear, AutoGenerateYPPSettings settings)
        {
            IFarmSummaryImage image = IFarmSummaryImagesManager.KBoxPlot(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            var data = FilterNutrientValues("K", nutrientData);
            BoxPlotZoneChartData chartData = new BoxPlotZoneChartData("K ppm", "Zone", string.Empty, "K", data);
            CreateChart(image, this.BoxPlotZoneChartGenerator, settings.AppendSavingSuffix("KBoxPlot"), chartData, Page1ChartParameters);
        }

        private void GetSBoxPlotChart(IFarm farm, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData, int selectedYear, AutoGenerateYPPSettings settings)
        {
            IFarmSummaryImage image = IFarmSummaryImagesManager.SBoxPlot(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            var data = FilterNutrientValues("S", nutrientData);
            BoxPlotZoneChartData chartData = new BoxPlotZoneChartData("S lbs/ac", "Zone", string.Empty, "S", data);
            CreateChart(image, this.BoxPlotZoneChartGenerator, settings.AppendSavingSuffix("SBoxPlot"), chartData, Page1ChartParameters);
        }

        private void GetOMBoxPlotChart(IFarm farm, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData, int selectedYear, AutoGenerateYPPSettings settings)
        {
            IFarmSummaryImage image = IFarmSummaryImagesManager.OmBoxPlot(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            var data = FilterNutrientValues("OM", nutrientData);
            BoxPlotZoneChartData chartData = new BoxPlotZoneChartData("OM %", "Zone", string.Empty, "OM", data);
            // From OM onward the charts use the Page2 size rather than Page1.
            CreateChart(image, this.BoxPlotZoneChartGenerator, settings.AppendSavingSuffix("OmBoxPlot"), chartData, Page2ChartParameters);
        }

        private void GetSalinityBoxPlotChart(IFarm farm, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData, int selectedYear, AutoGenerateYPPSettings settings)
        {
            IFarmSummaryImage image = IFarmSummaryImagesManager.SalEcBoxPlot(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            var data = FilterNutrientValues("Salinity", nutrientData);
            BoxPlotZoneChartData chartData = new BoxPlotZoneChartData("Salinity EC 1:1", "Zone", string.Empty, "Salinity", data);
            CreateChart(image, this.BoxPlotZoneChartGenerator, settings.AppendSavingSuffix("SalinityBoxPlot"), chartData, Page2ChartParameters);
        }

        private void GetZnBoxPlotChart(IFarm farm, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData, int selectedYear, AutoGenerateYPPSettings settings)
        {
            IFarmSummaryImage image = IFarmSummaryImagesManager.ZnBoxPlot(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            var data = FilterNutrientValues("Zn", nutrientData);
            BoxPlotZoneChartData chartData = new BoxPlotZoneChartData("Zn ppm", "Zone", string.Empty, "Zn", data);
            CreateChart(image, this.BoxPlotZoneChartGenerator, settings.AppendSavingSuffix("ZnBoxPlot"), chartData, Page2ChartParameters);
        }

        private void GetCuBoxPlotChart(IFarm farm, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData, int selectedYear, AutoGenerateYPPSettings settings)
        {
            IFarmSummaryImage image = IFarmSummaryImagesManager.CuBoxPlot(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            var data = FilterNutrientValues("Cu", nutrientData);
            BoxPlotZoneChartData chartData = new BoxPlotZoneChartData("Cu ppm", "Zone", string.Empty, "Cu", data);
            CreateChart(image, this.BoxPlotZoneChartGenerator, settings.AppendSavingSuffix("CuBoxPlot"), chartData, Page2ChartParameters);
        }

        private void GetPhBoxPlotChart(IFarm farm, Dictionary<string, YPPFarmBoxPlotNutrientData> nutrientData, int selectedYear, AutoGenerateYPPSettings settings)
        {
            IFarmSummaryImage image = IFarmSummaryImagesManager.pHBoxPlot(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            var data = FilterNutrientValues("pH", nutrientData);
            BoxPlotZoneChartData chartData = new BoxPlotZoneChartData("pH", "Zone", string.Empty, "PH", data);
            // pH is the only chart drawn with the wide size.
            CreateChart(image, this.BoxPlotZoneChartGenerator, settings.AppendSavingSuffix("pHBoxPlot"), chartData, WideChartParameters);
        }

        /// <summary>
        /// Same draw-then-save pattern as the average-yield generator: the image is saved only when
        /// the generator leaves a file at the temporary path, and the size parameters go to the
        /// generator unchanged.
        /// </summary>
        private static void CreateChart(IFarmSummaryImage summaryImage, BoxPlotZoneChartGenerator generator, string title, BoxPlotZoneChartData data, BoxPlotZoneChartParameters parameters)
        {
            using (DisposableTempFilesFolder folder = new DisposableTempFilesFolder())
            {
                string temporaryOutputPath = Path.Combine(folder.FolderPath, title + ".png");
                generator.DrawChart(temporaryOutputPath, data, parameters);
                if (File.Exists(temporaryOutputPath))
                {
                    summaryImage.SetFilePathAndSave(temporaryOutputPath);
                }
            }
        }
    }

}
