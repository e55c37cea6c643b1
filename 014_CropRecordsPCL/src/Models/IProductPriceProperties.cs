/*
 * A product's price on a price list, holding the list price, discount and price, the price unit,
 * the product category and group, and a CalculatePrice flag. It also has a DateFrom and a DateTo,
 * each paired with a mode string.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IProductPriceProperties
    {
        bool CalculatePrice { get; set; }
        DateTime DateFrom { get; set; }
        string DateFromMode { get; set; }
        DateTime DateTo { get; set; }
        string DateToMode { get; set; }
        string Description { get; set; }
        double Discount { get; set; }
        double ListPrice { get; set; }
        double Price { get; set; }
        Guid PriceListID { get; set; }
        string PriceUnit { get; set; }
        string ProductCategory { get; set; }
        string ProductGroup { get; set; }
        Guid ProductID { get; set; }
        Guid ProductPriceID { get; set; }
    }
}
