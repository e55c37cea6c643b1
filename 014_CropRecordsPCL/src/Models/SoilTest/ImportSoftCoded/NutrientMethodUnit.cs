namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
/// <summary>
/// Represents a nutrient with its available method/unit combinations
/// </summary>
public class NutrientMethodUnit
{
    public string Nutrient { get; set; }
    public string Method { get; set; }
    public string Unit { get; set; }
    /// <summary>
    /// Null or empty when the enum name has no "__" part.
    /// </summary>
    public string Qualifier { get; set; }
    public SoilTestDBColumn Column { get; set; }

    /// <summary>
    /// Example: Method "M3", Unit "ppm", Qualifier "Dry" gives "M3 / ppm (Dry)".
    /// </summary>
    public string DisplayName
    {
        get
        {
            if (!string.IsNullOrEmpty(Qualifier))
                return $"{Method} / {Unit} ({Qualifier})";
            return $"{Method} / {Unit}";
        }
    }

    public override string ToString() => DisplayName;
}

/// <summary>
/// Represents a role or nutrient for dropdown selection
/// </summary>
public class RoleOrNutrientOption
{
    /// <summary>
    /// For roles this carries the [brackets]; code should compare against Value, not this.
    /// </summary>
    public string DisplayName { get; set; }
    public string Value { get; set; }
    public bool IsRole { get; set; }

    public override string ToString() => DisplayName;
}

/// <summary>
/// Full information about a SoilTestDBColumn
/// </summary>
public class SoilTestDBColumnInfo
{
    public SoilTestDBColumn Column { get; set; }
    public string Name { get; set; }
    public string Nutrient { get; set; }
    public string Method { get; set; }
    public string Unit { get; set; }
    public string Qualifier { get; set; }
    /// <summary>
    /// When true, Nutrient, Method, Unit and Qualifier are all left null.
    /// </summary>
    public bool IsRole { get; set; }
}
}
