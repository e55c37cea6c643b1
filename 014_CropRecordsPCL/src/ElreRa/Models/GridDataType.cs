namespace ElreRa.Models;

/// <summary>
/// Cell value type of an ISO-XML grid file (grid type 1 to 4).
/// </summary>
public enum GridDataType
{
    UInt8,
    UInt16,
    UInt32,
    Float32
}
