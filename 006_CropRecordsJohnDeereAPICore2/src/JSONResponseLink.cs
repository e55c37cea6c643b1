/*
 * Link classes that Newtonsoft.Json fills from "rel"/"uri" pairs, with or without "@type" and a
 * followable flag.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseLink
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("rel")]
        public string Rel { get; set; }
        [JsonProperty("uri")]
        public string Uri { get; set; }

        /// <summary>
        /// Newtonsoft.Json runs this constructor before setting members, so a key absent from the
        /// JSON keeps its placeholder text, while a key present with null overwrites it with null.
        /// </summary>
        public JSONResponseLink()
        {
            AtType = "UNDEFINED_ATTYPE";
            Rel = "UNDEFINED_REL";
            Uri = "UNDEFINED_URI";
        }
    }

    public class JSONResponseLinkFollowable
    {
        [JsonProperty("@type")]
        public string AtType { get; set; } 
        [JsonProperty("rel")]
        public string Rel { get; set; } 
        [JsonProperty("uri")]
        public string Uri { get; set; } 
        [JsonProperty("followable")]
        public bool Followable { get; set; } = false;

        public JSONResponseLinkFollowable()
        {
            AtType = "UNDEFINED_ATTYPE";
            Rel = "UNDEFINED_REL";
            Uri = "UNDEFINED_URI";
        }
    }

    public class JSONResponseLinkWithoutType
    {
        [JsonProperty("rel")]
        public string rel { get; set; }
        [JsonProperty("uri")]
        public string uri { get; set; }
        public JSONResponseLinkWithoutType()
        {
            rel = "UNDEFINED_REL";
            uri = "UNDEFINED_URI";
        }
    }
}
