#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Metadata.Ecma335;
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Only the logger is held as state, and it is never written after construction, so one shared
    /// instance can serve every caller.
    /// </summary>
    [SRDISingleton]
    public class IVariableRatePrescription_Manager
    {
        private readonly ILogger<IVariableRatePrescription_Manager>? _logger;

        public IVariableRatePrescription_Manager(ILogger<IVariableRatePrescription_Manager> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Get the prescription data from the JSON string.
        /// </summary>
        /// <param name="variableRatePrescription"></param>
        /// <returns></returns>
        public IVariableRatePrescription_Data? GetPrescriptionData(IVariableRatePrescription variableRatePrescription)
        {
            IVariableRatePrescription_Data? data = null;
            try
            {
                // Only the format strings listed here produce data. Any other value, including
                // null, falls through to the default case and returns null.
                switch (variableRatePrescription.PrescriptionFormat)
                {
                    case "1.0.0.0":
                        data = VariableRatePrescription_Data_V1_Manager.FromJson(variableRatePrescription.PrescriptionJSON);
                        break;
                    // An empty format string marks a starter prescription that has no stored JSON
                    // yet. It gets an empty V1 object so callers can rely on a non-null result.
                    case "": //Create a new prescription for the Variable rate prescription starter item
                        data = new VariableRatePrescription_Data_V1(); //Doesn't need to be populated, just not null
                        break;
                    default:
                        break;
                }

            }
            catch(Exception ex)
            {
                _logger?.LogError(ex.ToString());
                data = null;
            }
            return data;
        }

        /// <summary>
        /// Get the N allocation for the field area and year.
        /// </summary>
        /// <param name="variableRatePrescription"></param>
        /// <param name="allSoilTestsForFieldArea"></param>
        /// <param name="NYear"></param>
        /// <returns></returns>
        public string GetNForFieldAreaAndYear(IVariableRatePrescription variableRatePrescription, List<ISoilTest> allSoilTestsForFieldArea, int NYear)
        {
            string prescriptionN = "";
            // The year is passed on as text, so 2024 goes in as "2024". Only the first item of the
            // returned tuple is used.
            double fieldN = IField_Manager.N_ForYear_ForFieldArea(variableRatePrescription.IField, allSoilTestsForFieldArea, NYear.ToString()).Item1;
            // A nitrogen value of exactly zero comes back as an empty string rather than "0". A
            // zero allocation therefore looks the same as no allocation.
            if(fieldN != 0)
            {
                prescriptionN = fieldN.ToString();
            }
            else
            {
                prescriptionN = "";
            }
            return prescriptionN;
        }

        /// <summary>
        /// Get the NPKS Lbs per Acre summary for a product.
        /// </summary>
        /// <param name="vrmrProductCalculator"></param>
        /// <param name="product"></param>
        /// <param name="zonenum"></param>
        /// <param name="isMetric"></param>
        /// <param name="fertilizerLazyLoader"></param>
        /// <param name="blendLazyLoader"></param>
        /// <returns></returns>
        public static NPKS_lbsPerAcre GetNPKS_LbsPerAcre(VRMRProductCalculator vrmrProductCalculator, VRMRProduct product, int zonenum,
            bool isMetric, IFertilizer_LazyLoader? fertilizerLazyLoader = null, IBlend_LazyLoader? blendLazyLoader = null)
        {
            // For Seed, Inoculant and Pesticide, there are no NPKS stats
            if (product.TankOperation == "Seed" || product.TankOperation == "Inoculant" || product.TankOperation == "Pesticide")
            {
                return new NPKS_lbsPerAcre();
            }

            // A product with neither a fertilizer nor a blend set has nothing to convert. It
            // yields an empty summary instead of calling the calculator.
            if (product.FertilizerID != Guid.Empty || product.BlendID != Guid.Empty)
            {
                return vrmrProductCalculator.GetNPKS_LbsPerAcre(product, zonenum, isMetric, fertilizerLazyLoader, blendLazyLoader);
            }
            else
            {
                return new NPKS_lbsPerAcre();
            }
        }

        /// <summary>
        /// Get the NPKS Lbs per Acre summary for a product at a given rate.
        /// </summary>
        /// <param name="vrmrProductCalculator"></param>
        /// <param name="product"></param>
        /// <param name="rate"></param>
        /// <param name="isMetric"></param>
        /// <param name="fertilizerLazyLoader"></param>
        /// <param name="blendLazyLoader"></param>
        /// <returns></returns>
        private NPKS_lbsPerAcre GetNPKS_LbsPerAcre_AtRate(VRMRProductCalculator vrmrProductCalculator, VRMRProduct product, double rate,
            bool isMetric, IFertilizer_LazyLoader? fertilizerLazyLoader = null, IBlend_LazyLoader? blendLazyLoader = null)
        {
            // Products without a fertilizer or blend yield an empty summary, as in the zone
            // version. Here, though, the tank operation is not checked.
            if (product.FertilizerID != Guid.Empty || product.BlendID != Guid.Empty)
            {
                return vrmrProductCalculator.GetNPKS_LbsPerAcre_AtRate(product, rate, isMetric, fertilizerLazyLoader, blendLazyLoader);
            }
            else
            {
                return new NPKS_lbsPerAcre();
            }
        }

        /// <summary>
        /// Get the NPKS Lbs per Acre summary for a given zone.
        /// </summary>
        /// <param name="vrmrProductCalculator"></param>
        /// <param name="prescriptionData"></param>
        /// <param name="zonenum"></param>
        /// <param name="isMetric"></param>
        /// <param name="fertilizerLazyLoader"></param>
        /// <param name="blendLazyLoader"></param>
        /// <returns></returns>
        public List<NPKS_lbsPerAcre> GetZoneNPKS_LbsPerAcre(VRMRProductCalculator vrmrProductCalculator, VariableRatePrescription_Data_V1 prescriptionData, int zonenum,
            bool isMetric, IFertilizer_LazyLoader? fertilizerLazyLoader = null, IBlend_LazyLoader? blendLazyLoader = null)
        {
            // This assumes exactly five product layers. Fewer throws ArgumentOutOfRangeException,
            // and any beyond the fifth are ignored. The list order follows the layer order.
            List<NPKS_lbsPerAcre> zoneNPKS = new List<NPKS_lbsPerAcre>()
            {
                GetNPKS_LbsPerAcre(vrmrProductCalculator, prescriptionData.Products[0], zonenum, isMetric, fertilizerLazyLoader, blendLazyLoader),
                GetNPKS_LbsPerAcre(vrmrProductCalculator, prescriptionData.Products[1], zonenum, isMetric, fertilizerLazyLoader, blendLazyLoader),
                GetNPKS_LbsPerAcre(vrmrProductCalculator, prescriptionData.Products[2], zonenum, isMetric, fertilizerLazyLoader, blendLazyLoader),
                GetNPKS_LbsPerAcre(vrmrProductCalculator, prescriptionData.Products[3], zonenum, isMetric, fertilizerLazyLoader, blendLazyLoader),
                GetNPKS_LbsPerAcre(vrmrProductCalculator, prescriptionData.Products[4], zonenum, isMetric, fertilizerLazyLoader, blendLazyLoader)
            };
            return zoneNPKS;
        }

        /// <summary>
        /// Get the average NPKS Lbs per Acre for the prescription.
        /// </summary>
        /// <param name="vrmrProductCalculator"></param>
        /// <param name="prescriptionData"></param>
        /// <param name="isMetric"></param>
        /// <param name="fertilizerLazyLoader"></param>
        /// <param name="blendLazyLoader"></param>
        /// <returns></returns>
        public Dictionary<string, NPKS_lbsPerAcre> GetPrescriptionNPKSAverages(VRMRProductCalculator vrmrProductCalculator, VariableRatePrescription_Data_V1 prescriptionData, bool isMetric,
            IFertilizer_LazyLoader? fertilizerLazyLoader = null, IBlend_LazyLoader? blendLazyLoader = null)
        {
            Dictionary<string, NPKS_lbsPerAcre> zoneNPKSValuesAverages = new Dictionary<string, NPKS_lbsPerAcre>();
            //Get the averages of the NPKS values for each product and add to summary value dictionary.
            double[] productAverages = prescriptionData.ProductAverages;
            List<NPKS_lbsPerAcre> productNPKSAverages = new List<NPKS_lbsPerAcre>();
            // Each product's stored average rate is paired with the product at the same index.
            // ProductAverages must therefore hold at least five entries in layer order.
            for (int i = 0; i < 5; i++)
            {
                productNPKSAverages.Add(GetNPKS_LbsPerAcre_AtRate(vrmrProductCalculator, prescriptionData.Products[i], productAverages[i], isMetric, fertilizerLazyLoader, blendLazyLoader));
            }
            // Summarize the NPKS values for each layer.
            zoneNPKSValuesAverages["Layer1"] = productNPKSAverages[0];
            zoneNPKSValuesAverages["Layer2"] = productNPKSAverages[1];
            zoneNPKSValuesAverages["Layer3"] = productNPKSAverages[2];
            zoneNPKSValuesAverages["Layer4"] = productNPKSAverages[3];
            zoneNPKSValuesAverages["Layer5"] = productNPKSAverages[4];
            // The total is the element-wise sum of the five layers. For example, nitrogen values
            // of 40, 20, 0, 0 and 10 give a total of 70.
            zoneNPKSValuesAverages["Total"] = productNPKSAverages[0] + productNPKSAverages[1] + productNPKSAverages[2] + productNPKSAverages[3] + productNPKSAverages[4];
            return zoneNPKSValuesAverages;
        }
    }
}
