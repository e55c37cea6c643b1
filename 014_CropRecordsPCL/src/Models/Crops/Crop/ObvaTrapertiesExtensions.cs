/*
 * Converts IObvaTraperties objects to and from DTOs. ToDto and FromDto map a single object to and
 * from a CropDto. A second ToDto combines separate planting, variety and planting-variety objects
 * with it into one flat CropWithPlantingAndVarietyDto. A third ToDto builds the same flat DTO from
 * one object that implements all those interfaces. ToSeparateDtos reverses this by splitting such
 * an object into four DTOs.
 */
namespace CropRecordsPCL.Models.Crops.Crop;

public static class ObvaTrapertiesExtensions
{
    
    /// <summary>
    /// Copies every crop field, including CropID, into a new CropDto.
    /// </summary>
    public static CropDto ToDto(this IObvaTraperties that)
    {
        return new CropDto()
        {
            CropID = that.CropID,
            Country = that.Country,
            CropGroup = that.CropGroup,
            Obsolete = that.Obsolete,
            PlantGroup = that.PlantGroup,
            PlantStands = that.PlantStands,
            PlantStandUnit = that.PlantStandUnit,
            VRFertLimitGroup = that.VRFertLimitGroup,
            VRPrescFileShortName = that.VRPrescFileShortName,
            VRShortName = that.VRShortName,
            CropName = that.CropName
        };
    }

    /// <summary>
    /// Overwrites the target's crop fields from dto. CropID is copied only when includeId is true,
    /// so a default call keeps the target's identity.
    /// </summary>
    public static void FromDto(this IObvaTraperties that, IObvaTraperties dto, bool includeId = false)
    {
        that.Country = dto.Country;
        that.CropGroup = dto.CropGroup;
        that.Obsolete = dto.Obsolete;
        that.PlantGroup = dto.PlantGroup;
        that.PlantStands = dto.PlantStands;
        that.PlantStandUnit = dto.PlantStandUnit;
        that.VRFertLimitGroup = dto.VRFertLimitGroup;
        that.VRPrescFileShortName = dto.VRPrescFileShortName;
        that.VRShortName = dto.VRShortName;
        that.CropName = dto.CropName;
        if (includeId)
        {
            that.CropID = dto.CropID;
        }
    }
    
