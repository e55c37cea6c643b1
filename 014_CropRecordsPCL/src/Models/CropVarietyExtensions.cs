namespace CropRecordsPCL.Models;
/// <summary>
///     The extension methods for the <see cref="ICropVarietyProperties" /> interface.
/// </summary>
/// <seealso cref="ICropVarietyProperties" />
public static class CropVarietyExtensions
{
    /// <summary>
    /// Converts this into an <see cref="CropVarietyDto" />.
    /// </summary>
    /// <param name="that"></param>
    /// <returns></returns>
    /// <seealso cref="CropVarietyDto" />
    public static CropVarietyDto ToDto(this ICropVarietyProperties that)
    {
        // Copies every property, including the id, so the DTO is a full snapshot of the source.
        return new()
        {
            CropID = that.CropID,
            CropVarietyID = that.CropVarietyID,
            CropAndVarietyString = that.CropAndVarietyString,
            CropAndVarietyString2 = that.CropAndVarietyString2,
            Description = that.Description,
            Obsolete = that.Obsolete,
        };
    }

    /// <summary>
    ///     Loads this from the given dto, including the id fields when <paramref name="includeId" /> is true.
    /// </summary>
    /// <param name="that"></param>
    /// <param name="dto"></param>
    /// <param name="includeId"></param>
    public static void FromDto(this ICropVarietyProperties that, ICropVarietyProperties dto, bool includeId = false)
    {
        // CropAndVarietyString and CropAndVarietyString2 are not copied here, unlike in ToDto.
        that.CropID = dto.CropID;
        that.Description = dto.Description;
        that.Obsolete = dto.Obsolete;
        // The id is left untouched by default so an existing record keeps its identity when
        // loading edited values.
        if (includeId) that.CropVarietyID = dto.CropVarietyID;
    }

    /// <summary>
    ///     Gets the string from the properties of the crop variety.
    /// </summary>
    /// <param name="props"></param>
    /// <param name="cropName"></param>
    /// <returns></returns>
    public static string CropAndVarietyStringWithBrackets(this ICropVarietyProperties props, string cropName)
    {
        // An ordinal comparison with "" is true for a null Description as well, so a null
        // description still adds brackets, e.g. "Wheat()".
        return string.CompareOrdinal(props.Description, "") != 0
            ? cropName + "(" + props.Description + ")"
            : cropName;
    }

    /// <summary>
    ///     Gets the string from the properties of the crop variety.
    /// </summary>
    /// <param name="props"></param>
    /// <param name="cropName"></param>
    /// <returns></returns>
    public static string CropAndVarietyStringWithDash(this ICropVarietyProperties props, string cropName)
    {
        // Same rule as the bracket form: with a null Description the result is "Wheat - ".
        return string.CompareOrdinal(props.Description, "") != 0
            ? cropName + " - " + props.Description
            : cropName;
    }
}
