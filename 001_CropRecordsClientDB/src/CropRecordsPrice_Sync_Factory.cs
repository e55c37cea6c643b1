/*
 * Applies received crop records price revisions to local storage. The outer factory forwards each
 * revision to the version 1 factory held in amo. That factory deserializes the JSON payload into a
 * CropRecordsPrice_FastUpdate row and builds a matching revision record. One overload writes both
 * immediately on a supplied connection. The other only appends both to a caller-owned list, and
 * writing happens wherever that list is processed.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("croprecordsprice")]
    [SRDISingleton]
    class Obj_CropRecordsPrice_Factory : IObj_Factory
    {
        private Obj_CropRecordsPrice_V1_Factory amo; //Singleton Will Be Automatically injected

        public Obj_CropRecordsPrice_Factory(Obj_CropRecordsPrice_V1_Factory obj_CropRecordsPrice_V1_Factory)
        {
            amo = obj_CropRecordsPrice_V1_Factory;
        }

        /// <summary>
        /// Only the list-based overload is reached from here. Nothing is written in this call; the
        /// price row and its revision entry are appended to FastUpdates.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return amo.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_CropRecordsPrice_V1_Factory
    {
        /// <summary>
        /// Writes directly to the supplied connection: first the price row via INSERT OR REPLACE,
        /// then the revision record built from the same ID and table name.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, System.Data.SQLite.SQLiteConnection connection)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_CropRecordsPrice_V1 sync = JsonConvert.DeserializeObject<Obj_CropRecordsPrice_V1>(revision.ObjectData);
            CropRecordsPrice_FastUpdate croprecordsprice = new CropRecordsPrice_FastUpdate();
            croprecordsprice.CropRecordsPriceID = sync.CropRecordsPriceID;
            croprecordsprice.Description = sync.Description;
            croprecordsprice.Price = sync.Price;
            croprecordsprice.PriceUnit = sync.PriceUnit;
            // The deleted flag comes from the revision, not from the deserialized payload.
            croprecordsprice.Deleted = revision.Deleted;
            croprecordsprice.FastInsert(connection);
            revision.ToDatabaseRevisionFast(sync.CropRecordsPriceID, croprecordsprice.TableName).FastInsert(connection);
            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_CropRecordsPrice_V1 sync = JsonConvert.DeserializeObject<Obj_CropRecordsPrice_V1>(revision.ObjectData);
            CropRecordsPrice_FastUpdate croprecordsprice = new CropRecordsPrice_FastUpdate();
            croprecordsprice.CropRecordsPriceID = sync.CropRecordsPriceID;
            croprecordsprice.Description = sync.Description;
            croprecordsprice.Price = sync.Price;
            croprecordsprice.PriceUnit = sync.PriceUnit;
            croprecordsprice.Deleted = revision.Deleted;
            // The revision record uses the row's TableName, so it names the same table the row is
            // written to.
            Revision_FastUpdate revision_FastUpdate = revision.ToDatabaseRevisionFast(sync.CropRecordsPriceID, croprecordsprice.TableName);
            // Entries are appended as price row first, then its revision record.
            FastUpdates.Add(croprecordsprice);
            FastUpdates.Add(revision_FastUpdate);
            return result;
        }
    }
}
