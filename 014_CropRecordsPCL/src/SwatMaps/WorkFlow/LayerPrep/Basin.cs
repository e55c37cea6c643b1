/*
 * A basin's elevation, its starting cell, its flat member cells and higher rim cells.
 */
namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;

public record Basin(float Elevation, System.Drawing.Point Origin, List<System.Drawing.Point> Members, List<System.Drawing.Point> Edges)
{
}
