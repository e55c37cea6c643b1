/*
 * Queries a land-locations web API and holds the JSON shapes it returns, along with classes for
 * PDAL info and metadata JSON. A constructor sets the base address in a static field, so every
 * instance shares it and the most recently constructed one decides where all calls go. Each query
 * method builds a path with a query string and passes it to HttpGet. HttpGet downloads the whole
 * body synchronously and deserializes it with Newtonsoft.Json into the matching
 * LandLocations_Result subclass. Network and JSON errors are not caught here, so they reach the
 * caller.
 */
using CropRecordsPCL.LandLocations;
using Newtonsoft.Json;
using System.Net;

namespace CropRecordsPCL.LandLocations
{
     
    /// <summary>
    /// Client for the land-locations API; all four query methods go through HttpGet and return
    /// whatever the server's JSON deserializes to.
    /// </summary>
    public class CRLandLocationsServer
    {
        /// <summary>
        /// Default connects to the test server
        /// </summary>
        private static string serverToUse = "https://test7.landlocations.example";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isProduction">If true will use the production server instead of the test server</param>
        [Obsolete("CRLandLocationsServer(Boolean isProduction) is Obsolete use CRLandLocationsServer(string landLocationsApiPath)")]
        public CRLandLocationsServer(bool isProduction)
        {
            // ServicePointManager.DefaultConnectionLimit is process-wide, so building any instance
            // raises the per-host connection limit for all HTTP traffic in the process, not just
            // for this class.
            System.Net.ServicePointManager.DefaultConnectionLimit = 100;

            // With false nothing is assigned, so the static address stays at whatever it holds
            // now, which may be an address set by an earlier instance rather than the test server.
            if (isProduction == true)
            {
                serverToUse = "https://new.landlocations.example";
            }
        }

        public CRLandLocationsServer(string landLocationsApiPath)
        {
            System.Net.ServicePointManager.DefaultConnectionLimit = 100;

            serverToUse = "https://" + landLocationsApiPath;
        }

        /// <summary>
        /// Used when calling another servers Api to do the actions and/or return land locations
        /// </summary>
        /// <param name="api">api call path on the server</param>
        private T HttpGet<T>(string api)
        {
            // Plain concatenation, so every api path must begin with "/" and the base address must
            // not end with one, or the URL gets a missing or doubled slash.
            string _url = serverToUse + api;
            T returnObj = default(T);

            using (var client = new WebClient())
            {
                // OpenRead blocks until the response starts; a failing HTTP status raises a
                // WebException that propagates out of HttpGet.
                using (Stream stream = client.OpenRead(_url))
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        // The whole response body is read into memory as one string before
                        // parsing.
                        string content = reader.ReadToEnd();
                        stream.Close();
                        reader.Close();
                        // A body whose JSON does not fit T throws out of this method; a body that
                        // is the literal null yields null for a reference type T.
                        returnObj = JsonConvert.DeserializeObject<T>(content);
                    }
                }
                client.Dispose();
            }

