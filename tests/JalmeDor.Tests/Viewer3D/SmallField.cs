using CropRecordsPCL.GIS.MultiKMZExport;
using JalmeDor.Core.Blazor.ValueObjects;

namespace JalmeDor.Tests.Viewer3D;

/// <summary>
/// A small elevation grid as a Surfer 6 binary grid: 4 by 3 cells of 10 m in UTM zone 13 north,
/// all at 100 ft but one at 110 ft.
/// </summary>
internal static class SmallField
{
    public const double Xlo = 500000, Ylo = 5000000;

    public static FieldViewer3DScene Scene()
    {
        var bytes = new MemoryStream();
        using (var writer = new BinaryWriter(bytes, System.Text.Encoding.ASCII, true))
        {
            writer.Write("DSBB".ToCharArray());
            writer.Write((short)4);
            writer.Write((short)3);
            foreach (double value in new[] { Xlo, Xlo + 40, Ylo, Ylo + 30, 100, 110 })
                writer.Write(value);
            for (int i = 0; i < 12; i++)
                writer.Write(i == 5 ? 110f : 100f);
        }
        bytes.Position = 0;
        return new FieldViewer3DScene { ElevationGrid = new GrdFile(new BufferedStream(bytes)), FarmUtmZone = 13, FarmIsNorthernHemisphere = true };
    }

    public static ViewportSettings Settings() => new() { SmoothingLevel = 0 };
}
