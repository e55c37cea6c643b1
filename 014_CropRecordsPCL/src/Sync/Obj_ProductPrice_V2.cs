/*
 * Carries one synced product price row: product, price list, price, list price, discount, unit,
 * validity window, and category and group text. Price, Discount and ListPrice are held as strings,
 * not numbers. Opt-in serialization writes only JsonProperty members, so RowID, an alias of
 * ProductPriceID, stays out of the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_ProductPrice_V2 : ISyncObject
    {
        public Obj_ProductPrice_V2() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            ProductPriceID = System.Guid.Empty;
            ProductID = System.Guid.Empty;
            PriceUnit = "";
            PriceListID = System.Guid.Empty;
            // Property initializers run before this constructor body, so Price, Discount and
            // ListPrice end up "0", not the "" their initializers give.
            Price = "0";
            // Reads the clock once so DateFrom and DateTo fall on the same UTC day; two separate
            // reads could straddle midnight.
            var dateToUse = DateTime.UtcNow;
            DateFrom = new DateTime(dateToUse.Year, dateToUse.Month, dateToUse.Day, 0, 0, 0, DateTimeKind.Utc);
            // For example, if UtcNow is 14:30:12.5 on some day, DateFrom is 00:00:00 and DateTo is
            // 23:59:59 of that day, both in UTC, so the default range covers the whole day to the
            // second.
            DateTo = new DateTime(dateToUse.Year, dateToUse.Month, dateToUse.Day, 23, 59, 59, DateTimeKind.Utc);
            Description = "";
            Discount = "0";
            ListPrice = "0";
            ProductCategory = "";
            // Defaults to true, and JSON without CalculatePrice leaves it true.
            CalculatePrice = true;
            DateFromMode = "";
            DateToMode = "";
            ProductGroup = "";
        }

        #region ProductPrice Table
        [JsonProperty]
        public Guid ProductPriceID { get; set; } = Guid.Empty;

        public Guid RowID
        {
            set
            {
                ProductPriceID = value;
            }
            get
            {
                return ProductPriceID;
            }
        }

        [JsonProperty]
        public Guid ProductID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string PriceUnit { get; set; } = "";

        [JsonProperty]
        public string Description { get; set; } = "";

        [JsonProperty]
        public string Price { get; set; } = "";

        [JsonProperty]
        public DateTime DateFrom { get; set; }

        [JsonProperty]
        public DateTime DateTo { get; set; }

        [JsonProperty]
        public string DateFromMode { get; set; } = "";

        [JsonProperty]
        public string DateToMode { get; set; } = "";

        [JsonProperty]
        public Guid PriceListID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Discount { get; set; } = "";

        [JsonProperty]
        public string ListPrice { get; set; } = "";

        [JsonProperty]
        public string ProductCategory { get; set; } = "";

        [JsonProperty]
        public bool CalculatePrice { get; set; }

        [JsonProperty]
        public string ProductGroup { get; set; } = "";
        #endregion
    }
}
