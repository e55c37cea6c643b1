/*
 * Provides map tiles by checking a temp-folder cache first and otherwise downloading through the
 * server connection. It uses the same cache folder and .png naming as MapTileManager, so a tile
 * saved by either one is served by the other.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Maps
{
    [SRDISingletonAsInterfaces]
    public class MapTileDownloaderAzureMaps : IMapTileDownloader
    {
        private readonly MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// The server connection is injected and kept for every tile download.
        /// </summary>
        public MapTileDownloaderAzureMaps(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }

        public async Task<string> GetTile(int z, int x, int y)
        {
            // The cache folder is
            // temp/CropRecords/TemporaryFiles/Tiles/tiles.maptiles.example/z/x/, so tile z=3, x=5,
            // y=2 is cached as .../3/5/2.png; the folder is created on first use.
            string dir = Path.Combine(Path.Combine(Path.GetTempPath(), "CropRecords", "TemporaryFiles"), "Tiles", "tiles.maptiles.example/" + z + "/" + x + "/");
            if (Directory.Exists(dir) == false)
            {
                Directory.CreateDirectory(dir);
            }

            string fileType = ".png";

            string localFileName = Path.Combine(dir, y.ToString() + fileType);
            // An existing file counts as cached only when its length is above zero, the same
            // check MapTileManager makes.
            if (File.Exists(localFileName) == true && new FileInfo(localFileName).Length > 0)
            {
                return localFileName;
            }

            // Asks the server connection for the "microsoft.base.road" tile and writes it to
            // localFileName, with no way to cancel; on true the cached path is returned.
            if (await _serverConnection.DownloadMapTile("microsoft.base.road", x, y, z, localFileName, CancellationToken.None).ConfigureAwait(false))
            {
                return localFileName;
            }

            // An empty string tells the caller that no tile is available.
            return "";
        }
    }
}
