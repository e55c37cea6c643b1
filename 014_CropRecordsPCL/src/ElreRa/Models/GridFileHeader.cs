/*
 * Describes a grid by its minimum north and east coordinates, its cell counts along each axis and
 * the size of each cell.
 */
namespace ElreRa.Models;
public class GridFileHeader
{
    public double MinimumNorthCoordinate { get; set; }
    public double MinimumEastCoordinate { get; set; }
    public uint CellsNorthCount { get; set; }
    public uint CellsEastCount { get; set; }
    public float CellSizeNorth { get; set; }
    public float CellSizeEast { get; set; }
}
