
namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A self-contained, transferable data object representing an individual
    /// product price record. Contains no GUI-specific or computed properties.
    /// </summary>
    public class ProductPriceDto : IProductPriceProperties
    {
        /// <summary>
        /// Holds plain copies of the IProductPriceProperties values. The string members have no
        /// default and stay null until assigned.
        /// </summary>
        public bool CalculatePrice { get; set; }
        public DateTime DateFrom { get; set; }
        public string DateFromMode { get; set; }
        public DateTime DateTo { get; set; }
        public string DateToMode { get; set; }
        public string Description { get; set; }
        public double Discount { get; set; }
        public double ListPrice { get; set; }
        public double Price { get; set; }
        public Guid PriceListID { get; set; }
        public string PriceUnit { get; set; }
        public string ProductCategory { get; set; }
        public string ProductGroup { get; set; }
        public Guid ProductID { get; set; }
        public Guid ProductPriceID { get; set; }
    }
}
