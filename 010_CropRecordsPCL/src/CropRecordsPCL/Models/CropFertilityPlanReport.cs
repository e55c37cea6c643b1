/*
 * Defines the XML-serializable view models for the crop fertility plan report. Each class keeps
 * raw numbers in [XmlIgnore] fields and exposes preformatted strings as properties with empty
 * setters, because XmlSerializer only writes read/write properties. The caller fills
 * CropFertilityPlanReportXML with header, footer, per-field rows, blend, product, acre and crop
 * totals, then calls toXML to serialize the whole graph. Unit labels and per-kg or per-hectare
 * conversions are chosen at read time from the AreaUOM held by each row.
 */
using CropRecordsPCL.Reports;

namespace CropRecordsPCL.Models;

using CropRecordsPCL.Helper;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using System.Linq;
using CropRecordsPCL.Nutrients;
using RenraTec.Reports;

[XmlType("BlendAnalysis")]
public class BlendAnalysis
{
    public string BlendAnalysisDescription { get; set; } = "";

    /// <summary>
    /// Raw amount; only BlendAnalysisQuantityString reaches the XML.
    /// </summary>
    [XmlIgnore]
	public double BlendAnalysisQuantity = 0;
    public string BlendAnalysisQuantityUnit { get; set; } = "";
    /// <summary>
    /// Whole numbers when the unit is exactly "kg", one decimal otherwise: 1234.56 kg gives
    /// "1,235", 1234.56 of another unit gives "1,234.6" (separators follow the current culture).
    /// The empty setter makes the property read/write for XmlSerializer, so deserialized text is
    /// discarded.
    /// </summary>
    public string BlendAnalysisQuantityString
    {
        get
        {
			if(this.BlendAnalysisQuantityUnit == "kg")
			{
				return $"{BlendAnalysisQuantity:#,0}";
			}

			return $"{BlendAnalysisQuantity:#,0.0}";
        }

        set {}
    }
    
    [XmlIgnore]
    public double BlendAnalysisPercentByWeight = 0;
    /// <summary>
    /// Up to three decimals with a fixed suffix: 12.34567 gives "12.346% w/w", and zero still
    /// prints "0% w/w", unlike the volume string below.
    /// </summary>
    public string BlendAnalysisPercentByWeightString
    {
        get
        {
            return BlendAnalysisPercentByWeight.ToString("0.###") + "% w/w";
        }

        set {}
    }
    
    [XmlIgnore]
    public double BlendAnalysisPercentByVolume = 0;
    public string BlendAnalysisPercentByVolumeString
    {
        get
        {
            //Passes 0.0 => cannot distinguish between actual 0 and not set. 
            if (BlendAnalysisPercentByVolume != 0.0)
            {
                // For example 5.5 gives "5.5% v/v".
                return BlendAnalysisPercentByVolume.ToString("0.###") + "% v/v";
            }
            else
            {
                return string.Empty;
            }
        }

        set {}
    }

    /// <summary>
    /// Kept out of the XML; it only serves code that matches analyses to blends.
    /// </summary>
    [XmlIgnore]
    public string BlendID = "";
}

[XmlType("AcresTotal")]
public class CropFertilityPlanAcresTotal
{
    public string PlantGroup { get; set; } = "";
    public string PlantGroupDescription { get; set; } = "";

	/// <summary>
	/// Raw acreage; the XML carries only the text from PlantGroupTotalAcres.
	/// </summary>
	[XmlIgnore]
	public double TotalAcres = 0;
    /// <summary>
    /// At most two decimals and no grouping: 160.456 gives "160.46", 160 gives "160".
    /// </summary>
    public string PlantGroupTotalAcres
    {
        get
        {
            return TotalAcres.ToString("0.##") ?? "";
        }

		set {}
    }
	
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to handle this type.
    /// </summary>
    public CropFertilityPlanAcresTotal()
    {
	}
	
    public CropFertilityPlanAcresTotal(string plantGroup, string plantGroupDescription, double totalAcres)
    {
		this.PlantGroup = plantGroup;
		this.PlantGroupDescription = plantGroupDescription;
		this.TotalAcres = totalAcres;
	}
}



[XmlType("BlendTotal")]
public class CropFertilityPlanBlendTotal
{
    /// <summary>
    /// Identity, unit and country fields are runtime-only and never written to the XML.
    /// </summary>
    [XmlIgnore]
    public Guid BlendID = Guid.Empty;

