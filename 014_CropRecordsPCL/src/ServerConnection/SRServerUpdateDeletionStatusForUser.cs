/*
 * Sends a new deletion status for one user. UpdateDeletionStatus_ForUser builds an immutable
 * request DTO through its constructor and awaits SimpleServerRequest. Unlike the other requests
 * here, which return null on transport failure, it then returns a result DTO with Success false
 * and the transport's ErrorMessage, so callers test Success rather than null.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using NodaTime;
using SkiaSharp;

using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection {
    public static class UpdateDeletionStatusForUser {
        public static async Task<UpdateDeletionStatusForUser_ResultDTO> UpdateDeletionStatus_ForUser(
            this MELLAREXServerConnection serverConnection,
            System.Guid userID,
            string deletionStatus
        ) {

            var requestDTO = new UpdateDeletionStatusForUser_RequestDTO(userID, deletionStatus);

            SRServerRequestResult<UpdateDeletionStatusForUser_ResultDTO> response = await serverConnection.SimpleServerRequest<
                UpdateDeletionStatusForUser_RequestDTO,
                UpdateDeletionStatusForUser_ResultDTO
            >(requestDTO).ConfigureAwait(false);

            // Copying ErrorMessage keeps the transport's reason for the failure visible to the
            // caller.
            if (!response.Success) {
                return new UpdateDeletionStatusForUser_ResultDTO {
                    Success = false,
                    ErrorMessage = response.ErrorMessage
                };
            }

            return response.Result;
        }
    }

    /// <summary>
    /// Both properties are get-only and set in the constructor, so the user and status cannot
    /// change after the request is built.
    /// </summary>
    public class UpdateDeletionStatusForUser_RequestDTO {
        public System.Guid UserID { get; } = System.Guid.Empty;
        public string DeletionStatus { get; } = "admin approved";

        public UpdateDeletionStatusForUser_RequestDTO(
            System.Guid userID,
            string deletionStatus
        ) {
            UserID = userID;
            DeletionStatus = deletionStatus;
        }
    }


    public class UpdateDeletionStatusForUser_ResultDTO {

        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
