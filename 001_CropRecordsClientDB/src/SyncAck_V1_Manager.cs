using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Reads the acknowledgement that ends a batch of changes: the revision text holds the ack
    /// object under "VersionedObject". Text that cannot be read gives null.
    /// </summary>
    public static class SyncAck_V1_Manager
    {
        public static SyncAck_V1 FromJSON(string revisionJson)
        {
            try
            {
                return JObject.Parse(revisionJson)["VersionedObject"]?.ToObject<SyncAck_V1>();
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    public static class SyncAck2_V1_Manager
    {
        public static SyncAck2_V1 FromJSON(string revisionJson)
        {
            try
            {
                return JObject.Parse(revisionJson)["VersionedObject"]?.ToObject<SyncAck2_V1>();
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