	[XmlIgnore]
	public AreaUOM AreaUom = new AreaUOMAcre();
	
	[XmlIgnore]
	public string FarmCountry { get; set; } = "";
	
	public string BlendDescription { get; set; } = "";
	public string BlendQuantityUnit{ get; set; } = "";
	
	[XmlIgnore]
	public double BlendQuantity = 0;
    /// <summary>
    /// Formatting is delegated to the ToProductWeightFormattedString extension, as for
    /// BlendTonnesString, so both columns print the same way.
    /// </summary>
    public string BlendQuantityString
    {
        get
        {
            return BlendQuantity.ToProductWeightFormattedString();
        }

        set { }
    }
    
    [XmlIgnore]
	public double BlendTonnes = 0;
    public string BlendTonnesString
    {
        get
        {
            return BlendTonnes.ToProductWeightFormattedString();
        }

        set {}
    }
    
    [XmlIgnore] 
    public string BlendTonnesUnit = "";
    /// <summary>
    /// Exposes the unit stored in BlendTonnesUnit under a serializable name; the field itself is
    /// ignored.
    /// </summary>
    public string BlendTonnesStringLabel
    {
        get
        {
            return BlendTonnesUnit;
        }

        set { }
    }

    public string BlendPrice1 { get; set; } = "";
    public string BlendPriceUnit1 { get; set; } = "";
    
    /// <summary>
    /// The structured nutrient set is not serialized; NutrientsDescription carries its text form
    /// instead.
    /// </summary>
    [XmlIgnore] 
    public NutrientQuantitySet Nutrients { get; set; } = new NutrientQuantitySet(new UnknownWeightUnit());
    public string NutrientsDescription { get; set; } = string.Empty;

    public List<BlendAnalysis> BlendAnalysisList { get; set; } = new List<BlendAnalysis>();

    //calculated
    [XmlIgnore] 
    public int FertilizerCount = 0;

	public CropFertilityPlanBlendTotal()
    {
    }
}


[XmlType("CropTotal")]
public class CropFertilityPlanCropTotal
{
    public string CropGroup { get; set; } = "";

	[XmlIgnore]
	public double TotalCost = 0;
    /// <summary>
    /// Prefixed and grouped with no decimals: 12345.6 gives "$ 12,346".
    /// </summary>
    public string TotalCostString
    {
        get
        {
            return "$ " + $"{TotalCost:#,0}";
        }

        set {}
    }
    
    [XmlIgnore]
    public double TotalAcres = 0;
    public string TotalAcresString
    {
        get
        {
            return $"{TotalAcres:#,0}";
        }

        set {}
    }
    
    /// <summary>
    /// Divides cost by acres on every read: 5000 over 160 acres gives "$ 31.25". With TotalAcres at
    /// 0 the double division gives infinity, or NaN when cost is also 0, and the format prints that
    /// symbol rather than throwing.
    /// </summary>
    public string CostPerAcre
    {
        get
        {
            return "$ " + $"{(TotalCost / TotalAcres):0.00}";
        }

        set {}
    }

    public CropFertilityPlanCropTotal()
    {
	}
	
    public CropFertilityPlanCropTotal(string cropGroup, double totalCost, double totalAcres)
    {
		this.CropGroup = cropGroup;
		this.TotalCost = totalCost;
		this.TotalAcres = totalAcres;
	}
}


[XmlType("ProductTotal")]
public class CropFertilityPlanProductTotal
{
    /// <summary>
    /// The two ids, like AreaUom, are runtime-only; AreaUom picks per-acre or per-hectare labels
    /// for the price columns below.
    /// </summary>
    [XmlIgnore]
	public Guid FertilizerID = Guid.Empty;
	
    [XmlIgnore]
	public Guid BlendFertilizerID = Guid.Empty;
	
	[XmlIgnore]
	public AreaUOM AreaUom = new AreaUOMAcre();
	
	public string FarmCountry { get; set; } = "";
	
	public string ProductDescription { get; set; } = "";
	/// <summary>
	/// A public field without [XmlIgnore], so XmlSerializer writes it as well as
	/// ProductQuantityUnitString.
	/// </summary>
	public string ProductQuantityUnit = "";
	
	[XmlIgnore]
	public double ProductQuantity = 0;
    public string ProductQuantityString
    {
        get
        {
            return ProductQuantity.ToProductWeightFormattedString();
        }

        set { }
    }
    /// <summary>
    /// XmlSerializer calls ShouldSerialize{PropertyName} to decide whether to emit the element;
    /// returning true always emits it.
    /// </summary>
    public bool ShouldSerializeProductQuantityString()
    {
        return true;
    }
    
