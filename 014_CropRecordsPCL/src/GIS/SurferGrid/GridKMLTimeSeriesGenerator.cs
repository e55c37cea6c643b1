using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CropRecordsPCL.GIS.MultiKMZExport;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridKMLTimeSeriesGenerator
    {
        public static string GenerateKMLTimeSeries(string titleOfKMZ, List<GridTimeSeries> myListOfGrids, Grid tempGrid)
        {
            // A single grid or an empty list throws before any file is written.
            if (myListOfGrids.Count <= 1)
            {
                throw new Exception("You need at least TWO grids to make a time series");
            }
            string outputKML = "";
            outputKML += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n";
            outputKML += "<kml xmlns=\"http://earth.google.com/kml/2.2\">\n";
            outputKML += " <Folder>\n";
            outputKML += "   <name>" + titleOfKMZ + "</name>\n";

            // Only the first entry's folder is used. The grid overlays below keep just the file
            // name, so every PNG in the series is expected to sit in this one folder.
            var myFileDirectory = Path.GetDirectoryName(myListOfGrids[0].FullPNGPath);
            
            // Save Legend PNG to directory that containsIndividual PNGs

            byte[] fileData;
            // The bitmap is encoded to PNG and copied into a MemoryStream to get the encoded bytes
            // as an array.
            using (Stream c = SKImage.FromBitmap(CopyrightLegendCreator.CreateCopyrightLegendUsingSkiaSharp(SKColors.WhiteSmoke)).Encode(SKEncodedImageFormat.Png, 100).AsStream())
            {
                var ms = new MemoryStream();
                c.CopyTo(ms);
                using (var br = new BinaryReader(ms))
                {
                    // ToArray returns the whole buffer even though CopyTo left the stream's
                    // position at its end.
                    fileData = ms.ToArray();
                }
            }

            // The path is joined with the platform's directory separator.
            File.WriteAllBytes(Path.Combine(myFileDirectory, "Legend.png"), fileData);

            // Legend overlay
            outputKML += "<ScreenOverlay>\n";
            outputKML += "<name>Legend</name>\n";
            outputKML += "<Icon>\n";
            // Hrefs are relative to a files folder, so whatever packages the KML must place the
            // PNGs there.
            outputKML += "<href>files\\Legend.png</href>\n";
            outputKML += "</Icon>\n";
            // The image point at -0.62 of its width is pinned to the screen's top-left corner,
            // which pushes the legend right by 0.62 of its own width. A sizeXY of 0 keeps the
            // image's own pixel size.
            outputKML += "<overlayXY x=\"-.62\" y=\"1\" xunits=\"fraction\" yunits=\"fraction\" />\n";
            outputKML += "<screenXY x=\"0\" y=\"1\" xunits=\"fraction\" yunits=\"fraction\" />\n";
            outputKML += "<sizeXY x=\"0\" y=\"0\" xunits=\"pixels\" yunits=\"pixels\" />\n";
            outputKML += "<rotation>0</rotation>\n";
            outputKML += "</ScreenOverlay>\n";
            
            // Copyright
            using (Stream c = SKImage.FromBitmap(CopyrightLegendCreator.CreateCopyrightLegendUsingSkiaSharp(SKColors.WhiteSmoke)).Encode(SKEncodedImageFormat.Png, 100).AsStream())
            {
                var ms = new MemoryStream();
                c.CopyTo(ms);
                using (var br = new BinaryReader(ms))
                {
                    fileData = ms.ToArray();
                }
            }
            File.WriteAllBytes(Path.Combine(myFileDirectory, "Copyright.png"), fileData);

            // Copyright overlay
            outputKML += "<ScreenOverlay>\n";
            outputKML += "<name>Copyright</name>\n";
            outputKML += "<Icon>\n";
            outputKML += "<href>files\\Copyright.png</href>\n";
            outputKML += "</Icon>\n";
            // Pins the image's top centre to the screen's top centre.
            outputKML += "<overlayXY x = \"0.5\" y = \"1\" xunits = \"fraction\" yunits = \"fraction\" />\n";
            outputKML += "<screenXY x = \"0.5\" y = \"1\" xunits = \"fraction\" yunits = \"fraction\" />\n";
            outputKML += "<sizeXY x = \"0\" y = \"0\" xunits = \"pixels\" yunits = \"pixels\" />\n";
            outputKML += "<rotation>0</rotation>\n";
            outputKML += "</ScreenOverlay>\n";

            foreach (var grid in myListOfGrids)
            {
                outputKML += "  <GroundOverlay>\n";
                // The names use the current culture's day and month names, so the label text
                // varies with the machine's locale.
                outputKML += "    <name>Available Water - " + grid.DTFrom.ToString("dddd, dd MMMM yyyy") + " to " + grid.DTTo.ToString("dddd, dd MMMM yyyy") + "</name>\n";
                outputKML += "    <TimeSpan>\n";
                // The begin and end dates are assembled by hand as year-month-day with two-digit
                // month and day, so month 3 and day 5 become 03 and 05.
                outputKML += "      <begin>" + grid.DTFrom.Year.ToString() + "-" + grid.DTFrom.Month.ToString("00") + "-" + grid.DTFrom.Day.ToString("00") + "</begin>\n";
                outputKML += "      <end>" + grid.DTTo.Year.ToString() + "-" + grid.DTTo.Month.ToString("00") + "-" + grid.DTTo.Day.ToString("00") + "</end>\n";
                outputKML += "    </TimeSpan>\n";
                outputKML += "    <Icon>\n";
                string filename = Path.GetFileName(grid.FullPNGPath);
                // Only the PNG file name is kept from the full path, joined under the relative
                // files folder.
                outputKML += "      <href>files/" + filename + "</href>\n";
                outputKML += "    </Icon>\n";
                outputKML += "    <LatLonBox>\n";
                // Every overlay uses the bounds of tempGrid, so all images in the series must
                // cover the same extent. Coordinates are written with the invariant culture.
                outputKML += "      <north>" + tempGrid.YhiGPS.ToString(CultureInfo.InvariantCulture) + "</north>\n";
                outputKML += "      <south>" + tempGrid.YloGPS.ToString(CultureInfo.InvariantCulture) + "</south>\n";
                outputKML += "      <east>" + tempGrid.XhiGPS.ToString(CultureInfo.InvariantCulture) + "</east>\n";
                outputKML += "      <west>" + tempGrid.XloGPS.ToString(CultureInfo.InvariantCulture) + "</west>\n";
                outputKML += "    </LatLonBox>\n";
                outputKML += "  </GroundOverlay>\n";
            }
            outputKML += " </Folder>\n";
            outputKML += "</kml>\n";

            // The caller receives the KML text and decides where to store it.
            return outputKML;
        }
    }
}
