/*
 * Represents one field row of the fertility plan report. Raw inputs such as area, price per acre,
 * nutrient totals and blends are XmlIgnore. Computed string properties with empty setters turn
 * them into the text the XML carries: area with unit, NPKS, price per farm area unit, fourteen
 * blend rate columns and the blend quantities. FieldTotalCost converts the field's area into the
 * farm's area unit and prices it per acre, for use outside the XML. FarmAreaUOM has no setter;
 * only the constructor taking an area unit sets it, together with an empty nutrient total.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Nutrients;
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    [XmlType("Field")]
    public class FertilityPlanReportField
    {
        public string FieldName { get; set; } = string.Empty;
        [XmlIgnore]
        public double Acres;
        public string LandLocation { get; set; } = string.Empty;
        public string Crop { get; set; } = string.Empty;
        public string LastCrop { get; set; } = string.Empty;

        /// <summary>
        /// Fixed at construction and read by PricePerArea and FieldTotalCost.
        /// </summary>
        [XmlIgnore]
        public AreaUOM FarmAreaUOM { get; }

        // Used for report display. Allows the display to use the area unit abbreviation in alignment with other reporting.
        // Area uom: Acre, Bushel, Er, Hectare, SquareFoot, SquareMeter, and StandardUnit
        public string AcresWithUnit
        {
            // Acres uses default double formatting with no rounding. 160 with AcresUnit "ac" gives
            // "160 ac", and an empty AcresUnit gives just "160".
            get
            {
                if (AcresUnit != string.Empty)
                {
                    return Acres.ToString() + " " + AcresUnit;
                }
                return Acres.ToString();
            }
            set { }
        }
        // Use for individual field area unit
        [XmlIgnore]
        public AreaUOM FieldAreaUOM { get; set; } = new AreaUOMAcre();

        /// <summary>
        /// The abbreviation appended by AcresWithUnit. It is set separately from FieldAreaUOM.
        /// </summary>
        [XmlIgnore]
        public string AcresUnit = string.Empty;

        // Externally make sure that totalNutrientQuantity is  consistent with FieldAreaUOM.
        [XmlIgnore]
        public NutrientQuantitySet? TotalNutrientQuantity;
        [XmlIgnore]
        public NutrientsDto? TotalNutrients;

        public string NPKS
        {
            // Recomputed from the nutrient totals on every read. The empty setter keeps the
            // property writable so that XmlSerializer emits it.
            get
            {
                return GetNPKS();
            }
            set { }
        }

        /// <summary>
        /// The longest NPKS text left unwrapped. GetNPKS breaks longer strings.
        /// </summary>
        private const int NpksMaxCharsBeforeWrap = 11;

        [XmlIgnore]
        public CostPerAcre totalPricePerAcreForField = new CostPerAcre();

        // Used for report display. Based on FarmAreaUOM (page level) because it is not prevalent are other inputs.
        // MAINT-4086: All pricing is per acre. Hectare is a different scale, i.e. 2.47X. 
        public string PricePerArea
        {
            get
            {
                // The stored price is per acre. For a hectare farm it is multiplied by acres per
                // hectare, so $10.00/ac prints as "$24.71". A zero price prints nothing.
                var priceDisplayed = totalPricePerAcreForField.Value;
                if (FarmAreaUOM is AreaUOMHectare)
                    priceDisplayed = totalPricePerAcreForField.Value * 2.4710538146717;

                if (priceDisplayed == 0)
                {
                    return string.Empty;
                }
                return $"${priceDisplayed:0.00}";
            }
            set { }
        }

        Area AreaInFarmUOM()
        {
            // Converts the field's Acres from its own FieldAreaUOM into the page-level farm unit.
            return new Area(Acres, FieldAreaUOM).ConvertTo(FarmAreaUOM);

        }

        public double FieldTotalCost()
        {
            var area = AreaInFarmUOM();
            // Multiplies the per-acre price by the area in the farm unit. The unit arithmetic is
            // handled by UnitsPerArea and Area.
            var cost = new UnitsPerArea(totalPricePerAcreForField.Value, new AreaUOMAcre()) * area;
            return cost.Value;
        }

        /// <summary>
        /// Blend1 through Blend14 each read the BlendRate at a fixed index, with Blend1 reading
        /// index 0. Each returns empty when the list is shorter, so the XML always has the same set
        /// of columns.
        /// </summary>
        public string Blend1
        {
            get
            {
                if (Blends.Count > 0)
                {
                    return Blends[0].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend2
        {
            get
            {
                if (Blends.Count > 1)
                {
                    return Blends[1].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend3
        {
            get
            {
                if (Blends.Count > 2)
                {
                    return Blends[2].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend4
        {
            get
            {
                if (Blends.Count > 3)
                {
                    return Blends[3].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend5
        {
            get
            {
                if (Blends.Count > 4)
                {
                    return Blends[4].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend6
        {
            get
            {
                if (Blends.Count > 5)
                {
                    return Blends[5].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend7
        {
            get
            {
                if (Blends.Count > 6)
                {
                    return Blends[6].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend8
        {
            get
            {
                if (Blends.Count > 7)
                {
                    return Blends[7].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend9
        {
            get
            {
                if (Blends.Count > 8)
                {
                    return Blends[8].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend10
        {
            get
            {
                if (Blends.Count > 9)
                {
                    return Blends[9].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend11
        {
            get
            {
                if (Blends.Count > 10)
                {
                    return Blends[10].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend12
        {
            get
            {
                if (Blends.Count > NpksMaxCharsBeforeWrap)
                {
                    return Blends[NpksMaxCharsBeforeWrap].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend13
        {
            get
            {
                if (Blends.Count > 12)
                {
                    return Blends[12].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }
        public string Blend14
        {
            get
            {
                if (Blends.Count > 13)
                {
                    return Blends[13].BlendRate;
                }
                return string.Empty;
            }
            set { }
        }

        [XmlIgnore]
        public List<CropFertilityPlanReportBlend> Blends = new List<CropFertilityPlanReportBlend>();

        public List<string> BlendQuantities
        {
            get
            {
                // Maps each blend's Quantity in order, replacing only an exact "0" with empty
                // text. Values such as "0.0" pass through unchanged.
                return Blends.Select(b => string.Compare(b.Quantity, "0") == 0 ? string.Empty : b.Quantity).ToList();
            }
            set
            {
            }
        }

        private string GetNPKS()
        {
            string totalNPKS;

            // TotalNutrients takes priority. TotalNutrientQuantity is used only when
            // TotalNutrients is null, and empty text results when both are null.
            if (TotalNutrients != null)
            {
                totalNPKS = TotalNutrients.ToNutrientString();
            }
            else
            {
                totalNPKS = TotalNutrientQuantity?.NPKSWithMicroNutrientsString() ?? string.Empty;
            }

            // An all-zero nutrient string is shown as a blank cell.
            if (totalNPKS == "0-0-0-0")
            {
                return string.Empty;
            }
            else if (totalNPKS.Length > NpksMaxCharsBeforeWrap && !totalNPKS.Contains(' '))
            {
                // A long string with no space gets one after the last '-' at or before index 10.
                // For example, "120-45-30-15" (12 characters) has that dash at index 9 and becomes
                // "120-45-30- 15". With no such dash, or only one at index 0, the text is left
                // unchanged. Text that already contains a space is never altered.
                int pos = totalNPKS.LastIndexOf('-', NpksMaxCharsBeforeWrap - 1);
                if (pos > 0)
                {
                    var wrap = totalNPKS.Insert(pos + 1, " ");
                    return wrap;
                }
            }

            return totalNPKS;
        }

        /// <summary>
        /// Leaves FarmAreaUOM and TotalNutrientQuantity null. XmlSerializer needs a public
        /// parameterless constructor.
        /// </summary>
        public FertilityPlanReportField()
        {
        }

        public FertilityPlanReportField(AreaUOM farmAreaUOM)
        {
            FarmAreaUOM = farmAreaUOM;
            // Starts an empty nutrient set in the farm unit's default weight unit.
            TotalNutrientQuantity = new NutrientQuantitySet(FarmAreaUOM.DefaultWeightUnit);
        }
    }
}