    public string ProductQuantityUnitString
    {
        get
        {
            return this.ProductQuantityUnit;
        }

        set { }
    }
    public bool ShouldSerializeProductQuantityUnitString()
    {
        return true;
    }
    
    [XmlIgnore]
	public double ProductTonnes = 0;
    public string ProductTonnesString
    {
        get
        {
            return ProductTonnes.ToProductWeightFormattedString();
        }

        set {}
    }

    public string ProductPrice1 { get; set; } = "";
    public string ProductPriceUnit1 { get; set; } = "";

    public string ApplicationPeriod { get; set; } = "";
    /// <summary>
    /// Passes the stored period code through SwatConstants.Periods.ToDisplayName; ApplicationPeriod
    /// itself is also serialized.
    /// </summary>
    public string ApplicationPeriodDisplay
    {
        get
        {
            return SwatConstants.Periods.ToDisplayName(ApplicationPeriod);
        }

        set { }
    }

    [XmlIgnore] 
    public double DollarsPerLbActualN = 0;
    /// <summary>
    /// A zero or negative price prints as blank. On hectare farms the per-pound value times
    /// UnitConversion.LbsPerKg gives dollars per kilogram, printed with two decimals and grouping.
    /// </summary>
    public string DollarsPerLbActualNString
    {
        get
        {
            if (DollarsPerLbActualN <= 0)
            {
                return "";
            }
            else
            {
	            if (AreaUom is AreaUOMHectare)
                {
                    double pricePerKgActualN = DollarsPerLbActualN * UnitConversion.LbsPerKg;
                    return $"{pricePerKgActualN:#,##0.00}";
                }
                else
                {
                    return $"{DollarsPerLbActualN:#,##0.00}";
                }
            }
        }
            
        set { }
    }

    /// <summary>
    /// Must test the same conditions as DollarsPerLbActualNString, so a price never prints without
    /// its unit or the reverse; the P, K and S pairs below follow the same rule.
    /// </summary>
    public string DollarsPerLbActualNUnit
    {
        get
        {
            if (DollarsPerLbActualN <= 0)
            {
                return "";
            }
            else
            {
                if (AreaUom is AreaUOMHectare)
                {
                    return "$/kg Actual N";
                }
                else
                {
                    return "$/lb Actual N";
                }
            }
        }
            
        set { }
    }

    [XmlIgnore]
    public string ProductTonnesUnit = "";
    public string ProductTonnesStringLabel
    {
        get
        {
            return ProductTonnesUnit;
        }

        set { }
    }
    /// <summary>
    /// Leaves ProductTonnesString out of the XML when ProductTonnes is infinite, which a division
    /// by zero upstream would produce.
    /// </summary>
    public bool ShouldSerializeProductTonnesString()
    {
        return !Double.IsInfinity(ProductTonnes);
    }

    [XmlIgnore] 
    public double DollarsPerLbActualP = 0;
    /// <summary>
    /// Same rule as the N price: blank at zero or below, scaled by LbsPerKg on hectare farms.
    /// </summary>
    public string DollarsPerLbActualPString
    {
        get
        {
            if (DollarsPerLbActualP <= 0)
            {
                return "";
            }
            else
            {
                if (AreaUom is AreaUOMHectare)
                {
                    double pricePerKgActualP = this.DollarsPerLbActualP * UnitConversion.LbsPerKg;
                    return $"{pricePerKgActualP:#,##0.00}";
                }
                return $"{this.DollarsPerLbActualP:#,##0.00}";
            }
        }
            
        set { }
    }

    public string DollarsPerLbActualPUnit
    {
        get
        {
            if (DollarsPerLbActualP <= 0)
            {
                return "";
            }
            else
            {
                if (AreaUom is AreaUOMHectare)
                {
                    return "$/kg Actual P";
                }
                else
                {
                    return "$/lb Actual P";
                }
            }
        }

        set { }
    }

    [XmlIgnore] 
    public double DollarsPerLbActualK = 0;
    /// <summary>
    /// Same blank-or-convert rule as the N and P prices, for K.
    /// </summary>
    public string DollarsPerLbActualKString
    {
        get
        {
            if (DollarsPerLbActualK <= 0)
            {
                return "";
            }
            else
            {
                if (AreaUom is AreaUOMHectare)
                {
                    double pricePerKgActualK = this.DollarsPerLbActualK * UnitConversion.LbsPerKg;
                    return $"{pricePerKgActualK:#,##0.00}";
                }
                else
                {
                    return $"{this.DollarsPerLbActualK:#,##0.00}";
                }
            }
        }
            
        set { }
    }

