/*
 * Builds the body for a map layer summary. JSONFileMetadata is a name/value pair whose constructor
 * fills in placeholder text, and the file resource body reuses it too. The summary constructor
 * sets a placeholder title, text and date, an empty metadata list, and two links built from the
 * same protocol and server prefix: the owning organization first, then the contribution
 * definition. Newtonsoft serializes the public fields under their own names.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONFileMetadata
    {
        public string name;
        public string value;
        public JSONFileMetadata()
        {
            name = "UNDEFINED_NAME";
            value = "UNDEFINED_VALUE";
        }
    }

    public class JSONMapLayerSummaryToSendToJD
    {
        public List<JSONResponseLinkWithoutType> links;
        public string title;
        public string text;
        public List<JSONFileMetadata> metadata;
        public DateTime dateCreated;
        public JSONMapLayerSummaryToSendToJD(string OrgID, 
                         string protocol, string server, string ContribDef)
        {
            title = "DefaultTitle";
            text = "DefaultText";
            metadata = new List<JSONFileMetadata>();
            dateCreated = new DateTime(2000, 1, 1);
            links = new List<JSONResponseLinkWithoutType>();
            JSONResponseLinkWithoutType MyResource = new JSONResponseLinkWithoutType();
            MyResource.uri = protocol + server + "/platform/organizations/" + OrgID;
            MyResource.rel = "owningOrganization";
            JSONResponseLinkWithoutType MyResource2 = new JSONResponseLinkWithoutType();
            MyResource2.uri = protocol + server + "/platform/contributionDefinitions/" + ContribDef;
            MyResource2.rel = "contributionDefinition";
            links.Add(MyResource);
            links.Add(MyResource2);
        }
    }
}
