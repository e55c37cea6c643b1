namespace CropRecordsPCL;

// Values must match what the frontend expects!
public enum LegendType
{
    /// <summary>
    /// The frontend reads these values, so names and order must stay as they are.
    /// </summary>
    Rainbow,
    SwatMaps,
    None
}
