/*
 * Maps crop planting data between interface views and DTOs, compares plantings field by field, and
 * picks plantings on a field by date. FromDto, FromEditDto and the edit FromDto write onto an
 * existing object and return it for chaining, while the ToDto overloads build new DTOs.
 * FindCurrent and FindPreviousTo both go through FindOverlapping, which relies on
 * FindAndSortStartedBefore to filter and order. The DTO-level FindCurrent and FindMostRecentTo run
 * the same search over the inner Planting objects and map hits back to their wrappers by
 * CropPlantingID.
 */
using CropRecordsPCL.Models.CropPlanting.CropPlanting;

namespace CropRecordsPCL.Models;

public static class CropPlantingPropertiesExtensions
{
    /// <summary>
    /// Copies every shared planting field from properties onto that and returns that itself.
    /// CropPlantingID is copied only when includeId is true; otherwise that keeps its existing id.
    /// </summary>
    public static ICropPlantingProperties FromDto(this ICropPlantingProperties that,
        ICropPlantingProperties properties, bool includeId = false)
    {
        that.Acres = properties.Acres;
        that.AcresLinkedToField = properties.AcresLinkedToField;
        that.Active = properties.Active;
        that.CropToEast = properties.CropToEast;
        that.CropToNorth = properties.CropToNorth;
        that.CropToSouth = properties.CropToSouth;
        that.CropToWest = properties.CropToWest;
        that.CropYear = properties.CropYear;
        that.FarmID = properties.FarmID;
        that.FieldID = properties.FieldID;
        that.FieldRegionID = properties.FieldRegionID;
        that.HarvestPercentComplete = properties.HarvestPercentComplete;
        that.PlantingDescription = properties.PlantingDescription;
        that.SeedingPercentComplete = properties.SeedingPercentComplete;
        that.StartDate = properties.StartDate;
        that.EndDate = properties.EndDate;


        if (includeId)
        {
            that.CropPlantingID = properties.CropPlantingID;
        }

        return that;
    }

    public static CropWithPlantingAndVarietyDto ToDto(this ICropWithPlantingAndVariety that)
    {
        // Obsolete is the only derived value here: the two casts pick the Obsolete member of
        // ICropVarietyProperties and of IObvaTraperties, and the DTO is marked obsolete when
        // either is true.
        return new CropWithPlantingAndVarietyDto
        {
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
            FarmID = that.FarmID,
            FieldID = that.FieldID,
            FieldRegionID = that.FieldRegionID,
            HarvestPercentComplete = that.HarvestPercentComplete,
            PlantingDescription = that.PlantingDescription,
            SeedingPercentComplete = that.SeedingPercentComplete,
            Country = that.Country,
            CropGroup = that.CropGroup,
            CropID = that.CropID,
            CropName = that.CropName,
            Obsolete = ((ICropVarietyProperties)that).Obsolete || ((IObvaTraperties)that).Obsolete,
            PlantGroup = that.PlantGroup,
            PlantStands = that.PlantStands,
            PlantStandUnit = that.PlantStandUnit,
            VRFertLimitGroup = that.VRFertLimitGroup,
            VRPrescFileShortName = that.VRPrescFileShortName,
            VRShortName = that.VRShortName,
            CropAndVarietyString = that.CropAndVarietyString,
            CropAndVarietyString2 = that.CropAndVarietyString2,
            CropVarietyID = that.CropVarietyID,
            CropVarietyName = that.CropVarietyName,
            Rate = that.Rate,
            RateUnit = that.RateUnit,
            Description = that.Description,
            StartDate = that.StartDate,
            EndDate = that.EndDate,
        };
    }

    /// <summary>
    /// Applies only the five editable fields (acres, crop year, start, end, description); ids,
    /// neighbour crops, progress values and flags keep their current values.
    /// </summary>
    public static ICropPlantingProperties FromEditDto(this ICropPlantingProperties that,
        ICropPlantingEdit edits)
    {
        that.Acres = edits.Acres;
        that.CropYear = edits.CropYear;
        that.StartDate = edits.StartDate;
        that.EndDate = edits.EndDate;
        that.PlantingDescription = edits.PlantingDescription;
        return that;
    }