            return returnObj;
        }

        /// <summary>
        /// Returns the land location containing one point, e.g. latitude 52.5 and longitude -106.25
        /// request "/api1/LandLocations/AtPoint?Lat=52.5&amp;Lon=-106.25".
        /// </summary>
        public LandLocations_Result_Field FieldAtPoint(double latitude, double longitude)
        {
            // The doubles are formatted with the invariant culture, so the decimal separator is
            // always a point whatever the current culture.
            var result = HttpGet<LandLocations_Result_Field>(FormattableString.Invariant($"/api1/LandLocations/AtPoint?Lat={latitude}&Lon={longitude}"));

            return result;
        }

        /// <summary>
        /// Sends the four rectangle bounds in max-then-min order, with maxRows passed through as
        /// the maxrows query value; invariant formatting keeps each double readable as a URL value
        /// in any culture.
        /// </summary>
        public LandLocations_Result_FieldsInRectangle FieldsInRectangle(double maxLatitude, double minLatitude, double maxLongitude, double minLongitude, int maxRows)
        {

            var result = HttpGet<LandLocations_Result_FieldsInRectangle>(FormattableString.Invariant($"/api1/LandLocations/InRectangle?maxlat={maxLatitude}&minlat={minLatitude}&maxlon={maxLongitude}&minlon={minLongitude}&maxrows={maxRows}"));

            return result;
        }
        /// <summary>
        /// Same query shape as FieldsInRectangle but against the Township endpoint, deserialized
        /// into township outlines rather than land locations.
        /// </summary>
        public LandLocations_Result_TownshipsInRectangle TownshipsInRectangle(double maxLatitude, double minLatitude, double maxLongitude, double minLongitude, int maxRows)
        {
            var result = HttpGet<LandLocations_Result_TownshipsInRectangle>(FormattableString.Invariant($"/api1/Township/InRectangle?maxlat={maxLatitude}&minlat={minLatitude}&maxlon={maxLongitude}&minlon={minLongitude}&maxrows={maxRows}"));

            return result;
        }

        /// <summary>
        /// Looks up fields by a country and a land-location text, for example country "CA" with
        /// land location "1-2-3 W4".
        /// </summary>
        public LandLocations_Result_FieldsAtLandLocation FromLandLocation(string country, string landLocation, int maxRows)
        {
            // Both strings are free text and are URL-encoded so spaces, ampersands and similar
            // characters cannot break the query; WebUtility.UrlEncode turns "1-2-3 W4" into
            // "1-2-3+W4".
            string countryencoded = WebUtility.UrlEncode(country);
            string landLocationEncoded = WebUtility.UrlEncode(landLocation);

            var result = HttpGet<LandLocations_Result_FieldsAtLandLocation>($"/api1/LandLocations/FromLandLocation?Country={countryencoded}&LandLocation={landLocationEncoded}&MaxRows={maxRows}");

            return result;
        }

    }

    #region Results
    /// <summary>
    /// Common base of every API result: Success reports the server's outcome and ErrorMessage
    /// starts as an empty string rather than null.
    /// </summary>
    public class LandLocations_Result
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; } = "";
    }

    public class LandLocations_Result_Country : LandLocations_Result
    {
        public string Country { get; set; } = "";
    }

    public class LandLocations_Result_State : LandLocations_Result
    {
        public string State { get; set; } = "";
    }

    /// <summary>
    /// Field starts as an empty LandLocation_Result, so it is non-null when the JSON omits the
    /// property.
    /// </summary>
    public class LandLocations_Result_Field : LandLocations_Result
    {
        public LandLocation_Result Field { get; set; } = new LandLocation_Result();
    }

    public class LandLocations_Result_FieldsInRectangle : LandLocations_Result
    {
        /// <summary>
        /// Starts as an empty list, so a response without Fields still gives a list the caller can
        /// loop over.
        /// </summary>
        public List<LandLocation_Result> Fields { get; set; } = new List<LandLocation_Result>();
    }

    public class LandLocations_Result_FieldsAtLandLocation : LandLocations_Result
    {
        public List<LandLocation_Result> Fields { get; set; } = new List<LandLocation_Result>();
    }

    public class LandLocations_Result_TownshipsInRectangle : LandLocations_Result
    {
        /// <summary>
        /// The list holds townships but is named Fields, so the server's JSON must use the key
        /// "Fields" for this result too.
        /// </summary>
        public List<Township_Result> Fields { get; set; } = new List<Township_Result>(); 
    }

    /// <summary>
    /// One land location with its outline as WKT and its centre point.
    /// </summary>
    public class LandLocation_Result
    {
        /// <summary>
        /// The land location as text, in the same form that FromLandLocation accepts as input.
        /// </summary>
        public string LandLocation { get; set; } = "";
        public string Country { get; set; } = "";
        public string State { get; set; } = "";
        public string Shape { get; set; } = "";
        /// <summary>
        /// CenterLat and CenterLon default to 0 when the JSON leaves them out, which cannot be told
        /// apart from a real zero coordinate.
        /// </summary>
        public double CenterLat { get; set; }
        public double CenterLon { get; set; }
    }

    /// <summary>
    /// One township with its outline as WKT.
    /// </summary>
    public class Township_Result
    {
        public string Township { get; set; } = "";
        public string Shape { get; set; } = "";
    }
    #endregion

    #region Json for PDAL Metadata and Contours
    /// <summary>
    /// Top level of PDAL info JSON: the file name, the PDAL version and the statistics block.
    /// </summary>
    public class jsonPDALInfo
    {
        public string filename { get; set; }
        public string pdal_version { get; set; }
        public jsonPDALInfoStats stats { get; set; }
    }

    public class jsonPDALInfoBbox
    {
        /// <summary>
        /// JsonProperty maps the JSON key "EPSG:4326", which cannot be a C# identifier, onto this
        /// property.
        /// </summary>
        [JsonProperty("EPSG:4326")]
        public jsonPDALInfoBboxEPSG4326 EPSG4326 { get; set; }
        public jsonPDALInfoBboxNative native { get; set; }
    }

    /// <summary>
    /// The same bounds given in EPSG:4326 latitude and longitude, with the boundary as a string.
    /// </summary>
    public class jsonPDALInfoBboxEPSG4326
    {
        public jsonPDALInfoBbox2 bbox { get; set; }
        public string boundary { get; set; }
    }

    /// <summary>
    /// Bounds and boundary in the point cloud's own native coordinate system.
    /// </summary>
    public class jsonPDALInfoBboxNative
    {
        public jsonPDALInfoBbox2 bbox { get; set; }
        public string boundary { get; set; }
    }

    /// <summary>
    /// A three-dimensional bounding box given as minimum and maximum values for x, y and z.
    /// </summary>
    public class jsonPDALInfoBbox2
    {
        public double maxx { get; set; }
        public double maxy { get; set; }
        public double maxz { get; set; }
        public double minx { get; set; }
        public double miny { get; set; }
        public double minz { get; set; }
    }

    /// <summary>
    /// Summary statistics for one dimension, identified by name and position.
    /// </summary>
    public class jsonPDALInfoStatistic
    {
        public double average { get; set; }
        public int count { get; set; }
        public double maximum { get; set; }
        public double minimum { get; set; }
        public string name { get; set; }
        public int position { get; set; }
        public double stddev { get; set; }
        public double variance { get; set; }
    }

    public class jsonPDALInfoStats
    {
        public jsonPDALInfoBbox bbox { get; set; }
        public List<jsonPDALInfoStatistic> statistic { get; set; }
    }

    /// <summary>
    /// Top level of PDAL metadata JSON, with its metadata block nested under the "metadata" key.
    /// </summary>
    public class jsonPDALMetadataObject
    {
        public string filename { get; set; }
        public jsonPDALMetadata metadata { get; set; }
        public string pdal_version { get; set; }
    }

    public class jsonPDALMetadata
    {
        public jsonPDALMetadataUnits units { get; set; }
        /// <summary>
        /// vlr_0 and vlr_1 are separate classes with identical fields, bound to the JSON keys vlr_0
        /// and vlr_1.
        /// </summary>
        public jsonPDALMetadataVlr0 vlr_0 { get; set; }
        public jsonPDALMetadataVlr1 vlr_1 { get; set; }
    }

    public class jsonPDALMetadataUnits
    {
        public string horizontal { get; set; }
        public string vertical { get; set; }
    }

    public class jsonPDALMetadataVlr0
    {
        public string data { get; set; }
        public string description { get; set; }
        public int record_id { get; set; }
        public string user_id { get; set; }
    }

    public class jsonPDALMetadataVlr1
    {
        public string data { get; set; }
        public string description { get; set; }
        public int record_id { get; set; }
        public string user_id { get; set; }
    }
    #endregion

}
