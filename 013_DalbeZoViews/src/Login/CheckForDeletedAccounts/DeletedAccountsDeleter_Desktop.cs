/*
 * Removes local client device users that the server reports as gone, and returns the client device
 * IDs it matched. Two passes run in turn over the same server result. The first matches deleted
 * accounts by UserID; the second matches decommissioned devices by ClientDeviceID. Each match goes
 * through DeleteOneClientDeviceUserFromThisMachine. Without a LoginDB, or when a status list is
 * null, a pass returns an empty list.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB.Sync;
using DalbeZo.Login;

namespace DalbeZo.Views.Login.CheckForDeletedAccounts
{
    public class DeletedAccountsDeleter_Desktop : IDeletedAccountsDeleter
    {
        readonly LoginDB? _loginDB;
        public DeletedAccountsDeleter_Desktop(LoginDB? loginDb)
        {
            _loginDB = loginDb;
        }

        public async Task<List<Guid>> DeleteAccountsAndClientDeviceUsers(ServerSync_GetUserDeletionStatusFoUsers_Result_DTO accountStatusFromServer)
        {
            var deletedClientDeviceIDs1 = await DeleteAccounts(accountStatusFromServer);
            var deletedClientDeviceIDs2 = await DeleteClientDeviceUsers(accountStatusFromServer);

            // A device reported by both passes appears once: results [D1, D2] and [D2] combine to
            // [D1, D2].
            var retval = deletedClientDeviceIDs1.Concat(deletedClientDeviceIDs2).Distinct().ToList();

            return retval;
        }

        async Task<List<Guid>> DeleteAccounts(ServerSync_GetUserDeletionStatusFoUsers_Result_DTO accountStatusFromServer)
        {
            if (_loginDB == null)
            {
                return new List<Guid>();
            }
            if (accountStatusFromServer.UserStatus == null)
            {
                return new List<Guid>();
            }

            // Exact, case-sensitive comparison, so a status such as "Deleted" is not treated as
            // deleted.
            var deletedAccounts = accountStatusFromServer.UserStatus.Where(t => t.AccountDeletionStatus == "deleted").ToList();
            if (deletedAccounts.Count <= 0)
            {
                return new List<Guid>();
            }

            // The local user list is read once per call, after the early returns, and then
            // filtered for each deleted account.
            var clientDeviceUsers = _loginDB.ClientDeviceUsers(new ClientDeviceUserLoginSettings()
            {
                JalmeDorLoginLauncher = new JalmeDorLoginLauncher_Desktop(null)
            });

            var retval = new List<Guid>();

            foreach (var userStatus in deletedAccounts)
            {
                var deletedClientDeviceUsers = clientDeviceUsers.Where(t => t.UserID == userStatus.UserID).ToList();
                foreach (var deletedClientDeviceUser in deletedClientDeviceUsers)
                {
                    // The ID is recorded before deletion is attempted, so it is returned even when
                    // DeleteFromMachine reports false.
                    retval.Add(deletedClientDeviceUser.ClientDeviceID);

                    await DeleteOneClientDeviceUserFromThisMachine(deletedClientDeviceUser);
                }
            }

            return retval;
        }

        async Task<List<Guid>> DeleteClientDeviceUsers(ServerSync_GetUserDeletionStatusFoUsers_Result_DTO accountStatusFromServer)
        {
            if (_loginDB == null)
            {
                return new List<Guid>();
            }
            if (accountStatusFromServer.ClientDeviceStatus == null)
            {
                return new List<Guid>();
            }
            // Only entries with Decommissioned equal to true count. The local list is re-read
            // below, after the account pass has done its deletions.
            var deletedClientDeviceUsers = accountStatusFromServer.ClientDeviceStatus.Where(t => t.Decommissioned == true).ToList();
            if (deletedClientDeviceUsers.Count <= 0)
            {
                return new List<Guid>();
            }

            var clientDeviceUsers = _loginDB.ClientDeviceUsers(new ClientDeviceUserLoginSettings()
            {
                JalmeDorLoginLauncher = new JalmeDorLoginLauncher_Desktop(null)
            });

            var retval = new List<Guid>();

            foreach (var clientDeviceUserStatus in deletedClientDeviceUsers)
            {
                var deletedClientDeviceUsers2 = clientDeviceUsers.Where(t => t.ClientDeviceID == clientDeviceUserStatus.ClientDeviceID).ToList();

                foreach (var deletedClientDeviceUser in deletedClientDeviceUsers2)
                {
                    retval.Add(deletedClientDeviceUser.ClientDeviceID);

                    await DeleteOneClientDeviceUserFromThisMachine(deletedClientDeviceUser);
                }
            }

            return retval;
        }

        /// <summary>
        /// The file sync service restarts once per successful removal, and only when an IPC client
        /// is available. A false return leaves the service alone.
        /// </summary>
        async Task DeleteOneClientDeviceUserFromThisMachine(ClientDeviceUser clientDeviceUser)
        {
            if (ClientDeviceUserManager.DeleteFromMachine(clientDeviceUser))
            {
                var fileSyncServiceClient = FileSyncService_IPCClient_Provider.FileSyncService_Client;
                if (fileSyncServiceClient != null)
                {
                    await fileSyncServiceClient.RestartService();
                }
            }
        }
    }
}
