/*
 * Carries one product price entry as opt-in JSON for sync: product and price list links, unit,
 * description, price, list price, discount, category, a calculate flag and a validity window with
 * mode strings. RowID forwards to ProductPriceID and is not serialized. The constructor sets every
 * property, so a fresh entry has zeroed amounts and a window covering the current UTC day.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_ProductPrice_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return ProductPriceID; }
            set { ProductPriceID = value; }
        }

        [JsonProperty]
        public Guid ProductPriceID { get; set; }

        [JsonProperty]
        public Guid ProductID { get; set; }

        [JsonProperty]
        public string PriceUnit { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        /// <summary>
        /// Price, Discount and ListPrice are strings, not numbers; they start as "0", and nothing
        /// here parses or recalculates them.
        /// </summary>
        [JsonProperty]
        public string Price { get; set; }

        [JsonProperty]
        public DateTime DateFrom { get; set; }

        [JsonProperty]
        public DateTime DateTo { get; set; }

        [JsonProperty]
        public string DateFromMode { get; set; }

        [JsonProperty]
        public string DateToMode { get; set; }        

        [JsonProperty]
        public Guid PriceListID { get; set; }

        [JsonProperty]
        public string Discount { get; set; }

        [JsonProperty]
        public string ListPrice { get; set; }

        [JsonProperty]
        public string ProductCategory { get; set; }

        /// <summary>
        /// Starts true in the constructor; this class does not itself derive Price from ListPrice
        /// and Discount.
        /// </summary>
        [JsonProperty]
        public bool CalculatePrice { get; set; }

        public Obj_ProductPrice_V1()
        {
            ProductPriceID = Guid.Empty;
            ProductID = Guid.Empty;
            PriceUnit = "";
            PriceListID = Guid.Empty;
            Price = "0";
            // The clock is read once so both bounds fall on the same day; reading UtcNow twice
            // could straddle midnight and give bounds on different days.
            DateTime today = System.DateTime.UtcNow;
            // With a UTC clock reading of 14:30, DateFrom becomes 00:00:00 of that day and DateTo
            // 23:59:59 of the same day; DateTimeKind.Utc keeps the values marked as UTC.
            DateFrom = new DateTime(today.Year, today.Month, today.Day,0,0,0,
                DateTimeKind.Utc);
            DateTo = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59,
                DateTimeKind.Utc);
            Description = "";
            Discount = "0";
            ListPrice = "0";
            ProductCategory = "";
            CalculatePrice = true;
            // The mode strings start empty; this class does not read them when setting DateFrom
            // and DateTo.
            DateFromMode = "";
            DateToMode = "";
        }
    }
}
