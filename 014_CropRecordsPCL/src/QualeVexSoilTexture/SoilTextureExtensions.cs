/*
 * Keeps one fixed table of twelve default soil texture records and builds a name list, a type list
 * and a dictionary keyed by texture type from it when the type initializes. ToName maps an enum
 * value to a display name through its own switch rather than the table, so the two name sets must
 * be kept matching by hand. GetDefault looks up the shared table record for a type through the
 * dictionary and throws when there is none.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.QualeVexSoilTexture;

public static class SoilTextureExtensions
{
    /// <summary>
    /// The order here sets the order of all three public lists. Each texture type must appear only
    /// once, or ToDictionary throws while the class initializes.
    /// </summary>
    private static readonly List<QualeVexSoilTextureData> _defaultSoilData =
    [
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.s, "s", "Sand", 0.03, 0.08, 0.43, 1.25),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.ls, "ls", "Loamy Sand", 0.06, 0.15, 0.42, 2.25),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.sl, "sl", "Sandy Loam", 0.09, 0.21, 0.40, 3.0),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.sil, "sil", "Silt Loam", 0.12, 0.32, 0.46, 5.5),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.si, "si", "Silt", 0.08, 0.28, 0.52, 6.0),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.l, "l", "Loam", 0.14, 0.29, 0.43, 4.5),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.scl, "scl", "Sandy Clay Loam", 0.17, 0.27, 0.39, 5.25),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.sicl, "sicl", "Silty Clay Loam", 0.21, 0.36, 0.48, 7.00),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.cl, "cl", "Clay Loam", 0.21, 0.34, 0.46, 6.25),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.sc, "sc", "Sandy Clay", 0.23, 0.31, 0.41, 7.50),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.sic, "sic", "Silty Clay", 0.25, 0.37, 0.49, 8.25),
        new QualeVexSoilTextureData(QualeVexIOTSoilTextureType.c, "c", "Clay", 0.27, 0.36, 0.47, 8.0)
    ];

    /// <summary>
    /// Static initializers run in declaration order, so these derived fields must stay below
    /// _defaultSoilData or they would read it as null.
    /// </summary>
    private static readonly List<string> _defaultSoilTextureNames =
        _defaultSoilData.Select(static x => x.SoilTextureName).ToList();

    private static readonly List<QualeVexIOTSoilTextureType> _defaultSoilTextureTypes =
        _defaultSoilData.Select(static x => x.QualeVexIOTSoilTextureType).ToList();

    /// <summary>
    /// The values are the same object instances held in the list, so a change made through
    /// GetDefault also shows up in DefaultSoilTextureData.
    /// </summary>
    private static readonly Dictionary<QualeVexIOTSoilTextureType, QualeVexSoilTextureData>
        _soilDataLookup = _defaultSoilData.ToDictionary(x => x.QualeVexIOTSoilTextureType);

    /// <summary>
    /// These expose the backing lists as read-only views. Callers can still change the properties
    /// of the shared QualeVexSoilTextureData objects, which would change the defaults for everyone.
    /// </summary>
    public static IReadOnlyList<string> DefaultSoilTextureNames => _defaultSoilTextureNames;
    public static IReadOnlyList<QualeVexIOTSoilTextureType> DefaultSoilTextureTypes => _defaultSoilTextureTypes;
    public static IReadOnlyList<QualeVexSoilTextureData> DefaultSoilTextureData => _defaultSoilData;

    public static string ToName(this QualeVexIOTSoilTextureType textureType)
    {
        // Any value not named here, such as an integer cast to the enum with no matching member,
        // returns "Unknown" instead of throwing.
        return textureType switch
        {
            QualeVexIOTSoilTextureType.s => "Sand",
            QualeVexIOTSoilTextureType.ls => "Loamy Sand",
            QualeVexIOTSoilTextureType.sl => "Sandy Loam",
            QualeVexIOTSoilTextureType.sil => "Silt Loam",
            QualeVexIOTSoilTextureType.si => "Silt",
            QualeVexIOTSoilTextureType.l => "Loam",
            QualeVexIOTSoilTextureType.scl => "Sandy Clay Loam",
            QualeVexIOTSoilTextureType.sicl => "Silty Clay Loam",
            QualeVexIOTSoilTextureType.cl => "Clay Loam",
            QualeVexIOTSoilTextureType.sc => "Sandy Clay",
            QualeVexIOTSoilTextureType.sic => "Silty Clay",
            QualeVexIOTSoilTextureType.c => "Clay",
            _ => "Unknown"
        };
    }

    /// <summary>
    /// Retrieves the default <see cref="QualeVexSoilTextureData"/> for a specified soil texture type.
    /// </summary>
    /// <param name="textureType">The soil texture type for which to retrieve the default data.</param>
    /// <returns>The default <see cref="QualeVexSoilTextureData"/> for the specified texture type.</returns>
    /// <exception cref="ArgumentNullException">Thrown if no default data is found for the specified texture type.</exception>
    public static QualeVexSoilTextureData GetDefault(this QualeVexIOTSoilTextureType textureType)
    {
        // Example: QualeVexIOTSoilTextureType.l returns the Loam record, with wilting point 0.14,
        // field capacity 0.29, porosity 0.43 and tau 4.5.
        if (_soilDataLookup.TryGetValue(textureType, out var data))
        {
            return data;
        }

        // Reached for any type that has no table entry, for example an integer cast to the enum
        // that matches no member.
        throw new ArgumentNullException($"No default data found for soil texture type: {textureType}");
    }
}
