/*
 * Converts fertility plan crop-planting blend rows from their property interfaces into DTOs, and
 * copies DTO values back onto existing rows. The single-row overload copies the scalar fields. The
 * full-row overload nests a DTO for each of the six related records. The collection overload
 * flattens a sequence of joined rows into six collections, each de-duplicated by its own ID.
 * FertilityPlanFullCropPlantingBlendDto is the concrete holder for one joined row.
 */
using CropRecordsPCL.Nutrients;

namespace CropRecordsPCL.Models;

public static class FertilityPlanCropPlantingBlendExtensions {
    /// <summary>
    /// Copies all ten scalar fields, including the row's own ID, so the DTO keeps its identity.
    /// </summary>
    public static FertilityPlanCropPlantingBlendDto ToDto(this IFertilityPlanCropPlantingBlendProperties that) => new() {
        FertilityPlanCropPlantingBlendID = that.FertilityPlanCropPlantingBlendID
        ,
        BlendID = that.BlendID
        ,
        FertilityPlanCropPlantingID = that.FertilityPlanCropPlantingID
        ,
        FertilizerID = that.FertilizerID
        ,
        ApplicationPeriod = that.ApplicationPeriod
        ,
        Rate = that.Rate
        ,
        RateUnit = that.RateUnit
        ,
        SortOrder = that.SortOrder
        ,
        TotalQuantityUnit = that.TotalQuantityUnit
        ,
        TotalQuantityOfProduct = that.TotalQuantityOfProduct
    };

    /// <summary>
    /// Builds the full DTO from its parts. Blend and Fertilizer are copied only when set, so
    /// a missing one keeps the null set by the constructor.
    /// </summary>
    public static FertilityPlanFullCropPlantingBlendDto ToDto<
        TFertilityPlanBlend
        ,
        TBlend
        ,
        TFertilizer
        ,
        TFertilityPlanCropPlanting
        ,
        TCropPlanting
        ,
        TFertilityCropPlantingBlend
    >(this IFertilityPlanFullCropPlantingBlend<
        TFertilityPlanBlend
        ,
        TBlend
        ,
        TFertilizer
        ,
        TFertilityPlanCropPlanting
        ,
        TCropPlanting
        ,
        TFertilityCropPlantingBlend
    > that)
        where TFertilityPlanBlend : IFertilityPlanBlendProperties
        where TBlend : IBlendProperties
        where TFertilizer : IFertilizerProperties
        where TFertilityPlanCropPlanting : IFertilityPlanCropPlantingProperties
        where TCropPlanting : ICropPlantingProperties
        where TFertilityCropPlantingBlend : IFertilityPlanCropPlantingBlendProperties => new() {
        // Blend and Fertilizer may each be null, as in the collection overload.
        Blend = that.Blend != null ? that.Blend.ToDto() : null,
        Fertilizer = that.Fertilizer != null ? that.Fertilizer.ToDto() : null,
        CropPlanting = that.CropPlanting.ToDto(),
        FertilityPlanBlend = that.FertilityPlanBlend.ToDto(),
        FertilityPlanCropPlanting = that.FertilityPlanCropPlanting.ToDto(),
        FertilityPlanCropPlantingBlend = that.FertilityPlanCropPlantingBlend.ToDto()
    };

    /// <summary>
    /// Flattens joined rows that repeat shared parents. For example, three rows on one crop
    /// planting yield one CropPlantingDto and three blend rows. Empty input gives six empty
    /// collections. CropPlanting and the three plan-side parts are read without a null test, so
    /// every row must carry them.
    /// </summary>
    public static FertilityPlanCollectionsDto ToDto<
        TFertilityPlanBlend
        ,
        TBlend
        ,
        TFertilizer
        ,
        TFertilityPlanCropPlanting
        ,
        TCropPlanting
        ,
        TFertilityCropPlantingBlend
    >(this IEnumerable<IFertilityPlanFullCropPlantingBlend<
        TFertilityPlanBlend,
        TBlend,
        TFertilizer,
        TFertilityPlanCropPlanting,
        TCropPlanting,
        TFertilityCropPlantingBlend
    >> that)
        where TFertilityPlanBlend : IFertilityPlanBlendProperties
        where TBlend : IBlendProperties
        where TFertilizer : IFertilizerProperties
        where TFertilityPlanCropPlanting : IFertilityPlanCropPlantingProperties
        where TCropPlanting : ICropPlantingProperties
        where TFertilityCropPlantingBlend : IFertilityPlanCropPlantingBlendProperties {

        // Each dictionary is keyed by its entity's own ID, and that key is what removes repeats
        // across rows.
        var cropPlantings = new Dictionary<Guid, CropPlantingDto>();
        var blends = new Dictionary<Guid, BlendDto>();
        var fertilizers = new Dictionary<Guid, FertilizerDto>();

        var fertilityPlanCropPlantingBlends = new Dictionary<Guid, FertilityPlanCropPlantingBlendDto>();
        var fertilityPlanCropPlantings = new Dictionary<Guid, FertilityPlanCropPlantingDto>();
        var fertilityPlanBlends = new Dictionary<Guid, FertilityPlanBlendDto>();

        // The ContainsKey tests keep the DTO from the first row that has a given ID; later rows
        // with that ID are ignored even if their field values differ.
        foreach (var item in that) {
            if (!cropPlantings.ContainsKey(item.CropPlanting.CropPlantingID)) {
                cropPlantings[item.CropPlanting.CropPlantingID] = item.CropPlanting.ToDto();
            }
            // A row with a null Blend or Fertilizer adds nothing to that collection. A row for a
            // fertilizer therefore adds no BlendDto.
            if (item.Blend != null && !blends.ContainsKey(item.Blend.BlendID)) {
                blends[item.Blend.BlendID] = item.Blend.ToDto();
            }
            if (item.Fertilizer != null && !fertilizers.ContainsKey(item.Fertilizer.FertilizerID)) {
                fertilizers[item.Fertilizer.FertilizerID] = item.Fertilizer.ToDto();
            }

            if (!fertilityPlanCropPlantingBlends.ContainsKey(item.FertilityPlanCropPlantingBlend.FertilityPlanCropPlantingBlendID)) {
                fertilityPlanCropPlantingBlends[item.FertilityPlanCropPlantingBlend.FertilityPlanCropPlantingBlendID] = item.FertilityPlanCropPlantingBlend.ToDto();
            }
            if (!fertilityPlanCropPlantings.ContainsKey(item.FertilityPlanCropPlanting.FertilityPlanCropPlantingID)) {
                fertilityPlanCropPlantings[item.FertilityPlanCropPlanting.FertilityPlanCropPlantingID] = item.FertilityPlanCropPlanting.ToDto();
            }
            if (!fertilityPlanBlends.ContainsKey(item.FertilityPlanBlend.FertilityPlanBlendID)) {
                fertilityPlanBlends[item.FertilityPlanBlend.FertilityPlanBlendID] = item.FertilityPlanBlend.ToDto();
            }
        }

        // Each collection is the dictionary's Values view, holding one DTO per distinct ID.
        return new()
        {
            FertilityPlanCropPlantingBlends = fertilityPlanCropPlantingBlends.Values,
            FertilityPlanBlends = fertilityPlanBlends.Values,
            FertilityPlanCropPlantings = fertilityPlanCropPlantings.Values,
            CropPlantings = cropPlantings.Values,
            Blends = blends.Values,
            Fertilizers = fertilizers.Values,
        };

    }

