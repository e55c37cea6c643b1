/*
 * Writes small NetCDF files through the builder from NetCdfFile.Create, reopens them with
 * NetCdfFile.Open, and checks that dimensions, data and attributes read back in both the classic
 * and the NetCDF-4 format. Each file gets a GUID name in the temp folder. It is deleted in finally
 * even when an assertion fails.
 */
using JalmeDor.NetCDF;
using JalmeDor.NetCDF.Model;

namespace JalmeDor.Tests;

public class NetCdfFileTests
{
    [Theory]
    [InlineData(NetCdfFormat.Classic)]
    [InlineData(NetCdfFormat.NetCdf4)]
    public void WrittenFileReadsBack(NetCdfFormat format)
    {
        string path = Path.Combine(Path.GetTempPath(), $"nc-{Guid.NewGuid():N}.nc");
        try
        {
            // The builder's using block ends before Open, so the file is closed before it is read
            // back.
            using (var builder = NetCdfFile.Create(path, format))
            {
                builder.AddDimension("x", 3);
                builder.AddVariable("elevation", NetCdfDataType.Double, "x")
                       .AddAttribute("units", "m")
                       .WriteData(new[] { 1.5, 2.5, 3.5 });
                builder.Save();
            }

            using var file = NetCdfFile.Open(path);
            Assert.Equal(3, file.Dimensions["x"].Length);
            var variable = file.GetVariable("elevation");
            Assert.Equal(new[] { 1.5, 2.5, 3.5 }, variable.Read<double>());
            Assert.Equal("m", variable.Attributes["units"].GetValue<string>());
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void SignedBytesReadBackWithTheirSignInAClassicFile()
    {
        string path = Path.Combine(Path.GetTempPath(), $"nc-{Guid.NewGuid():N}.nc");
        try
        {
            using (var builder = NetCdfFile.Create(path, NetCdfFormat.Classic))
            {
                builder.AddDimension("x", 3);
                // The classic NetCDF byte type is signed 8-bit, so -3 and the -127 fill value must
                // read back negative rather than as 253 and 129.
                builder.AddVariable("flag", NetCdfDataType.Byte, "x")
                       .AddAttribute("_FillValue", (sbyte)-127)
                       .WriteData(new sbyte[] { -3, 0, 100 });
                builder.Save();
            }

            using var file = NetCdfFile.Open(path);
            var variable = file.GetVariable("flag");
            Assert.Equal(new sbyte[] { -3, 0, 100 }, variable.Read<sbyte>());
            Assert.Equal((sbyte)-127, variable.Attributes["_FillValue"].GetValue<sbyte>());
        }
        finally
        {
            File.Delete(path);
        }
    }
}
