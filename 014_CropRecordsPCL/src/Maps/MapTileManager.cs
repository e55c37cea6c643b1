/*
 * Returns a local path for a map tile. It serves the file from a temp-folder cache when it exists
 * and is non-empty, and otherwise downloads it over HTTP from the tile server. Only
 * CRBaseMapType.None is served; any other type returns an empty string. The download is written to
 * a ".tmp" file first and renamed only when it has content. Any exception during the download is
 * swallowed and reported as an empty string.
 */
using CropRecordsPCL.ServerConnection;
using System.Net;

namespace CropRecordsPCL.Maps;

[Obsolete("Replacing with IMapTileDownloader")]
public static class MapTileManager
{
    public static async Task<string> GetTile(CRBaseMapType baseMapType, int z, int x, int y)
    {
        // Creates the cache folder
        // temp/CropRecords/TemporaryFiles/Tiles/tiles.maptiles.example/z/x/ before any type check,
        // so the folder exists even for requests that end up returning an empty string.
        string dir = Path.Combine(Path.Combine(Path.GetTempPath(), "CropRecords", "TemporaryFiles"), "Tiles", "tiles.maptiles.example/" + z + "/" + x + "/");
        if (Directory.Exists(dir) == false)
        {
            Directory.CreateDirectory(dir);
        }

        string fileType = ".png";
        if (baseMapType == CRBaseMapType.Naip)
        {
            fileType = ".jpg";
        }

        // Only the None type goes past this point; every other type returns an empty string
        // without a cache lookup or download.
        if (baseMapType != CRBaseMapType.None)
        {
            return "";
        }

        string localFileName = Path.Combine(dir, y.ToString() + fileType);
        FileInfo fileInfo = new FileInfo(localFileName);
        // A zero-length file counts as missing, so an empty file left at the final name is
        // downloaded again.
        if (fileInfo.Exists == true &&
            fileInfo.Length > 0)
        {
            return localFileName;
        }

        return await GetTileFromCropRecordsTileServer(localFileName, z, x, y);
    }

    /// <summary>
    /// Downloads one tile to localFileName and returns that path, or an empty string when an
    /// exception occurs.
    /// </summary>
    private static async Task<string> GetTileFromCropRecordsTileServer(string localFileName, int z, int x, int y)
    {
        string globalFile = "";

        try
        {
            using (var client = new WebClient())
            {
                string globalFileName = "http://tiles.maptiles.example/tiles/" + z + "/" + x + "/" + y + ".png";
                // Writing to a ".tmp" sibling means the cached name only appears once a download
                // has finished and been renamed.
                string tempLocalFileName = localFileName + ".tmp";

                // A failing HTTP status or network error throws here and lands in the catch below.
                await client.DownloadFileTaskAsync(globalFileName, tempLocalFileName);
                FileInfo fileInfo = new FileInfo(tempLocalFileName);

                if (fileInfo.Exists == true &&
                   fileInfo.Length > 0)
                {
                    // File.Move throws if localFileName already exists, for example when another
                    // request cached the same tile meanwhile; the catch then turns that into an
                    // empty string.
                    File.Move(tempLocalFileName, localFileName);
                }

                globalFile = localFileName;
            }

        }
        catch
        {
            // Every exception, whether from the network or the file system, becomes an empty
            // string for the caller.
            globalFile = "";
        }

        return globalFile;
    }
}