    /// <summary>
    /// Copies the nine data fields. The row ID is copied only when includeId is true, so the
    /// default updates the target in place and keeps its identity.
    /// </summary>
    public static void FromDto(
        this IFertilityPlanCropPlantingBlendProperties that,
        IFertilityPlanCropPlantingBlendProperties source,
        bool includeId = false
    ) {
        that.BlendID = source.BlendID;
        that.FertilityPlanCropPlantingID = source.FertilityPlanCropPlantingID;
        that.FertilizerID = source.FertilizerID;
        that.ApplicationPeriod = source.ApplicationPeriod;
        that.Rate = source.Rate;
        that.RateUnit = source.RateUnit;
        that.SortOrder = source.SortOrder;
        that.TotalQuantityUnit = source.TotalQuantityUnit;
        that.TotalQuantityOfProduct = source.TotalQuantityOfProduct;
        if (includeId) {
            that.FertilityPlanCropPlantingBlendID = source.FertilityPlanCropPlantingBlendID;
        }
    }


    /// <summary>
    /// True only when id is non-empty, the row names a fertilizer and no blend, and the fertilizer
    /// matches. A row with both IDs set returns false here and in IsForBlend.
    /// </summary>
    public static bool IsForFertilizer(this IFertilityPlanCropPlantingBlendProperties target, Guid id) =>
        id != Guid.Empty &&
        target.FertilizerID != Guid.Empty &&
        target.BlendID == Guid.Empty &&
        target.FertilizerID == id;

    /// <summary>
    /// Mirror of IsForFertilizer. The row must name a blend and no fertilizer, and that blend must
    /// equal a non-empty id.
    /// </summary>
    public static bool IsForBlend(this IFertilityPlanCropPlantingBlendProperties target, Guid id) =>
        id != Guid.Empty &&
        target.BlendID != Guid.Empty &&
        target.FertilizerID == Guid.Empty &&
        target.BlendID == id;
}

/// <summary>
/// Implements the joined-row interface and both narrower views, so one instance can be read as a
/// full row, a plan blend or a crop planting pairing.
/// </summary>
public class FertilityPlanFullCropPlantingBlendDto :
    IFertilityPlanFullCropPlantingBlend<
        FertilityPlanBlendDto,
        BlendDto,
        FertilizerDto,
        FertilityPlanCropPlantingDto,
        CropPlantingDto,
        FertilityPlanCropPlantingBlendDto
    >,
    IFertilityPlanFullBlend<FertilityPlanBlendDto, BlendDto, FertilizerDto>,
    IFertilityPlanFullCropPlanting<FertilityPlanCropPlantingDto, CropPlantingDto> {
    public FertilityPlanBlendDto FertilityPlanBlend { get; set; }
    public BlendDto Blend { get; set; }
    public FertilizerDto Fertilizer { get; set; }

    public FertilityPlanCropPlantingDto FertilityPlanCropPlanting { get; set; }

    public CropPlantingDto CropPlanting { get; set; }

    public FertilityPlanCropPlantingBlendDto FertilityPlanCropPlantingBlend { get; set; }

    // ReSharper disable once UnusedMember.Global
    public FertilityPlanFullCropPlantingBlendDto() {
#pragma warning disable CS8601
        FertilityPlanBlend = null;
        Blend = null;
        Fertilizer = null;
#pragma warning restore CS8601
    }
}