    public string DollarsPerLbActualKUnit
    {
        get
        {
            if (DollarsPerLbActualK <= 0)
            {
                return "";
            }
            else
            {
                if (AreaUom is AreaUOMHectare)
                {
                    return "$/kg Actual K";
                }
                else
                {
                    return "$/lb Actual K";
                }
            }
        }

        set { }
    }

    [XmlIgnore] 
    public double DollarsPerLbActualS = 0;
    /// <summary>
    /// Same blank-or-convert rule, for S.
    /// </summary>
    public string DollarsPerLbActualSString
    {
        get
        {
            if (DollarsPerLbActualS <= 0)
            {
                return "";
            }
            else
            {
                if (AreaUom is AreaUOMHectare)
                {
                    double pricePerKgActualS = this.DollarsPerLbActualS * UnitConversion.LbsPerKg;
                    return $"{pricePerKgActualS:#,##0.00}";
                }
                return $"{this.DollarsPerLbActualS:#,##0.00}";
            }
        }
            
        set { }
    }

    public string DollarsPerLbActualSUnit
    {
        get
        {
            if (DollarsPerLbActualS <= 0)
            {
                return "";
            }
            else
            {
                if (AreaUom is AreaUOMHectare)
                {
                    return "$/kg Actual S";
                }
                else
                {
                    return "$/lb Actual S";
                }
            }
        }

        set { }
    }
}

/// <summary>
/// One blend application rate for a field, kept in CropFertilityPlanReportField.Blends and shown
/// through its Blend1 to Blend14 columns.
/// </summary>
public class CropFertilityPlanReportBlend
{
	public string Quantity = "";
	public string Unit = "";
	public int BlendIndex = 0;

	/// <summary>
	/// The quantity is already text; only the exact string "0" is blanked, so "0.0" still prints.
	/// "120" with unit "lbs/ac" gives "120 lbs/ac".
	/// </summary>
	public string BlendRate
	{
		get
		{
            if (string.Compare(this.Quantity, "0") == 0)
            {
                return "";
            }
            else
            {
                return this.Quantity + " " + this.Unit;
            }
        }
    }
}

[XmlType("Field")]
public class CropFertilityPlanReportField
{
	/// <summary>
	/// Leaves FarmAreaUOM and TotalNutrientQuantity null; TotalCostPerArea then falls to the acre
	/// branch, since null is not AreaUOMHectare.
	/// </summary>
	public CropFertilityPlanReportField()
	{
	}

	/// <summary>
	/// FarmAreaUOM has no setter, so this is its only assignment; the nutrient totals start in that
	/// unit's default weight unit.
	/// </summary>
	public CropFertilityPlanReportField(AreaUOM farmAreaUOM)
	{
		this.FarmAreaUOM = farmAreaUOM;
		this.TotalNutrientQuantity = new NutrientQuantitySet(this.FarmAreaUOM.DefaultWeightUnit);
	}

	public string FieldName { get; set; } = "";

	public string LandLocation { get; set; } = "";

	public string Crop { get; set; } = "";
	public string LastCrop { get; set; } = "";
	
	[XmlIgnore] 
	public AreaUOM FieldAreaUOM { get; set; } = new AreaUOMAcre();
	
	[XmlIgnore] 
	public double Acres = 0.0;
    /// <summary>
    /// Uses default double formatting, so 80.5 with unit "ac" gives "80.5 ac" and no unit gives
    /// "80.5".
    /// </summary>
    public string AcresWithUnit
    {
        get
        {
            if (this.AcresUnit != "")
            {
                return this.Acres.ToString() + " " + this.AcresUnit;
            }
            else
            {
                return this.Acres.ToString();
            }
        }
				
        set { }
    }

	[XmlIgnore]
	public string AcresUnit = "";

	[XmlIgnore]
	public NutrientQuantitySet TotalNutrientQuantity;
	
	[XmlIgnore]
	public NPKS_lbsPerAcre TotalNPKS = new NPKS_lbsPerAcre();

	/// <summary>
	/// Holds the field's cost per acre; TotalCostPerArea and FieldTotalCost both read its Value.
	/// </summary>
	[XmlIgnore]
	public CostPerAcre totalPricePerAcreForField = new CostPerAcre();

