/*
 * Registers this client device in one request. It combines settings held on the connection's
 * ClientDeviceUser with a description and a farm ID list from the caller. The reply gives a
 * Success flag plus user and contact IDs; a failed request returns null instead.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class RegisterClientDeviceRequestDTO
    {
        public Guid ClientDeviceID { get; set; } = Guid.Empty;

        public string SyncType { get; set; } = "";

        public string ClientDeviceDescription { get; set; } = "";

        public bool SyncAllFarms { get; set; }

        public List<string> FarmIDs { get; set; } = new List<string>();

        public Guid ContactID { get; set; } = Guid.Empty;
    }

    public class RegisterClientDeviceResultDTO
    {
        public bool Success { get; set; }

        public Guid UserID { get; set; } = Guid.Empty;

        public Guid ContactID { get; set; } = Guid.Empty;
    }

    public static class RegisterClientDeviceRequest
    {
        public static async Task<RegisterClientDeviceResultDTO?> SyncRegisterClientDevice(this MELLAREXServerConnection serverConnection, string clientDeviceDescription, List<string> farmIDs)
        {
            // Read once into a local, so every field below comes from the same IClientDeviceUser
            // instance.
            IClientDeviceUser clientDeviceUser = serverConnection.ClientDeviceUser;

            var rqDTO = new RegisterClientDeviceRequestDTO();

            rqDTO.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            rqDTO.SyncType = clientDeviceUser.SyncType;
            rqDTO.ClientDeviceDescription = clientDeviceDescription;
            // The caller's list object is stored in the DTO, not a copy of it.
            rqDTO.FarmIDs = farmIDs;
            rqDTO.ContactID = clientDeviceUser.ContactID;
            // SyncAllFarms is sent together with FarmIDs, and nothing here reconciles the two when
            // both are set.
            rqDTO.SyncAllFarms = clientDeviceUser.SyncAllFarms;

            var rqResult = await serverConnection.SimpleServerRequest<RegisterClientDeviceRequestDTO, RegisterClientDeviceResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}
