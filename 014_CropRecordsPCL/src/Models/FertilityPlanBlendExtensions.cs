/*
 * Turns fertility plan blend rows, and the blend and fertilizer records paired with them, into
 * transfer objects, and copies values back the other way. Single-row conversions build a
 * FertilityPlanBlendDto first and wrap it, with the matching blend and fertilizer converted only
 * when present, in a FertilityPlanFullBlendDto. The sequence conversion flattens many such triples
 * into one FertilityPlanCollectionsDto of distinct records. The two predicates classify a row as
 * pointing at a fertilizer or at a blend, but not both.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models;

public static class FertilityPlanBlendExtensions
{
    /// <summary>
    /// Field-by-field copy; the new object shares no state with the source beyond the string
    /// reference in ApplicationPeriod.
    /// </summary>
    public static FertilityPlanBlendDto ToDto(this IFertilityPlanBlendProperties that)
    {
        return new FertilityPlanBlendDto
        {
            ApplicationPeriod = that.ApplicationPeriod,
            BlendID = that.BlendID,
            FertilizerID = that.FertilizerID,
            FertilityPlanID = that.FertilityPlanID,
            FertilityPlanBlendID = that.FertilityPlanBlendID,
            SortOrder = that.SortOrder
        };
    }
    /// <summary>
    /// Blend and Fertilizer may be null and then stay null in the result; only the plan row itself
    /// must be non-null.
    /// </summary>
    public static FertilityPlanFullBlendDto ToDto(this IFertilityPlanBlendProperties that, IBlendProperties blend, IFertilizerProperties fertilizer)
    {
        return new FertilityPlanFullBlendDto
        {
            Blend = blend == null ? null : blend.ToDto(),
            Fertilizer = fertilizer == null ? null : fertilizer.ToDto(),
            FertilityPlanBlend = that.ToDto()
        };
    }
    /// <summary>
    /// Same shape as the overload above, but it reads all three parts from an existing full-blend
    /// object.
    /// </summary>
    public static FertilityPlanFullBlendDto ToDto<TFertilityPlanBlend, TBlend, TFertilizer>(this IFertilityPlanFullBlend<TFertilityPlanBlend, TBlend, TFertilizer> that)
        where TFertilityPlanBlend : IFertilityPlanBlendProperties
        where TBlend : IBlendProperties
        where TFertilizer : IFertilizerProperties
    {
        return new FertilityPlanFullBlendDto
        {
            Blend = that.Blend == null ? null : that.Blend.ToDto(),
            Fertilizer = that.Fertilizer == null ? null : that.Fertilizer.ToDto(),
            FertilityPlanBlend = that.FertilityPlanBlend.ToDto()
        };
    }
    /// <summary>
    /// Each record is keyed by its own ID, so a blend or fertilizer shared by several plan rows
    /// appears once; the first occurrence in the sequence is the one kept.
    /// </summary>
    public static FertilityPlanCollectionsDto ToDto<TFertilityPlanBlend, TBlend, TFertilizer>(this IEnumerable<IFertilityPlanFullBlend<TFertilityPlanBlend, TBlend, TFertilizer>> that)
        where TFertilityPlanBlend : IFertilityPlanBlendProperties
        where TBlend : IBlendProperties
        where TFertilizer : IFertilizerProperties
    {
        Dictionary<Guid, BlendDto> blendDtos = new Dictionary<Guid, BlendDto>();
        Dictionary<Guid, FertilizerDto> fertilizerDtos = new Dictionary<Guid, FertilizerDto>();
        Dictionary<Guid, FertilityPlanBlendDto> fertilityPlanBlendDtos = new Dictionary<Guid, FertilityPlanBlendDto>();

        foreach (var fertilityPlanFullBlend in that)
        {
            if (fertilityPlanFullBlend.Blend != null && !blendDtos.ContainsKey(fertilityPlanFullBlend.Blend.BlendID))
            {
                blendDtos[fertilityPlanFullBlend.Blend.BlendID] = fertilityPlanFullBlend.Blend.ToDto();
            }

            if (fertilityPlanFullBlend.Fertilizer != null && !fertilizerDtos.ContainsKey(fertilityPlanFullBlend.Fertilizer.FertilizerID))
            {
                fertilizerDtos[fertilityPlanFullBlend.Fertilizer.FertilizerID] = fertilityPlanFullBlend.Fertilizer.ToDto();
            }

            // Plan rows are deduplicated too, so two entries carrying the same
            // FertilityPlanBlendID give one output row.
            if (!fertilityPlanBlendDtos.ContainsKey(fertilityPlanFullBlend.FertilityPlanBlend.FertilityPlanBlendID))
            {
                fertilityPlanBlendDtos[fertilityPlanFullBlend.FertilityPlanBlend.FertilityPlanBlendID] = fertilityPlanFullBlend.FertilityPlanBlend.ToDto();
            }
        }


        // The crop planting collections are always empty here; the other three are the
        // dictionaries' value collections, whose order Dictionary does not guarantee.
        return new FertilityPlanCollectionsDto
        {
            FertilityPlanCropPlantingBlends = Array.Empty<FertilityPlanCropPlantingBlendDto>(),
            FertilityPlanBlends = fertilityPlanBlendDtos.Values,
            FertilityPlanCropPlantings = Array.Empty<FertilityPlanCropPlantingDto>(),
            CropPlantings = Array.Empty<CropPlantingDto>(),
            Blends = blendDtos.Values,
            Fertilizers = fertilizerDtos.Values
        };
    }

    /// <summary>
    /// By default the target keeps its own FertilityPlanBlendID, so an existing row can be updated
    /// from incoming values without changing its key.
    /// </summary>
    public static void FromDto(this IFertilityPlanBlendProperties that, IFertilityPlanBlendProperties source, bool includeId = false)
    {
        that.ApplicationPeriod = source.ApplicationPeriod;
        that.BlendID = source.BlendID;
        that.FertilizerID = source.FertilizerID;
        that.FertilityPlanID = source.FertilityPlanID;
        that.SortOrder = source.SortOrder;
        if (includeId)
        {
            that.FertilityPlanBlendID = source.FertilityPlanBlendID;
        }
    }

    /// <summary>
    /// True only for a fertilizer-only row: FertilizerID set, BlendID empty, and FertilizerID equal
    /// to id; an empty id never matches.
    /// </summary>
    public static bool IsForFertilizer(this IFertilityPlanBlendProperties target, Guid id)
        => id != Guid.Empty && target.FertilizerID != Guid.Empty && target.BlendID == Guid.Empty && target.FertilizerID == id;

    /// <summary>
    /// Mirror of IsForFertilizer: BlendID must match id, FertilizerID must be empty, and an empty
    /// id always gives false.
    /// </summary>
    public static bool IsForBlend(this IFertilityPlanBlendProperties target, Guid id)
        => id != Guid.Empty && target.BlendID != Guid.Empty && target.FertilizerID == Guid.Empty && target.BlendID == id;
}
