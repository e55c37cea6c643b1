namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The nested objects of an imported lab sample (EldafenSoilTest2). Nothing reads their
    /// values, so they hold none.
    /// </summary>
    public class EldafenSoilTestPreviousCrop
    {
    }

    public class EldafenSoilTestSubmitter
    {
    }

    public class EldafenSoilTestGrower
    {
    }

    public class EldafenSoilTestField
    {
    }

    public class EldafenSoilTestCropSelectionCrop
    {
    }

    public class EldafenSoilTestCropSelectionGuideLine
    {
    }
}
