/*
 * Extension methods that copy field properties between any two IFieldProperties implementations,
 * compare them member by member, and format or choose area units. ToDto and FromDto are the copy
 * pair: FromDto leaves FieldID alone unless asked, while PropertyEquality does compare FieldID.
 */
using System;
using System.Linq;

namespace CropRecordsPCL.Models;

public static class FieldPropertiesExtensions
{
    /// <summary>
    /// Builds a new FieldDto and copies each of its twelve members from the source.
    /// </summary>
    public static FieldDto ToDto(this IFieldProperties that)
    {
        return new FieldDto
        {
            FieldID = that.FieldID,
            FieldName = that.FieldName,
            LandLocation = that.LandLocation,
            AcresNominal = that.AcresNominal,
            AcresGPS = that.AcresGPS,
            VRWarnings = that.VRWarnings,
            TestField = that.TestField,
            SoilSurveyPolygonID = that.SoilSurveyPolygonID,
            AcresUnit = that.AcresUnit,
            ShortFieldName = that.ShortFieldName,
            Latitude = that.Latitude,
            Longitude = that.Longitude,
        };
    }

    /// <summary>
    /// Overwrites the target's eleven non-ID properties; FieldID is copied only when includeId is
    /// true, so by default an update keeps the target's own identity.
    /// </summary>
    public static void FromDto(this IFieldProperties that, IFieldProperties dto, bool includeId = false)
    {
        that.FieldName = dto.FieldName;
        that.LandLocation = dto.LandLocation;
        that.AcresNominal = dto.AcresNominal;
        that.AcresGPS = dto.AcresGPS;
        that.VRWarnings = dto.VRWarnings;
        that.TestField = dto.TestField;
        that.SoilSurveyPolygonID = dto.SoilSurveyPolygonID;
        that.AcresUnit = dto.AcresUnit;
        that.ShortFieldName = dto.ShortFieldName;
        that.Latitude = dto.Latitude;
        that.Longitude = dto.Longitude;

        if (includeId) that.FieldID = dto.FieldID;
    }

    /// <summary>
    /// True when both are null, or when all twelve properties match, FieldID included; strings
    /// compare ordinally (case-sensitive), and doubles use Equals, so two NaN values count as
    /// equal.
    /// </summary>
    public static bool PropertyEquality(this IFieldProperties source, IFieldProperties other)
    {
        if (source == null && other == null) return true;
        if (source == null || other == null) return false;
        if (string.Equals(source.FieldName, other.FieldName, StringComparison.Ordinal) &&
            string.Equals(source.LandLocation, other.LandLocation, StringComparison.Ordinal))
            if (source.AcresNominal.Equals(other.AcresNominal))
                if (source.AcresGPS.Equals(other.AcresGPS) &&
                    string.Equals(source.VRWarnings, other.VRWarnings, StringComparison.Ordinal))
                    if (source.TestField.Equals(other.TestField))
                        if (source.SoilSurveyPolygonID.Equals(other.SoilSurveyPolygonID) &&
                            string.Equals(source.AcresUnit, other.AcresUnit, StringComparison.Ordinal))
                            if (source.FieldID.Equals(other.FieldID) &&
                                string.Equals(source.ShortFieldName, other.ShortFieldName, StringComparison.Ordinal))
                                if (source.Latitude.Equals(other.Latitude))
                                    if (source.Longitude.Equals(other.Longitude))
                                        return true;

        return false;
    }

    public static string AreaString(this IFieldProperties source, bool useGpsArea = false)
    {
        // Null or empty AcresUnit falls back to "acres", e.g. AcresNominal 160 with no unit gives
        // "160 acres"; useGpsArea picks AcresGPS instead, formatted with the current culture.
        var units = string.IsNullOrEmpty(source.AcresUnit) ? "acres" : source.AcresUnit;
        var value = useGpsArea ? source.AcresGPS : source.AcresNominal;

        return $"{value} {units}";
    }

    /// <summary>
    /// Returns the stored unit unchanged, original casing kept, when its lower-case form is in
    /// either unit set; otherwise, including a null source, falls back to "ac" or "ha" by isMetric.
    /// </summary>
    public static string GetAreaUnits(this IFieldProperties source, bool isMetric)
    {
        if (source == null && isMetric == false)
            return "ac"; //default english

        if (source == null && isMetric == true)
            return "ha"; //sane default

        var currentUnits = source.AcresUnit;

        // A null AcresUnit on a non-null source falls back to the default unit below.
        if (currentUnits != null && SwatConstants.Areas.MetricSet.Contains(currentUnits.ToLower()))
            return currentUnits;
        if (currentUnits != null && SwatConstants.Areas.ImperialSet.Contains(currentUnits.ToLower()))
            return currentUnits;
        if (isMetric == false)
            return "ac"; //default english

        return "ha"; //sane default
    }
}
