/*
 * Response payload for the org link: status flags, an error message, a company ID and name, and
 * two farm lists.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class SetJDOrgSettings2ResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
        public Guid CompanyID { get; set; } = System.Guid.Empty;
        public string CompanyName { get; set; } = "";
        /// <summary>
        /// Farms and CRFarms are public fields rather than properties, and both start as empty
        /// lists, so they are non-null on a new instance.
        /// </summary>
        public List<ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1> Farms = new List<ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1>();
        public List<ServerSync_JohnDeere_GetConfiguration_CropRecordsFarm_Result_V1> CRFarms = new List<ServerSync_JohnDeere_GetConfiguration_CropRecordsFarm_Result_V1>();
    }
}