	/// <summary>
	/// Blend rates in column order; index 0 feeds Blend1.
	/// </summary>
	[XmlIgnore]
	public List<CropFertilityPlanReportBlend> Blends = new List<CropFertilityPlanReportBlend>();

	public string NPKS
	{
		get
		{
            return GetNPKS();
        }

		set {}
	}
	
	[XmlIgnore]
	public AreaUOM FarmAreaUOM { get; }
    
	/// <summary>
	/// The stored rate is per acre; for hectare farms it is multiplied by 2.4710538146717 and
	/// labelled "ha", so 20 $/ac prints "49.42 $/ha". A zero result prints as blank.
	/// </summary>
	public string TotalCostPerArea
	{
		get
		{
			double outputTotalPriceAcre = this.totalPricePerAcreForField.Value;
			string outputPriceAcre = "ac";
			if (this.FarmAreaUOM is AreaUOMHectare)
			{
				outputTotalPriceAcre = this.totalPricePerAcreForField.Value * 2.4710538146717;
				outputPriceAcre = "ha";
			}

			if (outputTotalPriceAcre == 0.0)
			{
				return "";
			}
			else
			{
				return outputTotalPriceAcre.ToString("0.00") + " $/" + outputPriceAcre;
			}

		}

		set { }
	}

	/// <summary>
	/// Acres is measured in FieldAreaUOM; this expresses it in the farm's unit so costs add up
	/// across fields.
	/// </summary>
	private Area AreaInFarmUOM()
	{
        return new Area(Acres, FieldAreaUOM)
            .ConvertTo(FarmAreaUOM);
    }

	/// <summary>
	/// The rate is always tagged per acre, whatever the farm unit, and multiplied by the field's
	/// area in the farm unit; the product's Value is the field's total cost.
	/// </summary>
	public double FieldTotalCost()
	{
        var area = AreaInFarmUOM();
        var unitPerArea = new UnitsPerArea(totalPricePerAcreForField.Value, new AreaUOMAcre()) * area;

		return unitPerArea.Value;
    }

    public string FieldTotalCostString
    {
        get
        {
			var totalFieldCost = FieldTotalCost();
			// The negated test blanks zero, negative and NaN results alike; 1234.6 prints "$
			// 1,234.6" rounded to "$ 1,235".
			if (!(totalFieldCost > 0))
            {
                return "";
            }
            else
            {
                return $"$ {totalFieldCost:#,0}";
            }
        }

        set { }
    }

    private string GetNPKS()
	{
		// An all-zero analysis prints as blank instead of "0-0-0-0"; any other text, including
		// micronutrients, is kept.
		string reportNPKS = NutrientQuantitySet_ToString.NPKSWithMicroNutrientsString(this.TotalNutrientQuantity);
		if (string.Compare(reportNPKS, "0-0-0-0") == 0)
		{
			reportNPKS = "";
		}

		return reportNPKS;
    }

