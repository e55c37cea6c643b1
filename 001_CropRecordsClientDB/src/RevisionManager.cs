using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Builds the version header of an outgoing revision and finds the IObj_Sync that turns a
    /// revision of a table into its sync object (by the table's Attribute_SyncObjectName_Revision).
    /// </summary>
    public static class RevisionManager
    {
        static readonly Lazy<Dictionary<string, Type>> syncObjects = new Lazy<Dictionary<string, Type>>(() =>
            System.Reflection.Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.IsSubclassOf(typeof(IObj_Sync)) && t.GetCustomAttributes(typeof(Attribute_SyncObjectName_Revision), false).Length == 1)
                .ToDictionary(t => t.Attribute<Attribute_SyncObjectName_Revision>().ObjectName, t => t));

        public static Obj_Revision_V1 RevisionData(Revision revision, string objectName, int objectVersion)
        {
            return new Obj_Revision_V1()
            {
                ObjectType = objectName,
                ObjectVersion = objectVersion,
                UserID = revision.UserID,
                ClientDeviceID = revision.ClientDeviceID,
                DateChanged = revision.DateChangedDINT.ToString(),
                PreviousDateChanged = revision.ServerDateChangedDINT.ToString(),
                Deleted = revision.Deleted
            };
        }

        /// <summary>
        /// Returns null when no sync object is known for the revision's table.
        /// </summary>
        public static IObj_Sync GetSyncObject(Revision revision)
        {
            if (!syncObjects.Value.TryGetValue(revision.TableName, out Type type))
            {
                return null;
            }
            return (IObj_Sync)type.GetConstructor().Invoke(null);
        }
    }

    /// <summary>
    /// The JSON of one change: {"Version": revision header, "VersionedObject": data}.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class JSONSyncObject
    {
        public object Version { get; set; }
        public object VersionedObject { get; set; }
    }
}
