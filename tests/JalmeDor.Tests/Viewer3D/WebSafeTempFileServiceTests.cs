/*
 * Round-trips SkiaSharp bitmaps through WebSafeTempFileService's PNG data URLs, with and without
 * the data URL prefix. It also checks that Create makes an empty file named with a 32 hex-digit
 * salt, an underscore and the given name.
 */
using JalmeDor.Core.Blazor.Services;
using SkiaSharp;

namespace JalmeDor.Tests.Viewer3D;

public class WebSafeTempFileServiceTests
{
    [Fact]
    public void ADataUrlOfABitmap_ReadsBackAsTheBitmap()
    {
        var service = new WebSafeTempFileService();
        using var bitmap = new SKBitmap(3, 2);
        bitmap.Erase(SKColors.Red);

        string dataUrl = service.CreateDataUrl(bitmap);
        using var read = service.Base64ToSKBitmap(dataUrl);

        Assert.StartsWith("data:image/png;base64,", dataUrl);
        // Pixel (2, 1) is the bottom-right corner, and because PNG is lossless the red comes back
        // exactly.
        Assert.Equal((3, 2, SKColors.Red), (read.Width, read.Height, read.GetPixel(2, 1)));
    }

    [Fact]
    public void BareBase64_ReadsBackAsTheBitmap()
    {
        var service = new WebSafeTempFileService();
        using var bitmap = new SKBitmap(3, 2);

        string dataUrl = service.CreateDataUrl(bitmap);
        // Cuts everything up to and including the comma, so only the Base64 payload is passed in.
        using var read = service.Base64ToSKBitmap(dataUrl.Substring(dataUrl.IndexOf(',') + 1));

        Assert.Equal((3, 2), (read.Width, read.Height));
    }

    [Fact]
    public void Create_MakesAnEmptyFileWithTheSaltBeforeTheName()
    {
        var service = new WebSafeTempFileService();

        string path = service.Create("a.png");

        Assert.Equal(0, new FileInfo(path).Length);
        Assert.Matches("^[0-9a-f]{32}_a.png$", Path.GetFileName(path));
        File.Delete(path);
    }
}
