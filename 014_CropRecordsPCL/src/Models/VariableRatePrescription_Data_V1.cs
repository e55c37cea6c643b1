/*
 * Holds the data of a variable-rate prescription and reads and writes it as opt-in JSON. The
 * constructor fills defaults for ten zones and five products. TotalAcres, YieldGoalAverage and
 * ProductAverages are worked out on each read from ZoneAcres, YieldGoals and each product's
 * ZoneRates, over the first NumberOfZones entries. The extension class copies zone 1 to the other
 * zones. FromJson turns any failed parse into null.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Linq;

namespace CropRecordsPCL.Models
{
    [JsonObject(MemberSerialization.OptIn)]
    public class VariableRatePrescription_Data_V1 : IVariableRatePrescription_Data
    {
        public string ReportDataVersion { get; set; }
        /// <summary>
        /// A value of 10 is left out when writing. When reading, a missing key leaves the
        /// constructor's 10 in place.
        /// </summary>
        [DefaultValue(10), JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int NumberOfZones { get; set; }
        /// <summary>
        /// Same handling as NumberOfZones: an empty string is not written, and a missing key stays
        /// "".
        /// </summary>
        [DefaultValue(""), JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string LegendColors { get; set; }

        [JsonProperty]
        public string Crop { get; set; }
        [JsonProperty]
        public string LastCrop { get; set; }
        [JsonProperty]
        public string YieldGoal { get; set; }
        [JsonProperty]
        public string YieldGoalUnit { get; set; }
        [JsonProperty]
        public string ProteinGoal { get; set; }
        [JsonProperty]
        public string Notes { get; set; }
        [JsonProperty]
        public string MachineController { get; set; }
        [JsonProperty]
        public string PrescriptionFile { get; set; }
        /// <summary>
        /// This array, YieldGoals and every product's ZoneRates are indexed from 0 to NumberOfZones
        /// - 1. Each must hold at least NumberOfZones entries, or the loops below throw.
        /// </summary>
        [JsonProperty]
        public double[] ZoneAcres { get; set; }
        [JsonProperty]
        public double[] YieldGoals { get; set; }
        [JsonProperty]
        public VRMRProduct[] Products { get; set; }
        [JsonProperty]
        public VariableRatePrescriptionMod_ViewModel[] Mods { get; set; }

        [JsonProperty]
        public System.Guid PrescriptionOperationTypeID { get; set; }

        [JsonProperty]
        public SwatConstants.VariableRatePrescriptions.BaseMaps.Values BaseMap { get; set; }

        [JsonProperty]
        public bool IsFlatRate { get; set; }

        [JsonProperty]
        public Guid? ElnoRexMapID { get; set; }

        [JsonProperty]
        public string ElnoRexDetectionType { get; set; }

        [JsonProperty]
        public string MapSHA1Checksum { get; set; }
        /// <summary>
        /// Calculates total area across zones
        /// </summary>
        public double TotalAcres
        {
            get
            {
                // With ZoneAcres of {5, 3, 0, …}, the sum is 8. A null array gives 0 rather than
                // throwing.
                var totalAcres = 0d;
                if (ZoneAcres != null)
                {
                    // Only the first NumberOfZones entries are summed, so entries past that count
                    // are ignored.
                    for (var i = 0; i < NumberOfZones; i++)
                    {
                        totalAcres += ZoneAcres[i];
                    }
                }

                return totalAcres;
            }
        }

        public VariableRatePrescription_Data_V1()
        {
            ReportDataVersion = "1.0.0.0";
            NumberOfZones = 10;
            LegendColors = "";
            Crop = "";
            LastCrop = "";
            YieldGoal = "";
            YieldGoalUnit = "";
            ProteinGoal = "";
            Notes = "";
            MachineController = "";
            PrescriptionFile = "";
            ZoneAcres = new double[NumberOfZones];
            YieldGoals = new double[NumberOfZones];
            for (var i = 0; i < NumberOfZones; i++)
            {
                ZoneAcres[i] = 0.0;
                YieldGoals[i] = 0.0;
            }

            Products = new VRMRProduct[5];
            for (var i = 0; i < 5; i++)
            {
                Products[i] = new VRMRProduct();
            }

            Mods = Array.Empty<VariableRatePrescriptionMod_ViewModel>();
            PrescriptionOperationTypeID = Guid.Empty;
            IsFlatRate = false;
            BaseMap = SwatConstants.VariableRatePrescriptions.BaseMaps.Values.None;
            ElnoRexMapID = null;
            ElnoRexDetectionType = null;
            MapSHA1Checksum = null;
        }

        public void UpdateDataFromPrescriptionType(string prescriptionType)
        {
            // Type names that match no case leave LegendColors unchanged.
            switch (prescriptionType)
            {
                case "VR Fungicide - Imagery":
                    LegendColors = "Imagery 10 Zone";
                    break;
                case "VR Fungicide - SWAT CAM":
                    LegendColors = "ElnoRex 10 Zone";
                    break;
                case "VR Fungicide - SWAT MAPS":
                    LegendColors = "Standard 10 Zone";
                    break;
                case "VR Seed and Fertilizer":
                    // For seed and fertilizer, a legend that already contains "Standard" or is a
                    // custom legend is kept. Any other legend is reset to the standard one.
                    if (!LegendColors.Contains("Standard")
                        && !VariableRateLegend_Data_V1.IsCustomLegend(LegendColors)
                        )
                    {
                        LegendColors = "Standard 10 Zone";
                    }
                    break;
            }

            // This runs for every prescription type. It only fills the first product's unit when
            // that unit is empty.
            var firstProduct = Products.FirstOrDefault();
            if (firstProduct != null && string.IsNullOrEmpty(firstProduct.ProductUnit))
            {
                firstProduct.ProductUnit = "gal/acre";
            }
        }

        public string ToJson()
        {
            // Only members marked with JsonProperty are written, so ReportDataVersion, TotalAcres
            // and the averages never appear in the JSON.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Calculates the area-weighted yield goal average across all zones
        /// </summary>
        public double YieldGoalAverage
        {
            get
            {
                var yieldGoalAverage = 0d;
                for (var i = 0; i < NumberOfZones; i++)
                {
                    // The goals are weighted by acres. With goals {40, 50} on acres {5, 3}, the
                    // sum is 200 + 150 = 350, and 350 / 8 gives 43.75.
                    yieldGoalAverage += Convert.ToDouble(YieldGoals[i]) * ZoneAcres[i];
                }

                // When there are no acres, the result is 0 instead of a division by zero.
                if (TotalAcres > 0)
                {
                    yieldGoalAverage /= TotalAcres;
                }
                else
                {
                    yieldGoalAverage = 0;
                }

                return yieldGoalAverage;
            }
        }
        /// <summary>
        /// Calculates rate average across zones
        /// </summary>
        public double[] ProductAverages
        {
            get
            {
                var acres = TotalAcres;
                // Exactly five products are averaged, so Products must hold at least five entries.
                var totalRate = new double[5];
                var productAverageRates = new double[5];
                for (var i = 0; i < 5; i++)
                {
                    totalRate[i] = 0;
                }

                for (var z = 0; z < NumberOfZones; z++)
                {
                    var zoneAcres = ZoneAcres[z];
                    for (var p = 0; p < 5; p++)
                    {
                        var zr = Products[p].ZoneRates[z];
                        // Convert Normal and Baseline markers in zone rates to 0
                        if (zr == 1)
                        {
                            zr = 0;
                        }
                        if (zr == -10000)
                        {
                            zr = 0;
                        }
                        if (zr == -10001)
                        {
                            zr = 0;
                        }

                        // Rates are summed with acre weighting. Zone 1 at 100 on 5 acres plus zone
                        // 2 at a marker on 3 acres gives 500.
                        totalRate[p] += zr * zoneAcres;
                    }
                }

                for (var i = 0; i < 5; i++)
                {
                    if (acres > 0)
                    {
                        // The total is divided by all acres, including acres whose rate was a
                        // marker. So 500 / 8 = 62.5, not 500 / 5.
                        productAverageRates[i] = totalRate[i] / acres;
                    }
                    else
                    {
                        productAverageRates[i] = 0.0;
                    }
                }
                return productAverageRates;
            }
        }
    }

    public static class VariableRatePrescription_Data_V1_Extensions
    {
        public static void CopyZone1ToAllZones(this VariableRatePrescription_Data_V1 data)
        {
            // The loop starts at 1 because index 0 is the source. Only YieldGoals and product
            // rates are copied; ZoneAcres are left as they are.
            for (int zoneNum = 1; zoneNum < data.NumberOfZones; zoneNum++)
            {
                data.YieldGoals[zoneNum] = data.YieldGoals[0];
                for (int productNum = 0; productNum < data.Products.Length; productNum++)
                {
                    var zoneRate = data.Products[productNum].ZoneRates[0];
                    data.Products[productNum].ZoneRates[zoneNum] = zoneRate;
                }
            }
        }
    }

    public static class VariableRatePrescription_Data_V1_Manager
    {
        public static VariableRatePrescription_Data_V1 FromJson(string Json)
        {
            VariableRatePrescription_Data_V1 RetVal = null;
            try
            {
                // The JSON literal null also yields null here.
                RetVal = JsonConvert.DeserializeObject<VariableRatePrescription_Data_V1>(Json);
            }
            catch (Exception)
            {
                RetVal = null;
            }

            return RetVal;
        }
    }
}
