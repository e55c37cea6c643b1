/*
 * Retrieves the SwatMapBuilders rows from the server. UserManagementGetSwatMapBuilderUsers sends
 * an empty request DTO, awaits SimpleServerRequest and returns the result on transport success,
 * null otherwise; the SwatMapBuilders list starts empty.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
    public static class UserManagementGetSwatMapBuilderUsersRequest {
        public static async Task<UserManagementGetSwatMapBuilderUsersResultDTO> UserManagementGetSwatMapBuilderUsers(this MELLAREXServerConnection serverConnection) {
            UserManagementGetSwatMapBuilderUsersRequestDTO requestDTO = new UserManagementGetSwatMapBuilderUsersRequestDTO();

            var response = await serverConnection.SimpleServerRequest<
                        UserManagementGetSwatMapBuilderUsersRequestDTO, 
                        UserManagementGetSwatMapBuilderUsersResultDTO
                    >(requestDTO, CancellationToken.None).ConfigureAwait(false);

            if (!response.Success)
                return null;

            return response.Result;
        }
    }

    public class UserManagementGetSwatMapBuilderUsersRequestDTO 
    {} // UserManagementGetSwatMapBuilderUsersRequestDTO

    /// <summary>
    /// Errors and Success belong to the server payload and are separate from the transport success
    /// checked in UserManagementGetSwatMapBuilderUsers.
    /// </summary>
    public class UserManagementGetSwatMapBuilderUsersResultDTO 
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }

        public List<ServerSync_GetSwatMapBuilderUsers_Row_V1> SwatMapBuilders { get; set; } = new List<ServerSync_GetSwatMapBuilderUsers_Row_V1>();
    } // UserManagementGetSwatMapBuilderUsersResultDTO

} // CropRecordsPCL.ServerConnection
