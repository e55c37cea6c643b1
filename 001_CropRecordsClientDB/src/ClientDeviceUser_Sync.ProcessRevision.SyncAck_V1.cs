/*
 * Reads a revision's JSON payload as a SyncAck_V1 and stores its QueueSeq as the client's queue
 * position, reporting failure through the returned result rather than by throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    internal static class SyncAck_V1_Factory
    {
        internal static ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                SyncAck_V1? SyncResult_V1 = JsonConvert.DeserializeObject<SyncAck_V1>(revision.ObjectData);
                clientDeviceUser.SetQueueSeq(SyncResult_V1.QueueSeq);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception, whether from deserializing or from storing the sequence, becomes
                // Success false carrying the full exception text.
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "SyncAck_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
    }
}
