/*
 * Prepares data for a variable rate summary report: it limits prescriptions to a crop-year window,
 * loads and deduplicates the fertilizers and blends those prescriptions reference, and ties
 * product summaries to product IDs by matching short names. It also builds a field's header tables
 * and fills product rows with quantities. Each row's quantity is pounds from its summary, taken
 * through ConvertSummaryQuantityToReportUnits and then ConvertWeightToFarmUnits, and separately
 * through ConvertQuantityToTonnes for the bulk column. All members are static and keep no shared
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports.ReportComponents;
using CropRecordsPCL.Models;
using static CropRecordsPCL.Models.IFarm_Manager;

namespace CropRecordsPCL.Reports
{
    internal static class VariableRateSummaryReportXMLHelper
    {
        /// <summary>
        /// The window runs from July 1 of the previous year at midnight to June 30 of the crop year
        /// at 23:59:59, so crop year 2024 spans 2023-07-01 00:00:00 to 2024-06-30 23:59:59.
        /// </summary>
        public static (DateTime windowStart, DateTime windowEnd) GetCropYearWindow(int cropYear)
        {
            const int startMonth = 7;
            const int startDay = 1;
            const int endMonth = 6;
            const int endDay = 30;

            // A cropYear of 1 asks for year 0 here, which the DateTime constructor rejects with
            // ArgumentOutOfRangeException.
            DateTime cropYearStart = new DateTime(cropYear - 1, startMonth, startDay, 0, 0, 0, DateTimeKind.Unspecified);
            DateTime cropYearEnd = new DateTime(cropYear, endMonth, endDay, 23, 59, 59, DateTimeKind.Unspecified);

            return (cropYearStart, cropYearEnd);
        }

        /// <summary>
        /// Null input gives an empty sequence, and both window ends are inclusive. The Where is
        /// deferred, so the filter runs only when the result is enumerated.
        /// </summary>
        public static IEnumerable<IVariableRatePrescription> GetPrescriptionsForSummary(
            IEnumerable<IVariableRatePrescription> currentPrescriptions,
            int currentCropYear)
        {
            (DateTime windowStart, DateTime windowEnd) = GetCropYearWindow(currentCropYear);

            IEnumerable<IVariableRatePrescription> prescriptions = currentPrescriptions ?? Enumerable.Empty<IVariableRatePrescription>();
            return prescriptions.Where(p => p.PrescriptionDate >= windowStart && p.PrescriptionDate <= windowEnd);
        }

        public static void AssignProductIdsToSummaries(
            Dictionary<string, VRSummaryReportProductSummary> productSummaries,
            List<IFertilizer> fertilizers,
            List<IBlend> blends)
        {
            // Keys ignore case, so "UREA" and "urea" share one entry. A later fertilizer with the
            // same short name overwrites the earlier one.
            Dictionary<string, Guid> productIdsByFertilizerShortName = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
            foreach (var fertilizer in fertilizers ?? Enumerable.Empty<IFertilizer>())
            {
                // FertilizerID is compared through a null-conditional, so this skips null
                // fertilizers as well as those with an empty ID.
                if (fertilizer?.FertilizerID == null || fertilizer.FertilizerID == Guid.Empty)
                {
                    continue;
                }

                if (string.IsNullOrWhiteSpace(fertilizer.VRShortName))
                {
                    continue;
                }

                productIdsByFertilizerShortName[fertilizer.VRShortName] = fertilizer.FertilizerID;
            }

            // Blends get their own map, with the same case-insensitive, last-one-wins rules as
            // fertilizers.
            Dictionary<string, Guid> productIdsByBlendShortName = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
            foreach (var blend in blends ?? Enumerable.Empty<IBlend>())
            {
                if (blend?.BlendID == null || blend.BlendID == Guid.Empty)
                {
                    continue;
                }

                if (string.IsNullOrWhiteSpace(blend.VRShortName))
                {
                    continue;
                }

                productIdsByBlendShortName[blend.VRShortName] = blend.BlendID;
            }

            // When a short name exists both as a fertilizer and as a blend, the fertilizer ID is
            // used because of the continue. A summary that matches neither keeps whatever
            // ProductID it already had.
            foreach (var (shortName, summary) in productSummaries)
            {
                if (productIdsByFertilizerShortName.TryGetValue(shortName, out Guid fertilizerId))
                {
                    summary.ProductID = fertilizerId;
                    continue;
                }

                if (productIdsByBlendShortName.TryGetValue(shortName, out Guid blendId))
                {
                    summary.ProductID = blendId;
                }
            }
        }

        /// <summary>
        /// With FieldName "North" and Landlocation "SE 12", the first row reads "North - SE 12".
        /// The date prints in the current culture, for example "March 05, 2024". Table2 gets only a
        /// width and no rows.
        /// </summary>
        public static SummaryTableXml BuildSummaryTable(VariableRateSummaryReportXMLField summaryReportField, DateTime reportDate)
        {
            string fieldname = summaryReportField.FieldName;

            if (!string.IsNullOrEmpty(summaryReportField.Landlocation))
            {
                fieldname += " - " + summaryReportField.Landlocation;
            }

            var table = new SummaryTableXml
            {
                Table1Rows =
                {
                    new SummaryTableRow("Field Name: ", fieldname),
                    new SummaryTableRow("Report Date: ", reportDate.ToString("MMMM dd, yyyy"))
                },
                Table1Width = 100,
                Table2Width = 50,
                Table3Rows =
                {
                    new SummaryTableRow("Crop: ", summaryReportField.CurrentCrop),
                    new SummaryTableRow("Prev. Crop: ", summaryReportField.LastCrop)
                },
                Table3Width = 100
            };

            return table;
        }

        /// <summary>
        /// This does nothing if rows, the summaries or the farm are missing, or if there are no
        /// summaries. Missing fertilizer or blend maps only skip those lookups.
        /// </summary>
        public static void UpdateProductRowsQuantity(
            IEnumerable<ProductSummaryTableRowXML> rows,
            IReadOnlyDictionary<Guid, VRSummaryReportProductSummary> summariesByProductId,
            IReadOnlyDictionary<Guid, IFertilizer> fertilizersById,
            IReadOnlyDictionary<Guid, IBlend> blendsById,
            IFarm farm)
        {
            if (rows is null || summariesByProductId is null || summariesByProductId.Count is 0 || farm is null)
            {
                return;
            }

            foreach (var row in rows)
            {
                if (row?.ProductID is null || row.ProductID == Guid.Empty)
                {
                    continue;
                }

                // Rows with no matching summary, or with zero or negative acres, keep their
                // existing quantity text.
                if (!summariesByProductId.TryGetValue(row.ProductID, out var summary) || summary.Acres <= 0)
                {
                    continue;
                }

                // The weighted average sum is taken as pounds per acre, so 150 over 40 acres gives
                // 6000 lbs.
                var lbsQuantity = summary.WeightedAverageSum * summary.Acres;
                var quantity = new Weight(new Lbs(), lbsQuantity);

                Quantity convertedQuantity;
                // A fertilizer match is tried before a blend match. Products found in neither map
                // get only the farm-unit conversion, with no actual-N step.
                if (fertilizersById is not null && fertilizersById.TryGetValue(row.ProductID, out var fertilizer))
                {
                    convertedQuantity = ConvertSummaryQuantityToReportUnits(quantity, fertilizer, farm);
                }
                else if (blendsById is not null && blendsById.TryGetValue(row.ProductID, out var blend))
                {
                    convertedQuantity = ConvertSummaryQuantityToReportUnits(quantity, blend, farm);
                }
                else
                {
                    convertedQuantity = ConvertSummaryQuantityToReportUnits(quantity, farm);
                }

                // The bulk column always comes from the unconverted pounds, so 6000 lbs shows as
                // roughly 2.72 tonnes whatever the farm's units are.
                Quantity convertedQuantityTonnes = ConvertQuantityToTonnes(quantity);

                // If the conversion gives null, the raw pounds figure is shown. If the converted
                // quantity has no unit, the pounds unit name is used.
                if (convertedQuantity == null) { convertedQuantity = quantity; }
                string quantityUnit = convertedQuantity.QuantityUnit?.Name ?? quantity.QuantityUnit.Name;

                row.QuantityString = convertedQuantity.Value.ToProductWeightFormattedString();
                row.QuantityUnit = quantityUnit;

                row.BulkAppliedString = convertedQuantityTonnes.Value.ToProductWeightFormattedString();
                row.BulkAppliedUnit = convertedQuantityTonnes.QuantityUnit.Name;
            }
        }

        /// <summary>
        /// Null or non-weight input gives zero tonnes instead of null, so callers such as the
        /// bulk-applied row can read Value and QuantityUnit without checks.
        /// </summary>
        public static Quantity ConvertQuantityToTonnes(Quantity quantity)
        {
            if (quantity == null)
            {
                return new Weight(new Tonnes(), 0d);
            }

            if (quantity.QuantityUnit is not WeightUnit)
            {
                return new Weight(new Tonnes(), 0d);
            }

            if (quantity.QuantityUnit is Tonnes)
            {
                return quantity;
            }

            return QuantityManager.ConvertToNewUnits(quantity, new Tonnes());
        }

        public static Quantity ConvertSummaryQuantityToReportUnits(Quantity quantity, IFertilizer fertilizer, IFarm farm)
        {
            if (quantity is null)
            {
                return null;
            }

            // A quantity measured as actual nitrogen is first turned into pounds through
            // QuantityOfActualN.ConvertToLbs, using this fertilizer, before the farm-unit step.
            if (quantity.QuantityUnit?.QuantityOf is QuantityOfActualN)
            {
                quantity = QuantityOfActualN.ConvertToLbs(quantity, fertilizer);
            }

            var resultUnit = quantity.QuantityUnit;
            // Only pounds and kilograms go on to the farm-unit step. Any other unit, including one
            // already in tonnes or tons, is returned unchanged.
            if (resultUnit is not (Lbs or Kilograms))
            {
                return quantity;
            }

            return ConvertWeightToFarmUnits(quantity, farm);
        }

        public static Quantity ConvertSummaryQuantityToReportUnits(Quantity quantity, IBlend blend, IFarm farm)
        {
            if (quantity is null)
            {
                return null;
            }

            // This is the same as the fertilizer overload, except that the actual-N conversion
            // uses the blend.
            if (quantity.QuantityUnit?.QuantityOf is QuantityOfActualN)
            {
                quantity = QuantityOfActualN.ConvertToLbs(quantity, blend);
            }

            var resultUnit = quantity.QuantityUnit;
            if (resultUnit is not (Lbs or Kilograms))
            {
                return quantity;
            }

            return ConvertWeightToFarmUnits(quantity, farm);
        }

        public static Quantity ConvertSummaryQuantityToReportUnits(Quantity quantity, IFarm farm)
        {
            if (quantity is null)
            {
                return null;
            }

            var resultUnit = quantity.QuantityUnit;
            if (resultUnit is not (Lbs or Kilograms))
            {
                return quantity;
            }

            return ConvertWeightToFarmUnits(quantity, farm);
        }

        /// <summary>
        /// The Canada check comes first, so a Canadian farm measured in acres still gets tonnes.
        /// Non-Canadian acre farms get Tons. A null farm, or one with any other area unit outside
        /// Canada, is returned unchanged.
        /// </summary>
        public static Quantity ConvertWeightToFarmUnits(Quantity quantity, IFarm farm)
        {
            if (quantity is null)
            {
                return null;
            }

            var areaUnit = farm is not null ? farm.AreaUnitOfMeasure() : null;
            bool isCanada = string.Equals(farm?.Country, "Canada", StringComparison.OrdinalIgnoreCase);

            if ((isCanada || areaUnit is AreaUOMHectare) && quantity.QuantityUnit is not Tonnes)
            {
                return QuantityManager.ConvertToNewUnits(quantity, new Tonnes());
            }

            if (!isCanada && areaUnit is AreaUOMAcre && quantity.QuantityUnit is not Tons)
            {
                return QuantityManager.ConvertToNewUnits(quantity, new Tons());
            }

            return quantity;
        }

        /// <summary>
        /// Products are deduplicated by ID across all prescriptions, and the last one loaded for an
        /// ID wins. A null sequence gives two empty lists, and null prescriptions or ones without
        /// products are skipped.
        /// </summary>
        public static (List<IFertilizer> fertilizers, List<IBlend> blends) LoadProductsForMultiplePrescriptions(
            IEnumerable<VariableRatePrescription_Data_V1> prescriptions,
            IFertilizer_LazyLoader fertilizerLazyLoader,
            IBlend_LazyLoader blendLazyLoader)
        {
            var allFertilizers = new Dictionary<Guid, IFertilizer>();
            var allBlends = new Dictionary<Guid, IBlend>();

            if (prescriptions == null)
            {
                return (new List<IFertilizer>(), new List<IBlend>());
            }

            foreach (var prescription in prescriptions)
            {
                if (prescription?.Products == null)
                {
                    continue;
                }

                var (fertilizers, blends) = LoadProducts(prescription, fertilizerLazyLoader, blendLazyLoader);

                foreach (var fertilizer in fertilizers)
                {
                    // LoadProducts adds loader results without checking them, so null results and
                    // empty IDs are dropped here.
                    if (fertilizer != null && fertilizer.FertilizerID != Guid.Empty)
                    {
                        allFertilizers[fertilizer.FertilizerID] = fertilizer;
                    }
                }

                foreach (var blend in blends)
                {
                    if (blend != null && blend.BlendID != Guid.Empty)
                    {
                        allBlends[blend.BlendID] = blend;
                    }
                }
            }

            return (allFertilizers.Values.ToList(), allBlends.Values.ToList());
        }

        /// <summary>
        /// Each product line is looked up through the lazy loaders, so the loaders must be non-null
        /// whenever a line has a non-empty ID. The lists keep duplicates and any null a loader
        /// returns.
        /// </summary>
        public static (List<IFertilizer> fertilizers, List<IBlend> blends) LoadProducts(
            VariableRatePrescription_Data_V1 prescription,
            IFertilizer_LazyLoader fertilizerLazyLoader,
            IBlend_LazyLoader blendLazyLoader)
        {
            var fertilizers = new List<IFertilizer>();
            var blends = new List<IBlend>();

            if (prescription?.Products == null)
            {
                return (fertilizers, blends);
            }

            foreach (var vrmrProduct in prescription.Products)
            {
                // A line with both IDs set counts only as a blend, and its fertilizer ID is
                // ignored. A line with neither ID adds nothing.
                if (vrmrProduct.BlendID != Guid.Empty)
                {
                    var blend = blendLazyLoader.GetByID(vrmrProduct.BlendID);
                    blends.Add(blend);
                    continue;
                }

                if (vrmrProduct.FertilizerID != Guid.Empty)
                {
                    var fertilizer = fertilizerLazyLoader.GetByID(vrmrProduct.FertilizerID);
                    fertilizers.Add(fertilizer);
                }
            }

            return (fertilizers, blends);
        }
    }
}
