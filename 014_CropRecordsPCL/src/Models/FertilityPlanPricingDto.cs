/*
 * Carries fertility plan data between layers. FertilityPlanPricingDto holds product prices for a
 * date range. FertilityPlanProductsDto holds distinct fertilizer and blend IDs.
 * FertilityPlanSetRecordDto is one flattened row that joins a crop planting, a product, a rate and
 * two sort orders. Its constructors build it from saved link rows, bare IDs or a product item.
 * ToCropPlantingBlend, ToCropPlanting and ToBlend turn it back into new link DTOs, and the ApplyTo
 * overloads push its editable values onto existing ones. A row names a product when exactly one of
 * BlendID and FertilizerID is non-empty.
 */
namespace CropRecordsPCL.Models; 

public class FertilityPlanPricingDto {
    public DateTime PriceDateFrom { get; set; }
    public DateTime PriceDateTo { get; set; }
    public ProductPriceDto[] Prices { get; set; } = Array.Empty<ProductPriceDto>();
}

public class FertilityPlanProductsDto {
    /// <summary>
    /// HashSet keeps each ID once, so adding the same product twice leaves one entry.
    /// </summary>
    public HashSet<Guid> FertilizerIds { get; set; } = new();
    public HashSet<Guid> BlendIds { get; set; } = new();
}

public class FertilityPlanSetRecordDto {
    public Guid CropPlantingID { get; set; }
    public Guid BlendID { get; set; }
    public Guid FertilizerID { get; set; }
    /// <summary>
    /// Holds the FertilityPlanCropPlantingID of an existing link row. It is Guid.Empty when the row
    /// is built without a link.
    /// </summary>
    public Guid CropPlantingLink { get; set; }
    public string RateUnit { get; set; } = string.Empty;
    public double Rate { get; set; }
    public long CropPlantingSortOrder { get; set; }
    public long ProductSortOrder { get; set; }
    public double TotalQuantityOfProduct { get; set; }
    public string TotalQuantityUnit { get; set; } = string.Empty;

    public string ApplicationPeriod { get; set; } = string.Empty;

    // ReSharper disable once UnusedMember.Global
    public FertilityPlanSetRecordDto() {
        // Required for deserialization
    }

    /// <summary>
    /// Rate, quantity, units and period come from the saved planting blend, and crop order comes
    /// from plantingLink. The product order comes from blendLink rather than
    /// plantingBlend.SortOrder.
    /// </summary>
    public FertilityPlanSetRecordDto(
        IFertilityPlanCropPlantingBlendProperties plantingBlend,
        IFertilityPlanCropPlantingProperties plantingLink,
        IFertilityPlanBlendProperties blendLink
    ) {
        CropPlantingLink = plantingBlend.FertilityPlanCropPlantingID;
        CropPlantingID = plantingLink.CropPlantingID;
        BlendID = plantingBlend.BlendID;
        FertilizerID = plantingBlend.FertilizerID;
        Rate = plantingBlend.Rate;
        RateUnit = plantingBlend.RateUnit;
        CropPlantingSortOrder = plantingLink.SortOrder;
        ProductSortOrder = blendLink.SortOrder;
        TotalQuantityOfProduct = plantingBlend.TotalQuantityOfProduct;
        TotalQuantityUnit = plantingBlend.TotalQuantityUnit;
        ApplicationPeriod = plantingBlend.ApplicationPeriod;
    }

    /// <summary>
    /// Used for a plan product placed on a planting that has no blend row yet. Rate and quantity
    /// are zero with empty units, and the period comes from the plan blend.
    /// </summary>
    public FertilityPlanSetRecordDto(
        IFertilityPlanBlendProperties blendLink,
        IFertilityPlanCropPlantingProperties plantingLink
    ) {
        CropPlantingLink = plantingLink.FertilityPlanCropPlantingID;
        CropPlantingID = plantingLink.CropPlantingID;
        BlendID = blendLink.BlendID;
        FertilizerID = blendLink.FertilizerID;
        Rate = 0;
        RateUnit = string.Empty;
        CropPlantingSortOrder = plantingLink.SortOrder;
        ProductSortOrder = blendLink.SortOrder;
        TotalQuantityOfProduct = 0;
        TotalQuantityUnit = string.Empty;
        ApplicationPeriod = blendLink.ApplicationPeriod;
    }

