/*
 * Sums a per-acre variable-rate expense for each of ten zones of a crop planting. Prices come from
 * the farm's rates for the crop year, keyed by product id. For each prescription with an active
 * price selection, its valid product layers are matched in order to the selection's product ids,
 * and each zone rate times the price is added into that zone's slot. Errors are logged, not
 * thrown.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    [SRDISingletonAsInterfaces]
    public class VrZoneExpenseProvider : IVrZoneExpenseProvider
    {
        private readonly IYppIncomeExpenseRatesLoader _ratesLoader;
        private readonly IVariableRatePrescription_Manager _prescriptionManager;
        private readonly ILogger _logger;

        public VrZoneExpenseProvider(
            IYppIncomeExpenseRatesLoader ratesLoader,
            IVariableRatePrescription_Manager prescriptionManager,
            ILogger<VrZoneExpenseProvider> logger)
        {
            _ratesLoader = ratesLoader;
            _prescriptionManager = prescriptionManager;
            _logger = logger;
        }

        public double[] GetVrExpensePerAcreByZone(ICropPlanting cropPlanting, int cropYear)
        {
            // Every early return below hands back this array, so callers get zeros rather than
            // null.
            var result = new double[10];
            try
            {
                var farm = cropPlanting.IFarm;
                if (farm == null) return result;
                var data = _ratesLoader.LoadForFarmAndCropYear(farm, cropYear);
                if (data == null) return result;

                var selections = data.PrescriptionPriceSelections;
                if (selections == null || selections.Count == 0) return result;

                var expenseByItemId = new Dictionary<Guid, double>();
                // Empty product ids are skipped; if two expenses share an id, the later price
                // wins.
                foreach (var e in data.VariableRateExpenses)
                    if (e.ProductId != Guid.Empty) expenseByItemId[e.ProductId] = e.Price;

                var prescriptions = cropPlanting.IVariableRatePrescriptions();
                if (prescriptions == null) return result;

                foreach (var prescription in prescriptions)
                {
                    var prescriptionId = prescription.VariableRatePrescriptionID;
                    // A prescription with no selection entry, or with an inactive price
                    // association, adds nothing.
                    if (!selections.TryGetValue(prescriptionId, out var selection) || !selection.PriceAssociationActive)
                        continue;

                    // Data that is not the V1 shape casts to null, and that prescription is
                    // skipped.
                    var presData = _prescriptionManager.GetPrescriptionData(prescription) as VariableRatePrescription_Data_V1;
                    if (presData == null) continue;

                    // Counts only valid layers, so the nth valid layer pairs with the nth selected
                    // product id even when invalid layers sit between them.
                    int validLayerIndex = 0;
                    for (int i = 0; i < presData.Products.Length; i++)
                    {
                        var product = presData.Products[i];
                        if (!product.IsValidLayer()) continue;

                        if (validLayerIndex < selection.LayerExpenseProductIds.Count)
                        {
                            var productId = selection.LayerExpenseProductIds[validLayerIndex];
                            if (productId != Guid.Empty && expenseByItemId.TryGetValue(productId, out var pricePerAcre) && product.ZoneRates != null)
                            {
                                // Only the first ten zone rates are read; a shorter array leaves
                                // the higher zones unchanged.
                                for (int j = 0; j < 10 && j < product.ZoneRates.Length; j++)
                                {
                                    var rate = product.ZoneRates[j];
                                    // A rate of exactly 1.0, or either of these two negative
                                    // values, counts as zero.
                                    if (rate == 1.0 || rate == -10000.0 || rate == -10001.0) rate = 0;
                                    // Example: a rate of 2.5 at a price of 4 adds 10, and further
                                    // layers or prescriptions add into the same slot.
                                    result[j] += rate * pricePerAcre;
                                }
                            }
                        }
                        validLayerIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Whatever was summed before the exception is still returned.
                _logger.LogError(ex, "Error calculating VR zone expenses for crop planting {CropPlantingId}, crop year {CropYear}", cropPlanting.CropPlantingID, cropYear);
            }
            return result;
        }
    }
}
