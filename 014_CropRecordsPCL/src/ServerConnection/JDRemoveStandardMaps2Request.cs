/*
 * Asks the server to remove standard maps for one field. The method builds a request carrying the
 * company Guid, the local farm Guid, and the linked farm and org string IDs, then adds exactly one
 * field entry. It sends the request through SimpleServerRequest and returns the result DTO, or
 * null when the call wrapper's Success is false.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class JDRemoveStandardMaps2Request
    {
        public static async Task<JDRemoveStandardMaps2ResultDTO?> JDRemoveStandardMaps2(
            this MELLAREXServerConnection serverConnection,
            Guid companyID,
            Guid farmID,
            string jdFarmID,
            string jdOrgID,
            Guid fieldID,
            string jdFieldID
            )
        {
            // AllFields is fixed at false, so the server receives only the entries in Fields,
            // which holds just the one field added below.
            var request = new JDRemoveStandardMaps2RequestDTO()
            {
                CompanyID = companyID,
                AllFields = false,
                FarmID = farmID,
                JDFarmID = jdFarmID,
                JDOrgID = jdOrgID
            };
            
            // Fields starts as an empty list from its initializer, so Add works without creating
            // it first. The entry pairs the local field Guid with its linked string ID.
            request.Fields.Add( new ServerSync_JohnDeere_RemoveStandardMaps_Field_Request_V1()
            {
                FieldID = fieldID,
                JDFieldID = jdFieldID
            } );

            var result = await serverConnection.SimpleServerRequest<JDRemoveStandardMaps2RequestDTO,JDRemoveStandardMaps2ResultDTO>(request).ConfigureAwait(false);

            if(!result.Success)
                return null;

            return result.Result;
        }
    }

    public class JDRemoveStandardMaps2RequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public bool AllFields { get; set; }
        public string JDOrgID { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
        public string JDFarmID { get; set; } = "";
        /// <summary>
        /// Initialized to an empty list, so a request built without fields sends an empty list
        /// rather than null.
        /// </summary>
        public List<ServerSync_JohnDeere_RemoveStandardMaps_Field_Request_V1> Fields { get; set; } = [];
    }

    public class JDRemoveStandardMaps2ResultDTO
    {
        public string ErrorMessage { get; set; } = "";
        public bool Errors { get; set; }
        
        /// <summary>
        /// Per-field results come back in their own list, separate from the request's field
        /// entries.
        /// </summary>
        public List<ServerSync_JohnDeere_RemoveStandardMaps_Field_Result_V1> Fields { get; set; } = [];
        public bool Success { get; set; } = false;

    }

}
