/*
 * Loads georeferencing and value-range metadata for a raster. The constructors read a plain-text
 * companion file, either from disk beside the raster or from a sync item's companion stream, and
 * its lines fill the resolution, origin and data-range properties. ReadProperties and
 * ReadProperties2 instead parse the 56-byte header of a Surfer 6 binary grid from a stream the
 * caller supplies. Both paths only set public properties and never read grid cell values.
 * ColorGroups starts empty, and nothing here adds to it.
 */
using CropRecordsPCL.FileSync.FileSyncItem;
using CropRecordsPCL.Helper;
using CropRecordsPCL.TD;
using SkiaSharp;
using System.Globalization;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    [Serializable]
    public class RasterFileSet
    {
        /// <summary>
        /// Loads the companion file at once, so a missing or malformed .gdw or .bpw file beside a
        /// .grd or .bmp raster makes construction throw.
        /// </summary>
        public RasterFileSet(string fileName)
        {
            FileName = fileName;
            InitializeFile();
        }

        /// <summary>
        /// Used when a grid file needs to be loaded from an FSI item rather than from the filesystem
        /// </summary>
        /// <param name="item"></param>
        /// <param name="fileName"></param>
        public RasterFileSet(FieldFileSyncItem item, string fileName)
        {
            // FileName is only stored here; unlike the path constructor, it is not used to find
            // the companion, which comes from the item's companion files.
            FileName = fileName;
            InitializeStream(item);
        }

        #region Public Properties

        public string Id { get; set; } = string.Empty;
        public string units { get; set; }
        public float Xres { get; set; }
        public int field1 { get; set; }
        public int field2 { get; set; }

        public float Yres { get; set; }
        public double Easting { get; set; }
        public double Northing { get; set; }
        public double minDataValue { get; set; }
        public double maxDataValue { get; set; }
        public double decimalPrecision { get; set; }

        /// <summary>
        /// Column and row counts are read as 16-bit integers, so this header cannot describe grids
        /// wider or taller than 32767 cells.
        /// </summary>
        public short Nx { get; set; }
        public short Ny { get; set; }
        public double Xlo { get; set; }
        public double Xhi { get; set; }
        public double Ylo { get; set; }
        public double Yhi { get; set; }
        public double Zlo { get; set; }
        public double Zhi { get; set; }

        public string FileName { get; set; }

        public List<SKColor> ColorGroups { get; set; } = new List<SKColor>();
        #endregion Public Properties

        /// <summary>
        /// Reads the same header as ReadProperties, but field by field into a reused 8-byte buffer;
        /// the stream must be positioned at the start of the grid.
        /// </summary>
        public void ReadProperties2( BufferedStream inputStream, bool correctInvalidHemisphere)
        {
            byte[] buffer = new byte[8];

            inputStream.Read(buffer, 0, 4);

            // Each of the four ID bytes is decoded on its own and appended to Id, so Id must start
            // empty for the check below to match.
            for (int i = 0; i < 4; i++)
            {
                byte j = buffer[i];
                byte[] temp = new byte[1];
                temp[0] = j;
                Id += System.Text.Encoding.UTF8.GetString(temp);
            }

            if (Id != "DSBB")
            {
                throw new Exception("Not a Surfer 6 binary grid. ID = " + Id);
            }

            inputStream.Read(buffer, 0, 2);

            Nx = BitConverter.ToInt16(buffer, 0);

            inputStream.Read(buffer, 0, 2);

            Ny = BitConverter.ToInt16(buffer, 0);

            inputStream.Read(buffer, 0, 8);

            Xlo = BitConverter.ToDouble(buffer, 0);

            inputStream.Read(buffer, 0, 8);

            Xhi = BitConverter.ToDouble(buffer, 0);

            inputStream.Read(buffer, 0, 8);

            Ylo = BitConverter.ToDouble(buffer, 0);

            // With correctInvalidHemisphere set, a negative Y is shifted up by 10,000,000, so
            // -250000 becomes 9750000; Yhi gets the same treatment below.
            if (Ylo < 0 & correctInvalidHemisphere)
            {
                Ylo = Ylo + 10000000;
            }

            inputStream.Read(buffer, 0, 8);

            Yhi = BitConverter.ToDouble(buffer, 0);

            if (Yhi < 0 & correctInvalidHemisphere)
            {
                Yhi = Yhi + 10000000;
            }

            inputStream.Read(buffer, 0, 8);

            Zlo = BitConverter.ToDouble(buffer, 0);

            inputStream.Read(buffer, 0, 8);

            Zhi = BitConverter.ToDouble(buffer, 0);
        }

        public void ReadProperties(BufferedStream inputStream, bool correctInvalidHemisphere)
        {
            // Header layout is a 4-byte ID, Nx and Ny as 2-byte integers, then Xlo, Xhi, Ylo, Yhi,
            // Zlo and Zhi as 8-byte doubles: 4 + 2×2 + 6×8 = 56 bytes, read in one call.
            var buffer = new byte[56];
            var read = inputStream.Read(buffer, 0, buffer.Length);

            // A short read, such as from a truncated file, throws here instead of decoding a
            // partly filled buffer.
            if (read != buffer.Length)
            {
                throw new InvalidOperationException($"Expected to read {buffer.Length} bytes but only got {read}.");
            }

            var span = new Span<byte>(buffer);

            Id = System.Text.Encoding.UTF8.GetString(span.Slice(0, 4));
            if (Id != "DSBB")
            {
                throw new Exception("Not a Surfer 6 binary grid. ID = " + Id);
            }
            Nx = BitConverter.ToInt16(span.Slice(4, 2));
            Ny = BitConverter.ToInt16(span.Slice(6, 2));
            Xlo = BitConverter.ToDouble(span.Slice(8, 8));
            Xhi = BitConverter.ToDouble(span.Slice(16, 8));
            Ylo = BitConverter.ToDouble(span.Slice(24, 8));
            if (Ylo < 0 & correctInvalidHemisphere)
            {
                Ylo += 10000000;
            }
            Yhi = BitConverter.ToDouble(span.Slice(32, 8));
            if (Yhi < 0 & correctInvalidHemisphere)
            {
                Yhi += 10000000;
            }
            Zlo = BitConverter.ToDouble(span.Slice(40, 8));
            Zhi = BitConverter.ToDouble(span.Slice(48, 8));
        }

        private void InitializeFile()
        {
            var extension = Path.GetExtension(FileName);
            // Only the exact lowercase extensions .grd and .bmp load a companion: .grd pairs with
            // .gdw and .bmp with .bpw, so field.grd loads field.gdw from the same folder. Any
            // other name leaves every companion-derived property at its default.
            if (extension == ".grd" || extension == ".bmp")
            {
                var gridRelatedFileExtension = Path.GetExtension(FileName).ToLowerInvariant() == ".grd" ? ".gdw" : ".bpw";
                LoadExtendedAttributesFile(Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName), gridRelatedFileExtension);
            }
        }

        private void InitializeStream(FieldFileSyncItem item)
        {
            // Takes the first companion whose name the helper recognizes as .gdw or .bpw. If there
            // is none, or no stream for it, the properties keep their defaults and no error is
            // raised.
            var gdwFile = item.CompanionFiles.FirstOrDefault(x =>
                TDExtensionHelper.IsGdw(x.Data.FileName) || TDExtensionHelper.IsBpw(x.Data.FileName));
            if (gdwFile == null)
            {
                return;
            }
            var s = gdwFile.GetItemStream();
            if (s == null)
            {
                return;
            }
            LoadExtendedAttributesStream(s);
        }

        public void LoadExtendedAttributesFile(string folder, string baseFilename, string extension = ".gdw")
        {
            var gdwFile = File.ReadAllLines(Path.Combine(folder, baseFilename + extension));
            LoadExtendedAttributes(gdwFile);
        }

        protected void LoadExtendedAttributesStream(Stream gdwStream)
        {
            // Disposing the StreamReader also disposes gdwStream, so the caller cannot reuse that
            // stream afterwards.
            using (var sr = new StreamReader(gdwStream))
            {
                var lines = new List<string>();
                for (string line; (line = sr.ReadLine()) != null;)
                {
                    lines.Add(line);
                }
                LoadExtendedAttributes(lines.ToArray());
            }
        }

        private void LoadExtendedAttributes(string[] gdwFile)
        {
            Xres = float.Parse(gdwFile[0], CultureInfo.InvariantCulture);
            field1 = int.Parse(gdwFile[1]);
            field2 = int.Parse(gdwFile[2]);
            Yres = float.Parse(gdwFile[3], CultureInfo.InvariantCulture);
            Easting = double.Parse(gdwFile[4], CultureInfo.InvariantCulture);
            Northing = double.Parse(gdwFile[5], CultureInfo.InvariantCulture);
            // A negative Northing is always shifted by 10,000,000 here, with no flag, unlike in
            // the header readers.
            if (Northing < 0)
            {
                Northing = Northing + 10000000;
            }
            try
            {
                minDataValue = double.Parse(gdwFile[6], CultureInfo.InvariantCulture);
                try
                {
                    maxDataValue = double.Parse(gdwFile[7], CultureInfo.InvariantCulture);
                }
                catch (OverflowException ex)
                {
                    // Only an overflow with this exact message becomes double.MaxValue. Any other
                    // overflow is rethrown, then swallowed by the outer catch, which leaves
                    // maxDataValue unchanged.
                    if (ex.Message.Contains("Value was either too large or too small for a Double"))
                    {
                        maxDataValue = double.MaxValue;
                    }
                    else
                    {
                        throw;
                    }
                }


                units = gdwFile[8];
                decimalPrecision = int.Parse(gdwFile[9]);
            }
            catch (Exception)
            {
            }
        }
    }
}
