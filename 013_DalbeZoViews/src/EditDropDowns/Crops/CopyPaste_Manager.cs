namespace DalbeZo.Views.EditDropDowns.Crops;

/// <summary>
/// The crop editor's own clipboard: the names last copied from one crop, to paste into another.
/// Null when nothing was copied.
/// </summary>
public static class CopyPaste_Manager
{
    public static List<string>? CropDevelopmentStages { get; set; }
    public static List<string>? CropDiseases { get; set; }
    public static List<string>? CropDiseaseSeverities { get; set; }
    public static List<string>? CropInsects { get; set; }
    public static List<string>? CropInsectSeverities { get; set; }
    public static List<string>? CropVarieties { get; set; }
}
