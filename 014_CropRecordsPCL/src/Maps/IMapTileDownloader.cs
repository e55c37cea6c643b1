/*
 * Asynchronously fetches a map tile addressed by three integers and returns a string.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.Maps
{
    public interface IMapTileDownloader
    {
        Task<string> GetTile(int z, int x, int y);
    }
}
