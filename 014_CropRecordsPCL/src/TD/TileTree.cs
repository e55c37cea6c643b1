/*
 * Tile quad tree rooted at tile (0,0) on level 0 that hands a tile downloader down to its nodes.
 */
using CropRecordsPCL.Maps;

namespace CropRecordsPCL.TD
{
    public class TileTree<T> : QuadTree<T> where T : Quad, new()
    {
        private IMapTileDownloader _mapTileDownloader;

        public TileTree(TileTreeOptions options)
        {
            Root = new TileTreeNode<T>(options, 0, 0, 0);
        }

        /// <summary>
        /// Only the first downloader is kept, and later calls return without effect. Nodes created
        /// later get it from their parent.
        /// </summary>
        public void SetMapTileDownloader(IMapTileDownloader mapTileDownloader)
        {
            if (_mapTileDownloader != null)
                return;

            _mapTileDownloader = mapTileDownloader;
            if (Root == null)
                return;

            ((TileTreeNode<T>)Root).SetMapTileDownloader(_mapTileDownloader);
        }
    }
}
