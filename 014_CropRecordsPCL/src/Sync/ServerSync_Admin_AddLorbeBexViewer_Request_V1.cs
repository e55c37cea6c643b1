/*
 * Admin request pairing a name with a company ID; both start empty.
 */
using System;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_Admin_AddLorbeBexViewer_Request_V1
    {
        public string LorbebexName { get; set; } = "";
        public Guid CompanyID { get; set; } = Guid.Empty;
    }
}
