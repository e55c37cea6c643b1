/*
 * Builds a field object for serialization. It holds the field's name, an archived flag set to
 * false, one farm and one client each wrapped in a list inside its own object, and a contribution
 * definition link. The small wrapper types produce the nested shape farms.farms[] and
 * clients.clients[], which the serializer writes from the property names.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONNewFieldToSendToJDFarmsFarm
    {
        public string name { get; set; }
    }
    public class JSONNewFieldToSendToJDFarms
    {
        public List<JSONNewFieldToSendToJDFarmsFarm> farms { get; set; }
    }
    public class JSONNewFieldToSendToJDClientsClient
    {
        public string name { get; set; }
    }
    public class JSONNewFieldToSendToJDClients
    {
        public List<JSONNewFieldToSendToJDClientsClient> clients { get; set; }
    }

    public class JSONNewFieldToSendToJD
    {
        public string name { get; set; }
        public bool archived { get; set; }
        public JSONNewFieldToSendToJDFarms farms { get; set; }
        public JSONNewFieldToSendToJDClients clients { get; set; }
        public List<JSONResponseLink> links { get; set; }
        /// <summary>
        /// Each call creates exactly one farm and one client; any more must be added to the lists
        /// afterwards.
        /// </summary>
        public JSONNewFieldToSendToJD(string fieldName, string farmName, 
                                      string clientName, 
                                      string protocol, string server, 
                                      string contributionDefinition)
        {
            name = fieldName;
            archived = false;
            name = fieldName;
            JSONNewFieldToSendToJDFarmsFarm MyFarm = new JSONNewFieldToSendToJDFarmsFarm();
            MyFarm.name = farmName;
            farms = new JSONNewFieldToSendToJDFarms();
            farms.farms = new List<JSONNewFieldToSendToJDFarmsFarm>();
            farms.farms.Add(MyFarm);
            JSONNewFieldToSendToJDClientsClient MyClient = new JSONNewFieldToSendToJDClientsClient();
            MyClient.name = clientName;
            clients = new JSONNewFieldToSendToJDClients();
            clients.clients = new List<JSONNewFieldToSendToJDClientsClient>();
            clients.clients.Add(MyClient);
            links = new List<JSONResponseLink>();
            JSONResponseLink MyResource = new JSONResponseLink();
            MyResource.AtType = "Link";
            // This link uses JSONResponseLink with its type set to "Link", unlike the other
            // builders. The URI joins protocol, server and path with no separator added.
            MyResource.Uri = protocol + server + "/platform/contributionDefinitions/" + contributionDefinition;
            MyResource.Rel = "contributionDefinition";
            links.Add(MyResource);
        }
    }
}
