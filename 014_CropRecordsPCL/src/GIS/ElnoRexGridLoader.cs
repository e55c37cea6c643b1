using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.GIS;

/// <summary>
/// The pieces that ELNOREX grids are made with: the spacing of the images and the mask of the
/// cells they cover.
/// </summary>
public static class ElnoRexGridLoader
{
    private const string ImageSpacingColumn = "ImageSpacing";

    /// <summary>
    /// The largest image spacing of the shapefile's points in metres: its ImageSpacing column is in
    /// feet, and a file without one (or with no spacing above 0) gives the standard spacing.
    /// </summary>
    public static double GetELNOREXImageSpacing(ShapeFile shapeFile)
    {
        double imageSpacingInFeet = 0;
        if (shapeFile.DoesColumnExist(ImageSpacingColumn))
        {
            for (int row = 0; row < shapeFile.RowCount(); row++)
            {
                imageSpacingInFeet = Math.Max(imageSpacingInFeet, shapeFile.GetValue(ImageSpacingColumn, row));
            }
        }

        if (imageSpacingInFeet <= 0)
        {
            imageSpacingInFeet = ElnoRexMapGeneration.StandardImageSpacingInFeet;
        }

        return UnitConversion.ConvertUnits(imageSpacingInFeet, "feet", "m");
    }

    /// <summary>
    /// A bitmap of the elevation grid's cells (row y counting up from Ylo, as the callers index
    /// it), black, with a white ellipse of the image spacing around every point of the mesh: white
    /// cells are the ones the images cover.
    /// </summary>
    public static SKBitmap CreateMask(TriangleNet.Mesh mesh, GrdFile elevationGrid, double imageSpacingInCells, double imageSpacingMeters)
    {
        var mask = new SKBitmap(new SKImageInfo(elevationGrid.Nx, elevationGrid.Ny, SKColorType.Rgba8888, SKAlphaType.Premul));
        using var canvas = new SKCanvas(mask);
        canvas.Clear(SKColors.Black);
        using var paint = new SKPaint { Color = SKColors.White, IsAntialias = false, Style = SKPaintStyle.Fill };
        var radiusY = imageSpacingMeters / Math.Abs(elevationGrid.Yres);
        foreach (var vertex in mesh.vertices)
        {
            var x = (float)((vertex.X - elevationGrid.Xlo) / elevationGrid.Xres);
            var y = (float)((vertex.Y - elevationGrid.Ylo) / Math.Abs(elevationGrid.Yres));
            canvas.DrawOval(x, y, (float)imageSpacingInCells, (float)radiusY, paint);
        }

        canvas.Flush();
        return mask;
    }
}
