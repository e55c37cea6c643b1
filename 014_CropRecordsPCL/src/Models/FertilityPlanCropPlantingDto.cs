/*
 * Defines the flat link between a fertility plan and a crop planting, and its conversions. The
 * single-row ToDto copies the link. The two full overloads pair it with its crop planting. The
 * collection overload de-duplicates links and crop plantings by ID. FromDto writes values back
 * onto an existing link. FertilityPlanFullCropPlantingDto holds one such pair.
 */
namespace CropRecordsPCL.Models; 

public class FertilityPlanCropPlantingDto: IFertilityPlanCropPlantingProperties {
    public Guid CropPlantingID { get; set; }
    public Guid FertilityPlanCropPlantingID { get; set; }
    public Guid FertilityPlanID { get; set; }
    public long SortOrder { get; set; }
    public bool Deleted { get; set; }
}

public static class FertilityPlanCropPlantingExtensions {
    /// <summary>
    /// Copies all five fields, including the Deleted flag and the link ID.
    /// </summary>
    public static FertilityPlanCropPlantingDto ToDto(this IFertilityPlanCropPlantingProperties that) => new() {
        FertilityPlanID = that.FertilityPlanID,
        CropPlantingID = that.CropPlantingID,
        SortOrder = that.SortOrder,
        FertilityPlanCropPlantingID = that.FertilityPlanCropPlantingID,
        Deleted = that.Deleted
    };

    /// <summary>
    /// Pairs the link with a crop planting that the caller supplies. There is no check that the
    /// planting's ID equals that.CropPlantingID.
    /// </summary>
    public static FertilityPlanFullCropPlantingDto ToDto(this IFertilityPlanCropPlantingProperties that, ICropPlantingProperties cropPlanting) => new() {
        CropPlanting = cropPlanting.ToDto(),
        FertilityPlanCropPlanting = that.ToDto()
    };

    public static FertilityPlanFullCropPlantingDto ToDto<
        TFertilityPlanCropPlanting,
        TCropPlanting
    >(this IFertilityPlanFullCropPlanting<
        TFertilityPlanCropPlanting,
        TCropPlanting
    > that
    )
        where TFertilityPlanCropPlanting : IFertilityPlanCropPlantingProperties
        where TCropPlanting : ICropPlantingProperties => new() {
        CropPlanting = that.CropPlanting.ToDto(),
        FertilityPlanCropPlanting = that.FertilityPlanCropPlanting.ToDto()
    };

    /// <summary>
    /// Keeps the first DTO seen per ID. For example, two links to one crop planting yield one
    /// CropPlantingDto and two link DTOs. The four blend-side collections are empty arrays rather
    /// than null, so callers can enumerate all six.
    /// </summary>
    public static FertilityPlanCollectionsDto ToDto<
    TFertilityPlanCropPlanting,
    TCropPlanting
    >(this IEnumerable<IFertilityPlanFullCropPlanting<
        TFertilityPlanCropPlanting,
        TCropPlanting
    >> that
    )
        where TFertilityPlanCropPlanting : IFertilityPlanCropPlantingProperties
        where TCropPlanting : ICropPlantingProperties {
        var cropPlantings = new Dictionary<Guid, CropPlantingDto>();
        var fertilityPlanCropPlantings = new Dictionary<Guid, FertilityPlanCropPlantingDto>();

        foreach (var item in that) {
            if (!cropPlantings.ContainsKey(item.CropPlanting.CropPlantingID)) {
                cropPlantings[item.CropPlanting.CropPlantingID] = item.CropPlanting.ToDto();
            }

            if (!fertilityPlanCropPlantings.ContainsKey(item.FertilityPlanCropPlanting.FertilityPlanCropPlantingID)) {
                fertilityPlanCropPlantings[item.FertilityPlanCropPlanting.FertilityPlanCropPlantingID] = item.FertilityPlanCropPlanting.ToDto();
            }
        }

        return new() {
            FertilityPlanCropPlantingBlends = Array.Empty<FertilityPlanCropPlantingBlendDto>(),
            FertilityPlanBlends = Array.Empty<FertilityPlanBlendDto>(),
            FertilityPlanCropPlantings = fertilityPlanCropPlantings.Values,
            CropPlantings = cropPlantings.Values,
            Blends = Array.Empty<BlendDto>(),
            Fertilizers = Array.Empty<FertilizerDto>(),
        };
    }

    /// <summary>
    /// Copies the plan ID, crop planting ID, sort order and Deleted flag. The link ID is copied
    /// only when includeId is true.
    /// </summary>
    public static void FromDto(
        this IFertilityPlanCropPlantingProperties that,
        IFertilityPlanCropPlantingProperties source,
        bool includeId = false
    ) {
        that.FertilityPlanID = source.FertilityPlanID;
        that.CropPlantingID = source.CropPlantingID;
        that.SortOrder = source.SortOrder;
        that.Deleted = source.Deleted;

        if (includeId) {
            that.FertilityPlanCropPlantingID = source.FertilityPlanCropPlantingID;
        }
    }
}

/// <summary>
/// Holds one link together with its crop planting. The constructor leaves both null until they are
/// assigned.
/// </summary>
public class FertilityPlanFullCropPlantingDto
    :
    IFertilityPlanFullCropPlanting<FertilityPlanCropPlantingDto, CropPlantingDto> {
    public FertilityPlanCropPlantingDto FertilityPlanCropPlanting { get; set; }
    public CropPlantingDto CropPlanting { get; set; }

    // ReSharper disable once UnusedMember.Global
    public FertilityPlanFullCropPlantingDto() {
#pragma warning disable CS8601
        FertilityPlanCropPlanting = null;
        CropPlanting = null;
#pragma warning restore CS8601
    }
}
