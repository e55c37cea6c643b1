/*
 * Request body pairing a name with a company ID, both empty by default.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_AddLorbeBexViewer_Request_V1
    {
        public string LorbebexName { get; set; } = "";
        public Guid CompanyID { get; set; } = Guid.Empty;
    }
}
