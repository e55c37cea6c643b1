/*
 * Contract for broadcasting two kinds of login-required message, each identified by a Guid.
 */
using System;

namespace CropRecordsClientDB_Standard.FileSyncService
{
    public interface IFileSyncServiceBroadcaster
    {
        void BroadcastEntraRequiredMessage(Guid entraRequiredID);
        void BroadcastJalmeDorLoginRequiredMessage(Guid jalmeDorLoginRequiredID);
    }
}