    /// <summary>
    /// Blend1 to Blend14 are fixed report columns: BlendN returns the rate at index N-1, or blank
    /// when the field has fewer blends. Blends past the fourteenth have no column.
    /// </summary>
    public string Blend1
    {
        get
        {
            if (Blends.Count>0)
            {
                return Blends[0].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend2
    {
        get
        {
            if (Blends.Count>1)
            {
                return Blends[1].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend3
    {
        get
        {
            if (Blends.Count>2)
            {
                return Blends[2].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend4
    {
        get
        {
            if (Blends.Count>3)
            {
                return Blends[3].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend5
    {
        get
        {
            if (Blends.Count>4)
            {
                return Blends[4].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend6
    {
        get
        {
            if (Blends.Count>5)
            {
                return Blends[5].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend7
    {
        get
        {
            if (Blends.Count>6)
            {
                return Blends[6].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend8
    {
        get
        {
            if (Blends.Count>7)
            {
                return Blends[7].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend9
    {
        get
        {
            if (Blends.Count>8)
            {
                return Blends[8].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend10
    {
        get
        {
            if (Blends.Count>9)
            {
                return Blends[9].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend11
    {
        get
        {
            if (Blends.Count>10)
            {
                return Blends[10].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend12
    {
        get
        {
            if (Blends.Count>11)
            {
                return Blends[11].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend13
    {
        get
        {
            if (Blends.Count>12)
            {
                return Blends[12].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }

	public string Blend14
    {
        get
        {
            if (Blends.Count>13)
            {
                return Blends[13].BlendRate;
            }
            else
            {
                return "";
            }
        }
        set { }
    }
}

[XmlType("ReportFooter")]
public class CropFertilityPlanReportFooter
{
    public string ReportDate { get; set; } = "";
    public string ConsultantInfoLine1 { get; set; } = "";
    public string ConsultantInfoLine2 { get; set; } = "";
}

[XmlType("ReportHeader")]
public class CropFertilityPlanReportHeader
{
    public string ConsultantLogo { get; set; } = "";
    public string FarmName { get; set; } = "";
    public string Date { get; set; } = "";
    public string ConsultantInfoLine1 { get; set; } = "";
    public string ConsultantInfoLine2 { get; set; } = "";
}

/// <summary>
/// Root of the fertility plan report; the XmlType names the root element type "Report".
/// </summary>
[XmlType("Report")]
public class CropFertilityPlanReportXML : GenericReport
{
    #region Public Properties
	
	/// <summary>
	/// Farm-wide totals are kept raw and reach the XML only through the formatted string properties
	/// below.
	/// </summary>
	[XmlIgnore]
	public double TotalFarmProjectedCost = 0;

	[XmlIgnore]
	public double TotalFarmProjectedAvgCost = 0;

	[XmlIgnore]
	public double TotalAcres = 0;
	
    public CropFertilityPlanReportHeader ReportHeader { get; set; } = new ();
    public CropFertilityPlanReportFooter ReportFooter { get; set; } = new ();
    public string FertilityPlanTitle { get; set; } = "";
    public List<CropFertilityPlanReportField> Fields { get; set; } = new ();

	/// <summary>
	/// Every blend total computed for the plan; only those passing the BlendTotals filter are
	/// serialized.
	/// </summary>
	[XmlIgnore]
    public List<CropFertilityPlanBlendTotal> AllBlendTotals = new ();
    /// <summary>
    /// Builds a new filtered list on each read, keeping blends with at least one fertilizer, so
    /// adding to the returned list does not change AllBlendTotals.
    /// </summary>
    public List<CropFertilityPlanBlendTotal> BlendTotals
    {
        get
        {
            return AllBlendTotals
                .Where(t=>t.FertilizerCount >=1)
                .ToList();
        }
        set {}
    }
	
    public List<CropFertilityPlanProductTotal> ProductTotals { get; set; } = new();
    public List<CropFertilityPlanAcresTotal> AcreTotals { get; set; } = new();
    public List<CropFertilityPlanCropTotal> CropTotals { get; set; } = new();

    /// <summary>
    /// Grouped with no decimals: 12345.6 gives "$ 12,346".
    /// </summary>
    public string TotalFarmProjectedCostString
    {
        get
        {
            return "$ " + $"{this.TotalFarmProjectedCost:0,0}";
        }
            
        set { }
    }
    
    public string TotalFarmProjectedAvgCostString
    {
        get
        {
            return "$ " + this.TotalFarmProjectedAvgCost.ToString("0.00");
        }
            
        set { }
    }

    /// <summary>
    /// Rounded with no grouping: 1234.6 gives "1235".
    /// </summary>
    public string TotalAcresString
    {
        get
        {
            return this.TotalAcres.ToString("0");
        }
            
        set { }
    }
    
    /// <summary>
    /// Labels default to acres; a hectare farm needs these set to match.
    /// </summary>
    public string AcresUnit { get; set; } = "Acres";
    public string AcresUnitShort { get; set; } = "ac";
    public string TotalNPKSUnit { get; set; } = "lbs/ac";

    #endregion
    
    /// <summary>
    /// No XSL file name is given and xslIsGenerated is set to true, unlike the harvesting report,
    /// which registers an XSL resource.
    /// </summary>
    public CropFertilityPlanReportXML():base()
    {
        xslFileName = "";
        ReportName = "FertilityPlanReport";
        this.xslIsGenerated = true;
    }
    
    /// <summary>
    /// Serializes through the base SerializeObject with this concrete type so all the report's
    /// members are included.
    /// </summary>
    public override string toXML()
    {
        return SerializeObject(typeof(CropFertilityPlanReportXML));
    }
    
    /// <summary>
    /// Runtime link to the plan the report was built from; not serialized.
    /// </summary>
    [XmlIgnore]
    public IFertilityPlan fertilityPlan;
}