    public static CropPlantingEditDto ToDto(this ICropPlantingEdit that)
    {
        return new CropPlantingEditDto
        {
            FieldId = that.FieldId,
            StartDate = that.StartDate,
            EndDate = that.EndDate,
            Acres = that.Acres,
            PlantingDescription = that.PlantingDescription,
            CropPlantingId = that.CropPlantingId,
            CropVariety = that.CropVariety
        };
    }

    /// <summary>
    /// CropVariety has no counterpart in ICropPlantingProperties, so target keeps whatever
    /// CropVariety it already held.
    /// </summary>
    public static ICropPlantingEdit FromDto(this ICropPlantingEdit target, ICropPlantingProperties source)
    {
        target.FieldId = source.FieldID;
        target.StartDate = source.StartDate;
        target.EndDate = source.EndDate;
        target.Acres = source.Acres;
        target.PlantingDescription = source.PlantingDescription;
        target.CropPlantingId = source.CropPlantingID;
        return target;
    }

    public static CropPlantingDto ToDto(this ICropPlantingProperties that)
    {
        return new CropPlantingDto
        {
            Acres = that.Acres,
            AcresLinkedToField = that.AcresLinkedToField,
            Active = that.Active,
            CropPlantingID = that.CropPlantingID,
            CropToEast = that.CropToEast,
            CropToNorth = that.CropToNorth,
            CropToSouth = that.CropToSouth,
            CropToWest = that.CropToWest,
            CropYear = that.CropYear,
            FarmID = that.FarmID,
            FieldID = that.FieldID,
            FieldRegionID = that.FieldRegionID,
            HarvestPercentComplete = that.HarvestPercentComplete,
            PlantingDescription = that.PlantingDescription,
            SeedingPercentComplete = that.SeedingPercentComplete,
            StartDate = that.StartDate,
            EndDate = that.EndDate,
        };
    }

