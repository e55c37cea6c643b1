/*
 * Searches consultant groups by a text string and returns the matching companies as a list. The
 * extension method puts the search string into the request DTO, sends it through
 * SimpleServerRequest, and returns null on a failed request or the deserialized result otherwise.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Request to Get multiple consultant groups (aka companies)
    /// </summary>
    public class ConsultantGroupManagementGetConsultantGroupsRequestDTO
    {
        public ConsultantGroupManagementGetConsultantGroupsRequestDTO()
        {
        }
        /// <summary>
        /// SearchString defaults to an empty string. This code sends the value as given and does no
        /// matching itself.
        /// </summary>
        public string SearchString { get; set; } = "";
    }

    public class ConsultantGroupManagementGetConsultantGroupsResultDTO
    {
        public bool Errors { get; set; }
        /// <summary>
        /// Companies starts as an empty list, so a default-constructed result can be enumerated
        /// directly.
        /// </summary>
        public List<ServerSync_ConsultantGroupManagement_GetConsultantGroups_Company_Result_V1> Companies { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroups_Company_Result_V1>();
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class ConsultantGroupManagementGetConsultantGroupsRequest
    {
        /// <summary>
        /// ConsultantGroupManagementGetConsultantGroups
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <param name="searchString"></param>
        /// <returns></returns>
        public async static Task<ConsultantGroupManagementGetConsultantGroupsResultDTO> ConsultantGroupManagementGetConsultantGroups(
                this MELLAREXServerConnection serverConnection,
                string searchString)
        {

            // A null searchString replaces the empty default, so the request then carries null.
            ConsultantGroupManagementGetConsultantGroupsRequestDTO data = new ConsultantGroupManagementGetConsultantGroupsRequestDTO()
            {
                SearchString = searchString,
            };

            var result = await serverConnection.SimpleServerRequest<ConsultantGroupManagementGetConsultantGroupsRequestDTO,
                                                                ConsultantGroupManagementGetConsultantGroupsResultDTO>(data).ConfigureAwait(false);

            // Only the transport flag is tested, so a non-null result can still have Errors set.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
