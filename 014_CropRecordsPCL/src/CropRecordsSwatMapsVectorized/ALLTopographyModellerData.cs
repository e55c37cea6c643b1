namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// A topography modeller run loaded with its relief table as well, so its points carry the relz fields.
    /// </summary>
    public class ALLTopographyModellerData : TopographyModellerData
    {
    }
}
