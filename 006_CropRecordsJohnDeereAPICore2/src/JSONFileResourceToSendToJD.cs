/*
 * Builds a file resource body: the constructor adds one owning-organization link, one metadata
 * entry with placeholder name and value, and a placeholder MIME type, all held in public fields
 * that can be changed afterwards.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONFileResourceToSendToJD
    {
        public List<JSONResponseLinkWithoutType> links;
        public string mimeType;
        public List<JSONFileMetadata> metadata;
        public JSONFileResourceToSendToJD(string OrgID,
                        string protocol, string server)
        {
            links = new List<JSONResponseLinkWithoutType>();
            JSONResponseLinkWithoutType MyResource = new JSONResponseLinkWithoutType();
            // The three parts are joined with no separator added, so protocol and server must
            // already carry their own separators.
            MyResource.uri = protocol + server + "/platform/organizations/" + OrgID;
            MyResource.rel = "owningOrganization";
            links.Add(MyResource);
            metadata = new List<JSONFileMetadata>();
            JSONFileMetadata MyMetadata = new JSONFileMetadata();
            metadata.Add(MyMetadata);
            mimeType = "UNDEFINED_MIME_TYPE";
        }
    }
}
