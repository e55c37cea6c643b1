using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    //basic JD Boundary class, used for UPLOAD ONLY, As they somehow use this different schema vs getting from JD
    //https://developer.deere.com/#/partner-center/program-resources/inbox/articles/ResourceApi/other/643465
    //file upload fails if name is missing
    public class JdBoundaryToUpload
    {
        [JsonProperty("@type")]
        public string? AtType { get; set; }
        /// <summary>
        /// Left optional here, but the existing comment above notes that the upload fails when name
        /// is missing.
        /// </summary>
        public string? name { get; set; }  //OPTIONAL
        public string? sourceType { get; set; }
        //  constructed as follows after serialization due to different structures vs getting file data updates
        //  serializeit here "multipolygons": [ [   [    [ lon1, lat1 ], ... [ lonN, latN ], [ lon1, lat1 ]   ]  ] ], 
        public List<JdBoundaryMultipolygon> multipolygons { get; set; }
        public bool active {get; set;}
        public bool irrigated {get; set;}
        public List<JSONResponseLink> links { get; set; }

        /// <summary>
        /// Leaves multipolygons and links null, so callers must assign them before use or
        /// serialization.
        /// </summary>
        public JdBoundaryToUpload()
        {
        }

    }

    //https://developer.deere.com/#/partner-center/program-resources/inbox/article/article/ResourceApi/other/515777
    public class JdBoundary
    {
        public string? AtType { get; set; }
        public string? Name { get; set; }
        public string? SourceType { get; set; }
        public DateTime ModifiedTime { get; set; }
        public JdBoundaryArea? Area { get; set; }
        public JdBoundaryArea? WorkableArea { get; set; }
        public JdBoundaryMultipolygon? Multipolygons { get; set; }
        public JdBoundaryExtent? Extents { get; set; }
        /// <summary>
        /// Null is expected for some boundary sources, so readers must check it before use.
        /// </summary>
        public string? BoundaryID { get; set; }  //will be NULL for VBTM
        public bool active { get; set; }
        public bool irrigated { get; set; }
        
        public JdBoundary() {
        }

    }

    public class JdBoundaryArea
    {
        public string? AtType { get; set; }
        public double ValueAsDouble { get; set; }
        public string? Unit { get; set; }
    }

    //one multipolygon: its rings, each a list of [ lon, lat ] points
    public class JdBoundaryMultipolygon
    {
        public string? AtType { get; set; }
        public List<List<double[]>> Rings { get; set; }

        public JdBoundaryMultipolygon()
        {
            Rings = new List<List<double[]>>();
        }
    }

    public class JdBoundaryExtent
    {
        public string? AtType { get; set; }
        public JSONResponseBoundaryMultipolygonPointData TopLeft { get; set; }
        public JSONResponseBoundaryMultipolygonPointData BottomRight { get; set; }
    }
}
