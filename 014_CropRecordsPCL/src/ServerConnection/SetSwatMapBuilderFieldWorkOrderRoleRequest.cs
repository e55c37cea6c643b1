/*
 * Asks the server to set a SwatMap builder role on a field work order for one contact. Both IDs go
 * into a request DTO sent through SimpleServerRequest, and the result DTO is returned, or null
 * when the request is unsuccessful.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class SetSwatMapBuilderFieldWorkOrderRoleRequest
    {
        public static async Task<SetSwatMapBuilderFieldWorkOrderRoleResultDTO?> SetSwatMapBuilderFieldWorkOrderRole(this MELLAREXServerConnection serverConnection, Guid fieldWorkOrderID, Guid contactID)
        {
            var req = new SetSwatMapBuilderFieldWorkOrderRoleRequestDTO()
            {
                FieldWorkOrderID = fieldWorkOrderID,
                ContactID = contactID
            };
            
            var ret = await serverConnection.SimpleServerRequest<SetSwatMapBuilderFieldWorkOrderRoleRequestDTO, SetSwatMapBuilderFieldWorkOrderRoleResultDTO>(req).ConfigureAwait(false);

            // A non-null result may still report Errors or an ErrorMessage. In that case
            // FarmContactID and FieldWorkOrderRoleID can remain Guid.Empty.
            if (!ret.Success)
            {
                return null;
            }

            return ret.Result;
        }
    }

    public class SetSwatMapBuilderFieldWorkOrderRoleRequestDTO
    {
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;
    }

    public class SetSwatMapBuilderFieldWorkOrderRoleResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// Both returned IDs default to Guid.Empty, so an unset value reads as the empty GUID
        /// rather than null.
        /// </summary>
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderRoleID { get; set; } = Guid.Empty;
    }

}
