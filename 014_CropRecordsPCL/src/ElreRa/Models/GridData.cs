/*
 * Carries raw grid bytes with their parsed header, value type, decoded cells and validity status.
 */
namespace ElreRa.Models;
public class GridData
{
    public byte[] RawData { get; set; } = [];
    public int FileSize { get; set; } = 0;
    public bool IsValid { get; set; } = false;
    public string ErrorMessage { get; set; } = string.Empty;
    public GridFileHeader Header { get; set; } = new();
    public GridDataType DataType { get; set; }
    /// <summary>
    /// Multiplies the two header counts as uint, for example 200 × 150 gives 30000. A product
    /// beyond the uint range wraps in an unchecked context.
    /// </summary>
    public uint TotalCells { get { return Header.CellsNorthCount * Header.CellsEastCount; } }
    public Array? GridValues { get; set; }
}