    /// <summary>
    /// Two nulls count as equal and a single null as unequal. Otherwise every field is compared,
    /// the id included, with ordinal matching for text, so "north" and "North" differ.
    /// </summary>
    public static bool PropertyEquality(this ICropPlantingProperties source, ICropPlantingProperties other)
    {
        if (source == null && other == null) return true;
        if (source == null || other == null) return false;
        if (source.Acres.Equals(other.Acres) &&
            source.AcresLinkedToField.Equals(other.AcresLinkedToField) &&
            source.Active.Equals(other.Active) &&
            source.CropPlantingID.Equals(other.CropPlantingID) &&
            string.Equals(source.CropToEast, other.CropToEast, StringComparison.Ordinal) &&
            string.Equals(source.CropToNorth, other.CropToNorth, StringComparison.Ordinal) &&
            string.Equals(source.CropToSouth, other.CropToSouth, StringComparison.Ordinal) &&
            string.Equals(source.CropToWest, other.CropToWest, StringComparison.Ordinal) &&
            source.CropYear.Equals(other.CropYear) &&
            source.FarmID.Equals(other.FarmID) &&
            source.FieldID.Equals(other.FieldID) &&
            source.FieldRegionID.Equals(other.FieldRegionID) &&
            source.HarvestPercentComplete.Equals(other.HarvestPercentComplete) &&
            string.Equals(source.PlantingDescription, other.PlantingDescription, StringComparison.Ordinal) &&
            source.SeedingPercentComplete.Equals(other.SeedingPercentComplete) &&
            source.StartDate.Equals(other.StartDate) &&
            source.EndDate.Equals(other.EndDate)
           )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the planting on field that most recently started before today (local clock),
    /// together with older ones still running past its start; a planting that starts today is not
    /// returned.
    /// </summary>
    public static IEnumerable<ICropPlantingProperties> FindCurrent(
        this IEnumerable<ICropPlantingProperties> source, Guid field)
    {
        var date = DateOnly.FromDateTime(DateTime.Now);
        return source.FindOverlapping(field, date);
    }

    /// <summary>
    /// Searches plantings on target's field that started strictly before target's start date, so
    /// target is never returned for its own date.
    /// </summary>
    public static IEnumerable<ICropPlantingProperties> FindPreviousTo(
        this IEnumerable<ICropPlantingProperties> source, ICropPlantingProperties target)
    {
        var field = target.FieldID;
        var date = target.StartDate;
        return source.FindOverlapping(field, date);
    }

    /// <summary>
    /// Materializes source once and returns an empty array when it has no items. Otherwise keeps
    /// plantings on field that started strictly before date, newest start first and, for equal
    /// starts, earliest end first.
    /// </summary>
    private static IEnumerable<ICropPlantingProperties> FindAndSortStartedBefore(
        this IEnumerable<ICropPlantingProperties> source, Guid field, DateOnly date)
    {
        var plantings = source.ToList();
        if (plantings.Count == 0) return Array.Empty<ICropPlantingProperties>();

        var ordered = plantings.Where(x => x.StartDate < date)
            .Where(x => x.FieldID == field)
            .OrderByDescending(x => x.StartDate)
            .ThenBy(x => x.EndDate);

        return ordered;
    }

    /// <summary>
    /// Keeps the newest-starting planting, then walks older ones and adds each whose end lies after
    /// that planting's start, stopping at the first one that ends on or before it. Example: newest
    /// starts Apr 10; one running Mar 1 to May 1 is added, and a next one ending Apr 10 ends the
    /// loop, so nothing after it is checked.
    /// </summary>
    private static IEnumerable<ICropPlantingProperties> FindOverlapping(
        this IEnumerable<ICropPlantingProperties> source, Guid field, DateOnly date)
    {
        var ordered = source.FindAndSortStartedBefore(field, date).ToList();
        if (ordered.Count == 0) return Array.Empty<ICropPlantingProperties>();

        var mostRecent = ordered.First();
        var list = new List<ICropPlantingProperties> { mostRecent };

        for (int i = 1; i < ordered.Count; i++)
        {
            var item = ordered[i];
            if (item.EndDate <= mostRecent.StartDate) break;
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Runs the planting-level FindCurrent on the inner Planting objects and maps each hit back to
    /// its wrapper through a dictionary keyed by CropPlantingID; two wrappers with the same id make
    /// ToDictionary throw.
    /// </summary>
    public static IEnumerable<CropPlantingWithVarietiesDto> FindCurrent(
        this IEnumerable<CropPlantingWithVarietiesDto> source, Guid field)
    {
        var lookUp = source.ToDictionary(x => x.Planting.CropPlantingID, x => x);
        var plantings = lookUp.Values.Select(x => x.Planting);
        return plantings.FindCurrent(field).Select(x => lookUp[x.CropPlantingID]);
    }

    /// <summary>
    /// Same lookup-and-map approach as the DTO FindCurrent, but searching relative to target's
    /// field and start date through FindPreviousTo.
    /// </summary>
    public static IEnumerable<CropPlantingWithVarietiesDto> FindMostRecentTo(
        this IEnumerable<CropPlantingWithVarietiesDto> source, ICropPlantingProperties target)
    {
        var lookUp = source.ToDictionary(x => x.Planting.CropPlantingID, x => x);
        var plantings = lookUp.Values.Select(x => x.Planting);
        return plantings.FindPreviousTo(target).Select(x => lookUp[x.CropPlantingID]);
    }

    /// <summary>
    /// Returns 0 when the two date ranges do not touch. Otherwise divides the span from target's
    /// start to other's end by target's own length, both taken at midnight. Example: target Jan 1
    /// to Jan 11 (10 days) and other ending Jan 6 give 5 / 10 = 0.5.
    /// </summary>
    public static double OverlapPercentage(this ICropPlantingProperties target, ICropPlantingProperties other)
    {
        if (target.EndDate < other.StartDate) return 0;
        if (target.StartDate > other.EndDate) return 0;

        TimeSpan thisDuration = target.EndDate.ToDateTime(new TimeOnly()) - target.StartDate.ToDateTime(new TimeOnly());
        return (other.EndDate.ToDateTime(new TimeOnly()) - target.StartDate.ToDateTime(new TimeOnly())) /
               thisDuration;
    }
}
