// Collection of ProductPriceEntry objects for selling price lookups by product.
namespace CropRecordsPCL.Models
{
    public class ProductPriceEntries
    {
        // Generic per-product selling price lookup keyed by product ID.
        private readonly Dictionary<Guid, ProductPriceEntry> _prices = new();

        // Blends whose price has been explicitly cleared.
        private readonly HashSet<Guid> _clearedBlendIds = new();

        /// <summary>
        /// Blends whose price has been explicitly cleared.
        /// </summary>
        public IReadOnlySet<Guid> ClearedBlendIds => _clearedBlendIds;

        /// <summary>
        /// Clears the price of a blend entry, if there is one, and records the blend as cleared.
        /// </summary>
        public void ClearBlendPrice(Guid blendId)
        {
            // Only a stored BlendPriceEntry has its price nulled, but the ID is recorded as
            // cleared whether or not any entry exists, so a later lookup can tell "cleared" apart
            // from "never set".
            if (_prices.TryGetValue(blendId, out var entry) && entry is BlendPriceEntry blendEntry)
                blendEntry.Price = null;
            _clearedBlendIds.Add(blendId);
        }

        // Returns the fertilizer price entry for this fertilizer ID, creating a blank one keyed on the fertilizer if we don't have one yet.
        public ProductPriceEntry GetOrCreateFertilizerPrice(Guid fertilizerId)
        {
            // Any existing entry is returned as it stands, even a BlendPriceEntry, so a blend and
            // a fertilizer sharing an ID share one entry.
            if (_prices.TryGetValue(fertilizerId, out var existing))
                return existing;

            // A new entry has no price (Price is null) and defaults to $/tonne until a price is
            // set.
            var entry = new ProductPriceEntry
            {
                PriceUnit = IProductPrice_Manager.DollarsPerTonneDescription
            };

            _prices[fertilizerId] = entry;
            return entry;
        }

        // Returns the blend price entry for this blend ID, creating a blank one keyed on the blend if we don't have one yet.
        public BlendPriceEntry GetOrCreateBlendPrice(Guid blendId)
        {
            // An existing plain ProductPriceEntry under this ID is not returned; it is replaced
            // below by a new blend entry, which drops its price.
            if (_prices.TryGetValue(blendId, out var existing) && existing is BlendPriceEntry existingBlend)
                return existingBlend;

            var entry = new BlendPriceEntry
            {
                PriceUnit = IProductPrice_Manager.DollarsPerTonneDescription
            };

            // Overwrites whatever was stored under this ID, so a fertilizer entry with the same ID
            // is lost.
            _prices[blendId] = entry;
            return entry;
        }

        // Updates (or adds) the selling price for a fertilizer, along with the unit you entered it in.
        public void SetFertilizerPrice(Guid fertilizerId, double price, string priceUnit)
        {
            // The existing entry is updated in place, so callers holding a reference from
            // GetOrCreateFertilizerPrice see the new price.
            if (_prices.TryGetValue(fertilizerId, out var existing))
            {
                existing.Price = price;
                existing.PriceUnit = priceUnit;
                return;
            }

            _prices[fertilizerId] = new ProductPriceEntry
            {
                Price = price,
                PriceUnit = priceUnit
            };
        }

        // Updates (or adds) the selling price for a blend, along with the unit you entered it in.
        public void SetBlendPrice(Guid blendId, double price, string priceUnit)
        {
            // Only a stored blend entry is updated in place; a plain entry under the same ID falls
            // through and is replaced.
            if (_prices.TryGetValue(blendId, out var existing) && existing is BlendPriceEntry existingBlend)
            {
                existingBlend.Price = price;
                existingBlend.PriceUnit = priceUnit;
                return;
            }

            _prices[blendId] = new BlendPriceEntry
            {
                Price = price,
                PriceUnit = priceUnit
            };
        }

        /// <summary>
        /// Returns the price entry for the product, or null when the product isn't present.
        /// </summary>
        public ProductPriceEntry? Get(Guid productId)
        {
            // An entry that exists with a null Price is still returned; null here means only that
            // no entry exists.
            if (!_prices.TryGetValue(productId, out var entry))
                return null;

            return entry;
        }

        // All entries that currently have a selling price.
        public IEnumerable<KeyValuePair<Guid, ProductPriceEntry>> WithPrices => _prices.Where(kv => kv.Value.Price != null);

        // Only the fertilizers that currently have a selling price.
        public IEnumerable<KeyValuePair<Guid, ProductPriceEntry>> WithFertilizerPrices => _prices.Where(kv => kv.Value is not BlendPriceEntry && kv.Value.Price != null);

        // Only the blends that currently have a selling price, as BlendPriceEntry.
        public IEnumerable<KeyValuePair<Guid, BlendPriceEntry>> WithBlendPrices =>
            _prices
                .Where(kv => kv.Value is BlendPriceEntry blend && blend.Price != null)
                .Select(kv => new KeyValuePair<Guid, BlendPriceEntry>(kv.Key, (BlendPriceEntry)kv.Value));
    }
}
