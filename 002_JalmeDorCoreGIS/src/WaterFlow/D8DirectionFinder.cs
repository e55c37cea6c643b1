/*
 * Maps a one-based D8 flow direction code onto a grid offset from a row-major 3x3 table, where
 * code 5 means no movement.
 */
namespace JalmeDor.Core.GIS.WaterFlow;

public static class D8DirectionFinder
{
    private static readonly (int X, int Y)[] D8Offsets = new[]
    {
        (-1, 1), (0, 1), (1, 1),
        (-1, 0), (0, 0), (1, 0),
        (-1, -1), (0, -1), (1, -1)
    };

    public static (int X, int Y) GetD8Offset(uint oneBasedDirection)
    {
        return D8Offsets[oneBasedDirection - 1];
    }
}