    /// <summary>
    /// Used for a crop planting not yet linked to the plan. The link is left empty, and the crop
    /// sort order defaults to 0.
    /// </summary>
    public FertilityPlanSetRecordDto(
        IFertilityPlanBlendProperties blendLink,
        ICropPlantingProperties cropPlanting,
        long cropPlantingSortOrder = 0L
    ) {
        CropPlantingLink = Guid.Empty;
        CropPlantingID = cropPlanting.CropPlantingID;
        BlendID = blendLink.BlendID;
        FertilizerID = blendLink.FertilizerID;
        Rate = 0;
        RateUnit = string.Empty;
        CropPlantingSortOrder = cropPlantingSortOrder;
        ProductSortOrder = blendLink.SortOrder;
        TotalQuantityOfProduct = 0;
        TotalQuantityUnit = string.Empty;
        ApplicationPeriod = blendLink.ApplicationPeriod;
    }

    public FertilityPlanSetRecordDto(
        Guid cropPlantingId,
        Guid fertilizerId,
        Guid blendId,
        long cropPlantingSortOrder,
        long productSortOrder
    ) {
        CropPlantingLink = Guid.Empty;
        CropPlantingID = cropPlantingId;
        BlendID = blendId;
        FertilizerID = fertilizerId;
        Rate = 0;
        RateUnit = string.Empty;
        CropPlantingSortOrder = cropPlantingSortOrder;
        ProductSortOrder = productSortOrder;
        TotalQuantityOfProduct = 0;
        TotalQuantityUnit = string.Empty;
        ApplicationPeriod = string.Empty;
    }

    /// <summary>
    /// Puts item.Id in the fertilizer or blend slot by the item's kind. An item that reports
    /// neither kind leaves both empty, and the row then names no product.
    /// </summary>
    public FertilityPlanSetRecordDto(
        ProductItemDto item,
        Guid cropPlantingId,
        long cropPlantingSortOrder,
        long productSortOrder
    ) : this(
        cropPlantingId,
        item.IsFertilizer() ? item.Id : Guid.Empty,
        item.IsBlend() ? item.Id : Guid.Empty,
        cropPlantingSortOrder,
        productSortOrder
    ) {
    }

    public FertilityPlanSetRecordDto(
        Guid cropPlantingId
    ) {
        CropPlantingLink = Guid.Empty;
        CropPlantingID = cropPlantingId;
        BlendID = Guid.Empty;
        FertilizerID = Guid.Empty;
        Rate = 0;
        RateUnit = string.Empty;
        // The current UTC tick count is larger for a row created later, so such a row gets a
        // larger crop sort order.
        CropPlantingSortOrder = System.DateTime.UtcNow.Ticks;
        ProductSortOrder = 0;
        TotalQuantityOfProduct = 0;
        TotalQuantityUnit = string.Empty;
        ApplicationPeriod = string.Empty;
    }

    public FertilityPlanSetRecordDto(
        IFertilityPlanCropPlantingProperties plantingLink
    ) {
        CropPlantingLink = plantingLink.FertilityPlanCropPlantingID;
        CropPlantingID = plantingLink.CropPlantingID;
        BlendID = Guid.Empty;
        FertilizerID = Guid.Empty;
        Rate = 0;
        RateUnit = string.Empty;
        CropPlantingSortOrder = plantingLink.SortOrder;
        ProductSortOrder = 0;
        TotalQuantityOfProduct = 0;
        TotalQuantityUnit = string.Empty;
        ApplicationPeriod = string.Empty;
    }

