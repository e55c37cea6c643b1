/*
 * Converts between a GeoJSON Feature and WKT through GeoLibrary. The WKT-to-GeoJSON direction
 * builds the Feature string by hand, with a new GUID id and string-valued properties.
 */
using System.Dynamic;

using GeoLibrary.IO.GeoJson;
using GeoLibrary.IO.Wkt;
using GeoLibrary.Model;
using Newtonsoft.Json;

namespace CropRecordsPCL.GIS
{
    public static class FormatConverters
    {
        public static string GetWKTFromGeoJson(string geoJson)
        {
            // The input must be an object with a geometry member; only that member is
            // re-serialized and parsed, and the rest of the Feature is dropped.
            dynamic tmp = JsonConvert.DeserializeObject<ExpandoObject>(geoJson);
            var geometry = JsonConvert.SerializeObject(tmp.geometry);
            var converted = Geometry.FromGeoJson(geometry);
            return WktWriter.ToWkt(converted);
        }


        public static string GetGeoJsonFromWKT(string wkt, Dictionary<string, string> properties)
        {
            var geometry = Geometry.FromWkt(wkt);
            var converted = GeoJsonWriter.ToGeoJson(geometry);
            string crlfjson = "{";
            crlfjson += "\"id\": \"" + Guid.NewGuid().ToString() + "\",";
            crlfjson += "\"type\": \"Feature\",";
            crlfjson += "\"geometry\":";
            crlfjson += converted;
            crlfjson += ",";
            crlfjson += "\"properties\":";
            crlfjson += "{";
            string proptxt = string.Empty;
            foreach (var prop in properties)
            {
                // A comma goes before each property after the first; every value is written as a
                // JSON string between quotes, as given.
                if (!string.IsNullOrWhiteSpace(proptxt))
                {
                    proptxt += ",";
                }
                proptxt += "\"" + prop.Key + "\": \"" + prop.Value + "\"";
            }
            crlfjson += proptxt;
            crlfjson += "}";
            crlfjson += "}";
            return crlfjson;
        }
    }
}
