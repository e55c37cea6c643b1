/*
 * Loads the COL_TAB file that sits beside a grid file into an existing table. It replaces the
 * table's colour list and resets its distinct count to 0 without recounting.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridColTab_Loader
{
    public static void LoadGridCOL_TAB(this GridColTab gridColTab, string gridFileName)
    {
        var colTabFileName = gridFileName;
        // Replace is case-sensitive and changes every ".grd" in the path; a name without ".grd" is
        // opened unchanged.
        colTabFileName = colTabFileName.Replace(".grd", ".COL_TAB");
        if (!File.Exists(colTabFileName))
        {
            throw new Exception($"Error Zt53D3HQd7JdQ6rX6Dny: The file {colTabFileName} does not exist, can't load.");
        }

        using (FileStream fileStream = new FileStream(colTabFileName, FileMode.Open, FileAccess.Read))
        {
            long size = fileStream.Length;
            var sizeRead = 0L;

            gridColTab.NumberOfDistinctColors = 0;
            gridColTab.Colors = new List<SkiaSharp.SKColor>();

            fileStream.Read(gridColTab.FirstFourBytes, 0, 4);
            var reading = true;

            // sizeRead counts colour bytes after the four-byte header, so a 1028-byte file yields
            // exactly 256 colours. A trailing partial group makes ReadByte return -1 and ends the
            // loop without adding it.
            while ((sizeRead + 4 < size) & reading)
            {
                var red = fileStream.ReadByte();
                var green = fileStream.ReadByte();
                var blue = fileStream.ReadByte();
                var alpha = fileStream.ReadByte();
                if (red == -1 | green == -1 | blue == -1 | alpha == -1)
                {
                    reading = false;
                }
                else
                {
                    sizeRead += 4;
                    gridColTab.Colors.Add(new SkiaSharp.SKColor(Convert.ToByte(red), Convert.ToByte(green), Convert.ToByte(blue), Convert.ToByte(alpha)));
                }
            }
        }
    }
}
