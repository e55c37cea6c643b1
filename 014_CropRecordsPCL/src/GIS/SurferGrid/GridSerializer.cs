/*
 * Serializes the whole grid object to a JSON string with Json.NET's default settings.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridSerializer
    {
        public static string JSONSerializeObject(this Grid g)
        {
            return JsonConvert.SerializeObject(g);
        }
    }
}
