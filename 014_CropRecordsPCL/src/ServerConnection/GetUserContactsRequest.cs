/*
 * Requests a user's contact list with an empty request and returns the reply, or null when the
 * request fails. The reply holds a Success flag, a user ID and rows of type
 * ServerSync_GetUserContacts_Contact_V1.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class GetUserContactsRequestDTO
    {
    }

    public class GetUserContactsResultDTO
    {
        /// <summary>
        /// This flag belongs to the reply body and is separate from the request outcome checked in
        /// SyncGetUserContacts, so a non-null result can still have it false.
        /// </summary>
        public bool Success { get; set; }

        public Guid UserID { get; set; } = Guid.Empty;

        public List<ServerSync_GetUserContacts_Contact_V1> Contacts { get; set; } = new List<ServerSync_GetUserContacts_Contact_V1>();
    }

    public static class GetUserContactsRequest
    {
        /// <returns>null - Error</returns>
        public static async Task<GetUserContactsResultDTO?> SyncGetUserContacts(this MELLAREXServerConnection serverConnection)
        {
            var rqDTO = new GetUserContactsRequestDTO();

            var rqResult = await serverConnection.SimpleServerRequest<GetUserContactsRequestDTO, GetUserContactsResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}
