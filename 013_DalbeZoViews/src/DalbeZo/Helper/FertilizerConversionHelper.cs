/*
 * Supports fertilizer total-required calculations: a per-area rate is multiplied by acres, a
 * picklist pairs total units with per-area unit strings, and those strings decide how a total is
 * wrapped as a Weight or a Volume and later converted to another unit. CalculateNewRateUnit and
 * ConvertWeightOrVolumeUnit switch on the same unit strings. A string handled by only one of them
 * falls through to default values in the other.
 */
using CropRecordsPCL;
using System.Collections.Generic;

namespace DalbeZo.Helper
{
    public class FertilizerConversionHelper
    {
        public static double CalculateTotalRequired(double acres, string textBoxRate)
        {
            double rate = 0;

            // For example, 10 acres and "2.5" give 25. When parsing fails, TryParse leaves rate at
            // 0, so 0 is returned. When acres is zero or negative but the text parses, the parsed
            // rate comes back unmultiplied, so 0 acres and "2.5" give 2.5.
            if (acres > 0 && double.TryParse(textBoxRate, out rate))
            {
                rate = rate * acres;
            }

            return rate;
        }
        public static List<RateUnit> LoadTotalRequiredUnitsForFertilizers()
        {
            List<RateUnit> result = new List<RateUnit>();
            // The empty per-area string of this first entry matches no case in either conversion
            // switch, so choosing it yields default quantities and a converted result of 0.
            result.Add(new RateUnit("Select a unit", ""));
            result.Add(new RateUnit("g", "g/acre"));
            result.Add(new RateUnit("gal IMP", "gal IMP/acre"));
            result.Add(new RateUnit("gal US", "gal US/acre"));
            result.Add(new RateUnit("kg", "kg/ha"));
            result.Add(new RateUnit("L IMP", "L/ac"));
            result.Add(new RateUnit("L MT", "L/ha"));
            result.Add(new RateUnit("lbs", "lbs/acre"));
            result.Add(new RateUnit("MT", "MT/acre"));
            result.Add(new RateUnit("ton", "ton/acre"));
            result.Add(new RateUnit("tonnes", "tonnes/acre"));
            return result;
        }
        /// <summary>
        /// Example: "g/acre" with 2500 becomes a Weight of 2.5 in kilograms. A unit string with no
        /// case, such as the picklist's empty one, returns both Weight and Volume at their
        /// defaults.
        /// </summary>
        public static WeightOrVolume CalculateNewRateUnit(string currentUnit, double totalRequired)
        {
            Weight weight = new Weight();
            Volume volume = new Volume();

            // Only one of weight or volume is replaced and the other keeps its default.
            // ConvertWeightOrVolumeUnit tells them apart by whether the Volume's unit name is
            // "Unknown".
            switch (currentUnit)
            {
                // "g/acre" is built with Kilograms as its unit, so grams are divided by 1000.
                case "g/acre": weight = new Weight(new Kilograms(), totalRequired / 1000); break;
                case "gal IMP/acre": volume = new Volume(new GallonsIMP(), totalRequired); break;
                case "gal US/acre": volume = new Volume(new GallonsUS(), totalRequired); break;
                case "kg/ha": weight = new Weight(new Kilograms(), totalRequired); break;
                // "L/ac" and "L/ha" both become plain litres, and "MT/acre" and "tonnes/acre" both
                // become tonnes. Only the quantity unit is kept; the per-area part of the string
                // plays no role.
                case "L/ac":
                case "L/ha": volume = new Volume(new Litres(), totalRequired); break;
                case "lbs/acre": weight = new Weight(new Lbs(), totalRequired); break;
                case "ton/acre": weight = new Weight(new Tons(), totalRequired); break;
                case "MT/acre":
                case "tonnes/acre": weight = new Weight(new Tonnes(), totalRequired); break;
            }
            return new WeightOrVolume(weight, volume);
        }
        public static double ConvertWeightOrVolumeUnit(string unitToConvertTo, WeightOrVolume unit)
        {
            double result = 0.0;

            // The Volume is converted when its unit name is not "Unknown", otherwise the Weight
            // is. A target string with no case returns 0.0.
            switch (unitToConvertTo)
            {
                case "g/acre":
                    result = unit.Volume.QuantityUnit.Name != "Unknown" ? QuantityManager.ConvertToNewUnits(unit.Volume, new Kilograms()).Value : QuantityManager.ConvertToNewUnits(unit.Weight, new Kilograms()).Value;
                    // Converts to kilograms first, then scales to grams. A 2.5 kg weight gives
                    // 2.5, times 1000 is 2500, which undoes the division in CalculateNewRateUnit.
                    result = result * 1000;
                    break;
                case "gal IMP/acre": result = unit.Volume.QuantityUnit.Name != "Unknown" ? QuantityManager.ConvertToNewUnits(unit.Volume, new GallonsIMP()).Value : QuantityManager.ConvertToNewUnits(unit.Weight, new GallonsIMP()).Value; break;
                case "gal US/acre": result = unit.Volume.QuantityUnit.Name != "Unknown" ? QuantityManager.ConvertToNewUnits(unit.Volume, new GallonsUS()).Value : QuantityManager.ConvertToNewUnits(unit.Weight, new GallonsUS()).Value; break;
                case "kg/ha": result = unit.Volume.QuantityUnit.Name != "Unknown" ? QuantityManager.ConvertToNewUnits(unit.Volume, new Kilograms()).Value : QuantityManager.ConvertToNewUnits(unit.Weight, new Kilograms()).Value; break;
                case "L/ac":
                case "L/ha": result = unit.Volume.QuantityUnit.Name != "Unknown" ? QuantityManager.ConvertToNewUnits(unit.Volume, new Litres()).Value : QuantityManager.ConvertToNewUnits(unit.Weight, new Litres()).Value; break;
                case "lbs/acre": result = unit.Volume.QuantityUnit.Name != "Unknown" ? QuantityManager.ConvertToNewUnits(unit.Volume, new Lbs()).Value : QuantityManager.ConvertToNewUnits(unit.Weight, new Lbs()).Value; break;
                case "ton/acre": result = unit.Volume.QuantityUnit.Name != "Unknown" ? QuantityManager.ConvertToNewUnits(unit.Volume, new Tons()).Value : QuantityManager.ConvertToNewUnits(unit.Weight, new Tons()).Value; break;
                case "MT/acre":
                case "tonnes/acre": result = unit.Volume.QuantityUnit.Name != "Unknown" ? QuantityManager.ConvertToNewUnits(unit.Volume, new Tonnes()).Value : QuantityManager.ConvertToNewUnits(unit.Weight, new Tonnes()).Value; break;
            }

            return result;
        }

    }
}