    /// <summary>
    /// The new row's own ID is left empty. Its link ID comes from the caller, not from
    /// CropPlantingLink, and SortOrder takes ProductSortOrder.
    /// </summary>
    public FertilityPlanCropPlantingBlendDto ToCropPlantingBlend(
        Guid fertilityPlanCropPlantingID
    ) => new() {
        FertilityPlanCropPlantingBlendID = Guid.Empty,
        BlendID = BlendID,
        FertilityPlanCropPlantingID = fertilityPlanCropPlantingID,
        FertilizerID = FertilizerID,
        ApplicationPeriod = ApplicationPeriod,
        Rate = Rate,
        RateUnit = RateUnit,
        SortOrder = ProductSortOrder,
        TotalQuantityOfProduct = TotalQuantityOfProduct,
        TotalQuantityUnit = TotalQuantityUnit
    };

    /// <summary>
    /// Overwrites only the six editable values and leaves the IDs and links on the target
    /// untouched.
    /// </summary>
    public void ApplyTo(IFertilityPlanCropPlantingBlendProperties plantingBlend) {
        plantingBlend.SortOrder = ProductSortOrder;
        plantingBlend.Rate = Rate;
        plantingBlend.RateUnit = RateUnit;
        plantingBlend.TotalQuantityOfProduct = TotalQuantityOfProduct;
        plantingBlend.TotalQuantityUnit = TotalQuantityUnit;
        plantingBlend.ApplicationPeriod = ApplicationPeriod;
    }

    /// <summary>
    /// The link ID is empty and Deleted is false.
    /// </summary>
    public FertilityPlanCropPlantingDto ToCropPlanting(Guid fertilityPlanID) => new() {
        CropPlantingID = CropPlantingID,
        FertilityPlanCropPlantingID = Guid.Empty,
        FertilityPlanID = fertilityPlanID,
        SortOrder = CropPlantingSortOrder,
        Deleted = false
    };

    /// <summary>
    /// Only the sort order is copied; the IDs stay as they are.
    /// </summary>
    public void ApplyTo(IFertilityPlanCropPlantingProperties planting) {
        planting.SortOrder = CropPlantingSortOrder;
    }

    /// <summary>
    /// The plan blend ID is left empty, and the product IDs, period and order come from this row.
    /// </summary>
    public FertilityPlanBlendDto ToBlend(Guid fertilityPlanID) => new() {
        ApplicationPeriod = ApplicationPeriod,
        BlendID = BlendID,
        FertilityPlanBlendID = Guid.Empty,
        FertilityPlanID = fertilityPlanID,
        FertilizerID = FertilizerID,
        SortOrder = ProductSortOrder
    };

    public void ApplyTo(IFertilityPlanBlendProperties blend) {
        blend.SortOrder = ProductSortOrder;
    }

    public bool IsForFertilizer() => FertilizerID != Guid.Empty && BlendID == Guid.Empty;
    public bool IsForBlend() => BlendID != Guid.Empty && FertilizerID == Guid.Empty;

    /// <summary>
    /// Joins both IDs, so rows for the same product share one key whatever their crop planting. A
    /// fertilizer row has an all-zero Guid before the separator.
    /// </summary>
    public string ProductKey => $"{BlendID}::{FertilizerID}";

    /// <summary>
    /// Label and the descriptions always come from ProductItemDto.Unknown. For example, a row with
    /// only FertilizerID set gets that ID and the type name IFertilizerProperties. A row naming no
    /// product, or both products, takes Unknown's Id and Type.
    /// </summary>
    public ProductItemDto ToOrphanedItemDto() {
        var unknown = ProductItemDto.Unknown;

        return new ProductItemDto {
            Id = IsForBlend() ? BlendID : ( IsForFertilizer() ? FertilizerID : unknown.Id ),
            Label = unknown.Label,
            Description = unknown.Description,
            ShortDescription = unknown.ShortDescription,
            Type = IsForBlend()
                ? nameof(IBlendProperties)
                : ( IsForFertilizer() ? nameof(IFertilizerProperties) : unknown.Type )
        };
    }

    // ReSharper disable once UnusedMember.Global
    public bool IsMatch(ProductItemDto item) {
        // True only when both sides agree on the product kind and the matching ID is equal.
        return ( IsForFertilizer() && item.IsFertilizer() && FertilizerID == item.Id ) ||
               ( IsForBlend() && item.IsBlend() && BlendID == item.Id );
    }
}
