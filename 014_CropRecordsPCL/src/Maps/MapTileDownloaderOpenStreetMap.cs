/*
 * Supplies tiles by passing them to MapTileManager with the None base map type.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.Maps
{
    public class MapTileDownloaderOpenStreetMap : IMapTileDownloader
    {
        public Task<string> GetTile(int z, int x, int y)
        {
            return MapTileManager.GetTile(CRBaseMapType.None, z, x, y);
        }


    }
}
