/*
 * Turns a fertilizer product total or a blend total into the display strings of one product
 * summary table row. Large quantities are shortened to whole numbers, and price and price unit are
 * left blank when no price is given.
 */
using CropRecordsPCL.Models;
using System;
using System.ComponentModel;
using System.Xml.Serialization;


namespace CropRecordsPCL.Reports;

public class ProductSummaryTableRowXML
{
    public string Description          { get; set; }
    public string QuantityString       { get; set; }
    public string QuantityUnit         { get; set; }
    public string BulkAppliedString    { get; set; }
    public string BulkAppliedUnit      { get; set; }
    public string Price                { get; set; }
    public string PriceUnit            { get; set; }
    public Guid   ProductID            { get; set; }
    
    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create rows when reading XML.
    /// </summary>
    public ProductSummaryTableRowXML() { }
    public ProductSummaryTableRowXML(CropFertilityPlanProductTotal total, IFarm farm)
    {
        ProductID           = total.FertilizerID;
        Description         = total.ProductDescription;
        QuantityString      = DisplayQuantity(total.ProductQuantityString);
        QuantityUnit        = total.ProductQuantityUnitString;
        BulkAppliedString   = DisplayQuantity(total.ProductTonnesString);
        BulkAppliedUnit     = total.ProductTonnesStringLabel;
        // A product price of exactly "$ " means no price, and the unit is then blanked as well.
        Price               = total.ProductPrice1 == "$ " ? "" : total.ProductPrice1;
        PriceUnit           = Price == "" ? "" : total.ProductPriceUnit1;
    }
    public ProductSummaryTableRowXML(CropFertilityPlanBlendTotal total, IFarm farm)
    {
        ProductID           = total.BlendID;
        Description         = total.BlendDescription;
        QuantityString      = DisplayQuantity(total.BlendQuantityString);
        QuantityUnit        = total.BlendQuantityUnit;
        BulkAppliedString   = DisplayQuantity(total.BlendTonnesString);
        BulkAppliedUnit     = total.BlendTonnesStringLabel;
        // Blend prices come without a currency sign, so "$ " is prepended, and "0.00" counts as no
        // price.
        Price               = total.BlendPrice1 == "0.00" ? "" : "$ " + total.BlendPrice1;
        PriceUnit           = Price == "" ? "" : total.BlendPriceUnit1;
    }
    /// <summary>
    /// Keeps the decimals only when the part before the first '.' has at most two characters, so
    /// "12.5" stays as it is and "123.45" becomes "123". Text with no '.' comes back unchanged.
    /// </summary>
    private string DisplayQuantity(string inputQuantity)
    {
        string[] tempSplitQuantityBySize    = inputQuantity.Split(".");
        if( tempSplitQuantityBySize[0].Length <= 2)
            return inputQuantity;
        else
            return tempSplitQuantityBySize[0];
    }
}
