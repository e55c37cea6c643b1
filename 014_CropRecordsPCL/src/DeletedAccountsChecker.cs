/*
 * Asks the server for the deletion status of the given users and client devices and passes a
 * non-empty result to the deleter, returning the Guids the deleter gives back. Skipped, empty and
 * failed checks all return an empty list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL
{
    public class DeletedAccountsChecker
    {
        private ILogger<DeletedAccountsChecker> _logger;
        private CropRecordsServer CropRecordsServer;
        private IDeletedAccountsDeleter _deletedAccountsDeleter;

        public DeletedAccountsChecker(ILogger<DeletedAccountsChecker> logger, CropRecordsServer cropRecordsServer, IDeletedAccountsDeleter deletedAccountsDeleter)
        {
            _logger = logger;
            CropRecordsServer = cropRecordsServer;
            _deletedAccountsDeleter = deletedAccountsDeleter;
            
        }

        /// <summary>
        /// Guard against overlapping runs: a call that arrives while an earlier one is still
        /// awaiting returns an empty list without contacting the server.
        /// </summary>
        private bool _checking;

        public async Task<List<Guid>> Check(List<Guid> userIDs, List<Guid> clientDeviceIDs)
        {
            if (_checking) return new List<Guid>();

            _checking = true;
            try
            {
                return await TryCheckingUserDeletionStatus(userIDs, clientDeviceIDs);

            }

            catch (Exception ex)
            {
                // Exceptions from the server call or the deleter are logged when a logger exists,
                // and are not rethrown.
                _logger?.LogError($"{nameof(DeletedAccountsChecker)}{nameof(Check)}-->{ex}");
                return new List<Guid>();
            }
            finally
            {
                // Cleared on every exit, including after an exception, so that later calls can
                // run.
                _checking = false;
            }
        }

        private async Task<List<Guid>> TryCheckingUserDeletionStatus(List<Guid> userIDs, List<Guid> clientDeviceIDs)
        {
            var getUserDeletionStatusFoUsersResult = await CropRecordsServer.GetUserDeletionStatusForUsers(userIDs, clientDeviceIDs);

            // A null response, or one without user statuses, leaves nothing to delete, so the
            // deleter is not called.
            if (getUserDeletionStatusFoUsersResult == null) return new List<Guid>();
            if (getUserDeletionStatusFoUsersResult.UserStatus.Count <= 0) return new List<Guid>();

            return await _deletedAccountsDeleter.DeleteAccountsAndClientDeviceUsers(getUserDeletionStatusFoUsersResult);
        }
    }
}
