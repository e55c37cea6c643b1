/*
 * Deletes accounts and device users according to the server's deletion status and returns a list
 * of IDs.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL;

public interface IDeletedAccountsDeleter
{
    Task<List<Guid>> DeleteAccountsAndClientDeviceUsers(ServerSync_GetUserDeletionStatusFoUsers_Result_DTO accountStatusFromServer);
}
