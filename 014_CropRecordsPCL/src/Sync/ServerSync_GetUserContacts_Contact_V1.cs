/*
 * Without attributes, all three public properties are serialized under their own names.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_GetUserContacts_Contact_V1
    {
        public Guid ContactID { get; set; } = Guid.Empty;
        public string ContactName { get; set; } = "";
        public string CompanyName { get; set; } = "";
    }
}
