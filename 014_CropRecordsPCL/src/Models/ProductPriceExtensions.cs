
namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Extension methods for <see cref="IProductPriceProperties"/> that
    /// convert or copy price data to and from the
    /// <see cref="ProductPriceDto"/> representation.
    /// </summary>
    public static class ProductPriceExtensions
    {
        /// <summary>
        /// Returns a snapshot <see cref="ProductPriceDto"/> containing the
        /// current state of this scalar property provider.
        /// </summary>
        public static ProductPriceDto ToDto(this IProductPriceProperties that)
        {
            // Copies ProductPriceID too, unlike FromDto, which copies it only when includeId is
            // true.
            return new ProductPriceDto
            {
                CalculatePrice = that.CalculatePrice,
                DateFrom = that.DateFrom,
                DateFromMode = that.DateFromMode,
                DateTo = that.DateTo,
                DateToMode = that.DateToMode,
                Description = that.Description,
                Discount = that.Discount,
                ListPrice = that.ListPrice,
                Price = that.Price,
                PriceListID = that.PriceListID,
                PriceUnit = that.PriceUnit,
                ProductCategory = that.ProductCategory,
                ProductGroup = that.ProductGroup,
                ProductID = that.ProductID,
                ProductPriceID = that.ProductPriceID,
            };
        }

        /// <summary>
        /// Copies all scalar property values from <paramref name="source"/> into
        /// this object. When <paramref name="includeId"/> is <c>true</c> the
        /// <c>ProductPriceID</c> is also copied; otherwise the existing ID on
        /// this object is preserved.
        /// </summary>
        public static void FromDto(this IProductPriceProperties that, IProductPriceProperties source, bool includeId = false)
        {
            that.CalculatePrice = source.CalculatePrice;
            that.DateFrom = source.DateFrom;
            that.DateFromMode = source.DateFromMode;
            that.DateTo = source.DateTo;
            that.DateToMode = source.DateToMode;
            that.Description = source.Description;
            that.Discount = source.Discount;
            that.ListPrice = source.ListPrice;
            that.Price = source.Price;
            that.PriceListID = source.PriceListID;
            that.PriceUnit = source.PriceUnit;
            that.ProductCategory = source.ProductCategory;
            that.ProductGroup = source.ProductGroup;
            that.ProductID = source.ProductID;

            // Without includeId the target keeps its own ID, so copying from another record does
            // not make the two records share an identity.
            if (includeId)
            {
                that.ProductPriceID = source.ProductPriceID;
            }
        }

        /// <summary>
        /// Chooses between two prices for the same product. When both have the same
        /// unit (or units of the same name) the lower price wins, ties going to
        /// <paramref name="price1"/>. When one unit is unknown, the other price wins.
        /// Otherwise the price of <paramref name="price1"/> is converted into the unit of
        /// <paramref name="price2"/>, and the lower price wins, ties going to
        /// <paramref name="price1"/>.
        /// </summary>
        public static IProductPriceProperties GetPreferredPriceForBlendCalculation(IProductPriceProperties price1, IProductPriceProperties price2)
        {
            // An exact string match skips unit parsing, so even two unknown units are compared
            // directly on price.
            if (price1.PriceUnit == price2.PriceUnit)
            {
                // The lower price wins and a tie goes to price1; for example 300 vs 300 returns
                // price1.
                return price1.Price <= price2.Price ? price1 : price2;
            }

            // Strips the "$/" prefix so the unit factory sees only the unit name, for example
            // "$/tonne" becomes "tonne".
            var unit1 = QuantityUnitFactory.FromString(price1.PriceUnit.Replace("$/", ""));
            var unit2 = QuantityUnitFactory.FromString(price2.PriceUnit.Replace("$/", ""));

            if (unit1.Name == unit2.Name)
            {
                return price1.Price <= price2.Price ? price1 : price2;
            }

            // With one unknown unit the two prices can't be compared, so the one with a known unit
            // wins; if both are unknown, price2 wins.
            if (unit1.Name == "Unknown")
            {
                return price2;
            }

            if (unit2.Name == "Unknown")
            {
                return price1;
            }

            var q1 = QuantityFactory.CreateQuantity(1, unit1);
            var q2 = QuantityFactory.CreateQuantity(price2.Price, unit2);

            // A price converts opposite to a quantity: one of price1's units is converted into
            // price2's unit, and price1 over that amount is price1 in price2's unit. The lower
            // price wins and a tie goes to price1, as above.
            var converted = QuantityManager.ConvertToNewUnits(q1, unit2);
            return price1.Price / converted.Value <= q2.Value ? price1 : price2;
        }
    }
}