    /// <summary>
    /// Builds the flat row from four sources. CropVarietyName, Rate, RateUnit and
    /// CropVarietyDescription come from plantingVariety, while CropVarietyID and Description come
    /// from variety. Obsolete here reflects only the crop. Both display strings combine the variety
    /// with the crop name, one in the bracket form and one in the dash form. Because members of
    /// planting, variety and plantingVariety are read directly, passing null for any of them
    /// throws.
    /// </summary>
    public static CropWithPlantingAndVarietyDto ToDto(this IObvaTraperties that, ICropPlantingProperties planting, ICropVarietyProperties variety, ICropPlantingVarietyProperties plantingVariety)
    {
        return new CropWithPlantingAndVarietyDto()
        {
            CropAndVarietyString = CropVarietyExtensions.CropAndVarietyStringWithBrackets(variety, that.CropName),
            CropAndVarietyString2 = CropVarietyExtensions.CropAndVarietyStringWithDash(variety, that.CropName),
            CropVarietyID = variety.CropVarietyID,
            CropVarietyName = plantingVariety.CropVarietyName,
            Rate = plantingVariety.Rate,
            RateUnit = plantingVariety.RateUnit,
            Description = variety.Description,
            Acres = planting.Acres,
            AcresLinkedToField = planting.AcresLinkedToField,
            Active = planting.Active,
            CropPlantingID = planting.CropPlantingID,
            CropPlantingVarietyID = plantingVariety.CropPlantingVarietyID,
            CropVarietyDescription = plantingVariety.CropVarietyDescription,
            CropToEast = planting.CropToEast,
            CropToNorth = planting.CropToNorth,
            CropToSouth = planting.CropToSouth,
            CropToWest = planting.CropToWest,
            CropYear = planting.CropYear,
            StartDate = planting.StartDate,
            EndDate = planting.EndDate,
            FarmID = planting.FarmID,
            FieldID = planting.FieldID,
            FieldRegionID = planting.FieldRegionID,
            HarvestPercentComplete = planting.HarvestPercentComplete,
            PlantingDescription = planting.PlantingDescription,
            SeedingPercentComplete = planting.SeedingPercentComplete,
            CropID = that.CropID,
            Country = that.Country,
            CropGroup = that.CropGroup,
            Obsolete = that.Obsolete,
            PlantGroup = that.PlantGroup,
            PlantStands = that.PlantStands,
            PlantStandUnit = that.PlantStandUnit,
            VRFertLimitGroup = that.VRFertLimitGroup,
            VRPrescFileShortName = that.VRPrescFileShortName,
            VRShortName = that.VRShortName,
            CropName = that.CropName
        };
    }
    
    
    /// <summary>
    /// Same flat mapping, but every value comes from one object that implements the crop, planting,
    /// variety and planting-variety interfaces. The object itself is passed as the variety when the
    /// two display strings are built.
    /// </summary>
    public static CropWithPlantingAndVarietyDto ToDto(this ICropWithPlantingAndVariety that)
    {
        // Both IObvaTraperties and ICropVarietyProperties declare Obsolete, so the casts pick each
        // one. The row is obsolete if either the crop or the variety is: crop false with variety
        // true gives true.
        return new CropWithPlantingAndVarietyDto()
        {
            CropAndVarietyString = CropVarietyExtensions.CropAndVarietyStringWithBrackets(that, that.CropName),
            CropAndVarietyString2 = CropVarietyExtensions.CropAndVarietyStringWithDash(that, that.CropName),
            CropVarietyID = that.CropVarietyID,
            CropVarietyName = that.CropVarietyName,
            Rate = that.Rate,
            RateUnit = that.RateUnit,
            Description = that.Description,
            Acres = that.Acres,
            AcresLinkedToField = that.AcresLinkedToField,
            Active = that.Active,
            CropPlantingID = that.CropPlantingID,
            CropPlantingVarietyID = that.CropPlantingVarietyID,
            CropVarietyDescription = that.CropVarietyDescription,
            CropToEast = that.CropToEast,
            CropToNorth = that.CropToNorth,
            CropToSouth = that.CropToSouth,
            CropToWest = that.CropToWest,
            CropYear = that.CropYear,
            StartDate = that.StartDate,
            EndDate = that.EndDate,
            FarmID = that.FarmID,
            FieldID = that.FieldID,
            FieldRegionID = that.FieldRegionID,
            HarvestPercentComplete = that.HarvestPercentComplete,
            PlantingDescription = that.PlantingDescription,
            SeedingPercentComplete = that.SeedingPercentComplete,
            CropID = that.CropID,
            Country = that.Country,
            CropGroup = that.CropGroup,
            Obsolete = ((IObvaTraperties)that).Obsolete || ((ICropVarietyProperties)that).Obsolete,
            PlantGroup = that.PlantGroup,
            PlantStands = that.PlantStands,
            PlantStandUnit = that.PlantStandUnit,
            VRFertLimitGroup = that.VRFertLimitGroup,
            VRPrescFileShortName = that.VRPrescFileShortName,
            VRShortName = that.VRShortName,
            CropName = that.CropName
        };
    }
    
    /// <summary>
    /// Without the cast, that.ToDto() would bind to the more specific ICropWithPlantingAndVariety
    /// overload and return the flat DTO rather than a CropDto. The returned CropDto carries only
    /// the crop's own Obsolete flag, not the combined flag.
    /// </summary>
    public static (CropDto, CropPlantingDto, CropVarietyDto, CropPlantingVarietyDto) ToSeparateDtos(this ICropWithPlantingAndVariety that)
    {
        return (((IObvaTraperties)that).ToDto(), CropPlantingPropertiesExtensions.ToDto((ICropPlantingProperties)that), CropVarietyExtensions.ToDto(that), CropPlantingVarietyExtensions.ToDto(that));
    }
}
