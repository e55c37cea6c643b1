/*
 * Request payload for uploading maps: local company and farm Guids alongside their external string
 * IDs, an AllFields flag and a per-field list.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class JDUploadStandardMaps2RequestDTO
    {
        public bool AllFields { get; set; }
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string JDOrgID { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
        public string JDFarmID { get; set; } = "";
        /// <summary>
        /// Fields starts as an empty list, so Add works on a new instance, and this class does not
        /// tie the list to AllFields.
        /// </summary>
        public List<ServerSync_JohnDeere_UploadStandardMaps_Field_Request_V1> Fields { get; set; } = new List<ServerSync_JohnDeere_UploadStandardMaps_Field_Request_V1>();
    }
}
