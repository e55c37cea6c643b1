/*
 * Request payload for the union call: two WKT strings, both empty by default.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class PostGIS_ST_UnionRequestDTO
    {
        public string Wkt_A { get; set; } = string.Empty;
        public string Wkt_B { get; set; } = string.Empty;
    }
}
