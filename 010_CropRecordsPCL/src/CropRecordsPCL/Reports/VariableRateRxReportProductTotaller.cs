/*
 * Totals product amounts across the zones of a variable-rate Rx report into f1.ProductSummaries.
 * For each qualifying zone product it finds or creates a summary, keyed by ProductId or, when that
 * is empty, by VRShortName. It then parses the zone rate, converts the zone area to acres or
 * hectares, and multiplies rate by area. Actual-N quantities are converted to pounds through the
 * product's blend or fertilizer. The amount is added in the summary's unit, and
 * GenerateWeightUnits picks the summary's unit when it is first created. Summaries already in
 * f1.ProductSummaries are reused and added to, so calling this twice on the same report doubles
 * the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Reports
{
    public static class VariableRateRxReportProductTotaller
    {
        public static void CreateProductSummaries(VariableRateRxReportProperties f1, IBlend_LazyLoader blendsLookup, IFertilizer_LazyLoader fertilizersLookup)
        {
            foreach (var zoneRow in f1.ZoneRows)
            {
                foreach (VariableRateRxReportZoneProduct product in zoneRow.ZoneProducts)
                {
                    // A product is summarized only when its VRShortName is not blank and its
                    // TankOperation is exactly "Fertilizer", "None" or empty. A null TankOperation
                    // is not in the list, so it is skipped.
                    bool createSummary = !string.IsNullOrWhiteSpace(product.VRShortName);
                    var fertTypesToSummarize = new List<string>() { "Fertilizer", "None", string.Empty };
                    bool checkTankOpType = fertTypesToSummarize.Contains(product.TankOperation);
                    if (createSummary && checkTankOpType)
                    {
                        #region Determine Product Summary Weight unit
                        (var productSummaryWeightUnit, var productSummaryWeightUnitShort) = GenerateWeightUnits(product, f1);
                        #endregion
                        //create a new ProductSummary object if this product doesn't yet have one
                        VariableRateRxReportProductSummary summaryObject;
                        // Products without an ID are grouped by short name. They get product 1's
                        // rate unit only in a fungicide report. Otherwise they get an unknown rate
                        // unit with no weight unit and an empty unit name.
                        if (product.ProductId == Guid.Empty)
                        {
                            RatePerAreaUnitOfMeasure ratePerAreaUnitOfMeasure = f1.IsFungicide ? RatePerAreaUOMFactory.GetRatePerAreaUOM(f1.Product1Unit) : new UnknownRatePerAreaUnitOfMeasure() ;
                            var summary = f1.ProductSummaries.FirstOrDefault(p => (p.VRShortName == product.VRShortName));
                            if (summary == null)
                            {
                                summary = new VariableRateRxReportProductSummary();
                                summary.VRShortName = product.VRShortName;
                                summary.ProductRateUnit = ratePerAreaUnitOfMeasure; 
                                summary.ProductWeightUnit = (ratePerAreaUnitOfMeasure is UnknownRatePerAreaUnitOfMeasure) ? null : productSummaryWeightUnit;
                                summary.ProductWeightUnitName = (ratePerAreaUnitOfMeasure is UnknownRatePerAreaUnitOfMeasure) ? string.Empty : productSummaryWeightUnitShort;
                            }
                            summaryObject = summary;
                        }
                        else
                        {
                            // Products with an ID are grouped by that ID. The first zone seen for
                            // a product decides the summary's units, and later zones reuse them.
                            var summary = f1.ProductSummaries.FirstOrDefault(p => (p.ProductID == product.ProductId));
                            if (summary == null)
                            {
                                summary = new VariableRateRxReportProductSummary();
                                summary.ProductID = product.ProductId;
                                summary.VRShortName = product.VRShortName;
                                summary.ProductRateUnit = product.ProductUnit;
                                summary.ProductWeightUnit = productSummaryWeightUnit;
                                summary.ProductWeightUnitName = productSummaryWeightUnitShort;
                            }
                            summaryObject = summary;
                        }

                        // Contains compares by reference, so a summary found by the lookups above
                        // is not added a second time.
                        if (!f1.ProductSummaries.Contains(summaryObject)) { f1.ProductSummaries.Add(summaryObject); }

                        //convert the zone area to match the rate area unit
                        double rateValue;
                        // Rates that do not parse, such as "Off", "On" or blank, add nothing, but
                        // the summary has already been created and stays at its current weight.
                        if (double.TryParse(product.Rate, out rateValue))
                        {
                            #region figure out the area in the right unit
                            AreaUOM areaUnitOfMeasure;
                            // The output area is acres unless the report is metric. The zone area
                            // is first read in the unit named by f1.AcresUnitHeading.
                            if (!f1.IsMetric)
                            {
                                areaUnitOfMeasure = new AreaUOMAcre();
                            }
                            else
                            {
                                areaUnitOfMeasure = new AreaUOMHectare();
                            }
                            AreaUOM areaUnitOfMeasureV2 = areaUnitOfMeasure;
                            Area zoneAreaInOutputUnit = new Area(zoneRow.ZoneAcres, AreaUOM.LoadFromString(f1.AcresUnitHeading)).ConvertTo(areaUnitOfMeasureV2);
                            #endregion
                            //convert from zone rate to product summary rate
                            RatePerArea rateAreaInProductSummaryUnit = summaryObject.ProductRateUnit.ConvertToNewArea(areaUnitOfMeasureV2, rateValue);
                            //multiply the zone rate in the product unit by the zone area in summary unit
                            Quantity zoneWeightInProductUnit;                            

                            //special case for fertilizer units, we go with weight since unknoows... could also go with volume
                            if (summaryObject.ProductRateUnit is UnknownRatePerAreaUnitOfMeasure)
                            {
                                // With an unknown rate unit there is nothing to convert, so the
                                // amount is simply rate times area in an unknown weight unit.
                                // Example: 50 per area unit over 12 units gives 600.
                                zoneWeightInProductUnit = new Weight(new UnknownWeightUnit() , rateAreaInProductSummaryUnit.Rate * zoneAreaInOutputUnit.Value);
                            }
                            else
                            {
                                zoneWeightInProductUnit = rateAreaInProductSummaryUnit * zoneAreaInOutputUnit;
                            }

                            IBlend blend = null;
                            IFertilizer fertilizer = null;
                            // The blend or fertilizer is looked up only for products with an ID.
                            // Otherwise both stay null when the amount is passed to the actual-N
                            // conversion.
                            if (product.ProductId != Guid.Empty)
                            {
                                if (product.IsBlend)
                                {
                                    blend = blendsLookup.GetByID(product.ProductId);
                                }
                                else
                                {
                                    fertilizer = fertilizersLookup.GetByID(product.ProductId);
                                }
                            }

                            //cast if we need to
                            if (zoneWeightInProductUnit.QuantityUnit.QuantityOf is QuantityOfActualN)
                            {
                                // Actual-N amounts are turned into pounds of product using the
                                // blend when one was found, and otherwise the fertilizer.
                                if (blend != null)
                                {
                                    zoneWeightInProductUnit = (QuantityOfActualN.ConvertToLbs(zoneWeightInProductUnit, blend));
                                }
                                else
                                {
                                    zoneWeightInProductUnit = (QuantityOfActualN.ConvertToLbs(zoneWeightInProductUnit, fertilizer));
                                }
                            }

                            //volume bypasses the step of converting to farm unit, because can convert directly between them
                            if (f1.IsFungicide && (zoneWeightInProductUnit.QuantityUnit is VolumeUnit))
                            {
                                // In fungicide reports, volumes convert straight to the summary's
                                // litres or US gallons. Every other amount passes through the farm
                                // weight unit first, and then into the summary's unit.
                                summaryObject.ProductWeight = summaryObject.ProductWeight + QuantityManager.ConvertToNewUnits(zoneWeightInProductUnit, summaryObject.ProductWeightUnit).Value;
                            }
                            else  //weight must be converted to farm units first
                            {
                    
                                //cast to farm weight
                                zoneWeightInProductUnit = QuantityManager.ConvertToNewUnits(zoneWeightInProductUnit, f1.FarmWeightUnit);
                                summaryObject.ProductWeight = summaryObject.ProductWeight + QuantityManager.ConvertToNewUnits(zoneWeightInProductUnit, summaryObject.ProductWeightUnit).Value;
                            } 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only whether the product's unit is a volume decides the result. Volumes use litres in
        /// metric reports and US gallons otherwise. All other products use the farm weight unit and
        /// its short name in both cases.
        /// </summary>
        private static (QuantityUnit, string) GenerateWeightUnits(VariableRateRxReportZoneProduct product, VariableRateRxReportProperties f1)
        {
            bool isInLiquidMeasurements = product.ProductUnit.QuantityUnit is VolumeUnit;
            if (f1.IsMetric)
            {
                if (isInLiquidMeasurements)
                {
                    return (new Litres(), new Litres().Name);
                }
                else
                {
                    return (f1.FarmWeightUnit, f1.FarmWeightUnitShort);
                }
            }
            else
            {
                if (isInLiquidMeasurements)
                {
                    return (new GallonsUS(), new GallonsUS().Name);
                }
                else
                {
                    return (f1.FarmWeightUnit, f1.FarmWeightUnitShort);
                }
            }
        }
    }
}
