/*
 * Applies a sync acknowledgement revision to the client's queue position. The revision's JSON
 * payload is read as a SyncAck2_V1, and its QueueSeq is recorded either for the whole queue or for
 * one object type. ProcessRevision wraps the work so that any exception becomes a failed result
 * instead of propagating.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    internal static class SyncAck2_V1_Factory
    {
        internal static ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            try
            {
                return TryProcessRevision(revision, clientDeviceUser);
            }
            catch (Exception ex)
            {
                return new ProcessRevisionResult
                {
                    Success = false,
                    ErrorMessage = "SyncAck2_V1_Factory.ProcessRevision Failed: " + ex.ToString()
                };
            }
        }

        private static ProcessRevisionResult TryProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            // uses sync revisions to keep track of sync status

            SyncAck2_V1? ackresult = JsonConvert.DeserializeObject<SyncAck2_V1>(revision.ObjectData);


            // An empty ObjectType means the acknowledgement covers the whole queue; any other
            // value names the single table whose sequence is advanced.
            if (ackresult.ObjectType == "")
            {
                clientDeviceUser.SetQueueSeq(ackresult.QueueSeq);
            }
            else
            {
                clientDeviceUser.SetSingleTableQueueSeq(ackresult.QueueSeq, ackresult.ObjectType);
            }


            return new ProcessRevisionResult { Success = true };
        }
    }
}
