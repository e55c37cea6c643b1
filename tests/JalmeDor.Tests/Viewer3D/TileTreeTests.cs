/*
 * Checks that a TileTree whose downloader returns one blank 256 by 256 PNG for every tile soon
 * answers a query with four quads. The tree is polled because tiles load in the background, and
 * the temporary PNG is deleted in the finally block.
 */
using System.Drawing;
using CropRecordsPCL.Maps;
using CropRecordsPCL.TD;
using SkiaSharp;

namespace JalmeDor.Tests.Viewer3D;

/// <summary>
/// The map's tile pyramid as the map control queries it, again and again while tiles download.
/// </summary>
public class TileTreeTests
{
    [Fact]
    public void TheRootTileLoadsAndItsChildrenDownloadThroughTheTreesDownloader()
    {
        string png = Path.Combine(Path.GetTempPath(), "tile-" + Guid.NewGuid() + ".png");
        using (var bitmap = new SKBitmap(256, 256))
        using (var file = File.Create(png))
            bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
        try
        {
            var tree = new TileTree<Quad>(new TileTreeOptions());
            tree.SetMapTileDownloader(new OneTile(png));

            var quads = new List<QuadTreeNode<Quad>>();
            // At most 500 polls 20 ms apart, about ten seconds in all, before the assert fails.
            for (int i = 0; i < 500 && quads.Count < 4; i++)
            {
                quads = tree.QueryQuads(new PointF(0, 0), 1, 360f);
                Thread.Sleep(20);
            }

            Assert.Equal(4, quads.Count);
        }
        finally
        {
            File.Delete(png);
        }
    }

    class OneTile(string path) : IMapTileDownloader
    {
        /// <summary>
        /// Ignores z, x and y and completes at once.
        /// </summary>
        public Task<string> GetTile(int z, int x, int y) => Task.FromResult(path);
    }
}
