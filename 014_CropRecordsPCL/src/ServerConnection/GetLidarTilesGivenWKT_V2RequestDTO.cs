/*
 * Request payload: a WKT string, empty by default, and a tile-format flag.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class GetLidarTilesGivenWKT_V2RequestDTO
    {
        public bool GenerateADMSFriendlyTiles { get; set; }
        public string Wkt { get; set; } = "";
    }
}
