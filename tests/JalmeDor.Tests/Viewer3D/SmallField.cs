using CropRecordsPCL.GIS.MultiKMZExport;
using JalmeDor.Core.Blazor.ValueObjects;

namespace JalmeDor.Tests.Viewer3D;

/// <summary>
/// A small elevation grid as a Surfer 6 binary grid: 4 by 3 cells of 10 m in UTM zone 13 north,
/// all at 100 ft but one at 110 ft, inside a margin of blank cells as wide as given.
/// </summary>
internal static class SmallField
{
    public const double Xlo = 500000, Ylo = 5000000;

    public static FieldViewer3DScene Scene(int blankMargin = 0)
    {
        int nx = 4 + 2 * blankMargin, ny = 3 + 2 * blankMargin;
        double edge = 10 * blankMargin;
        var bytes = new MemoryStream();
        using (var writer = new BinaryWriter(bytes, System.Text.Encoding.ASCII, true))
        {
            writer.Write("DSBB".ToCharArray());
            writer.Write((short)nx);
            writer.Write((short)ny);
            foreach (double value in new[] { Xlo - edge, Xlo + 40 + edge, Ylo - edge, Ylo + 30 + edge, 100, 110 })
                writer.Write(value);
            for (int y = -blankMargin; y < 3 + blankMargin; y++)
            for (int x = -blankMargin; x < 4 + blankMargin; x++)
                writer.Write(x < 0 || x >= 4 || y < 0 || y >= 3 ? Utils.NullValueFloat() : y * 4 + x == 5 ? 110f : 100f);
        }
        bytes.Position = 0;
        return new FieldViewer3DScene { ElevationGrid = new GrdFile(new BufferedStream(bytes)), FarmUtmZone = 13, FarmIsNorthernHemisphere = true };
    }

    public static ViewportSettings Settings() => new() { SmoothingLevel = 0 };
}
