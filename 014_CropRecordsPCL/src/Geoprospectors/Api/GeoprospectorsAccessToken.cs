/*
 * Holds the token response from the authentication service, deserialized by Newtonsoft.Json. JSON
 * keys containing spaces, such as "Access Token", are mapped with JsonProperty. Properties without
 * the attribute are matched by their own names.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Geoprospectors.Api
{
    public class GeoprospectorsAccessToken
    {
        [JsonProperty(PropertyName = "User Name")]
        public string UserName { get; set; }

        public string Company { get; set; }
        public string[] Systems { get; set; }

        [JsonProperty(PropertyName = "userclass")]
        public string Userclass { get; set; }

        public string Mail { get; set; }

        [JsonProperty(PropertyName = "Access Token")]
        public string AccessToken { get; set; }

        public string CustNr { get; set; }

        /// <summary>
        /// The issued and expires times stay as raw strings and are never parsed into dates.
        /// </summary>
        [JsonProperty(PropertyName = "issued")]
        public string Issued { get; set; }

        [JsonProperty(PropertyName = "expires")]
        public string Expires { get; set; }
    }
}
