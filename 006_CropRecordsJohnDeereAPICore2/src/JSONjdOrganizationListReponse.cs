using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    /// <summary>
    /// One page of organisations. There is no constructor, so Links and OrgData are null when the
    /// reply omits them.
    /// </summary>
    public class JSONjdOrganizationListReponse
    {
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> Links { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("values")]
        public List<JSONResponseOrgData> OrgData { get; set; }
    }

}
