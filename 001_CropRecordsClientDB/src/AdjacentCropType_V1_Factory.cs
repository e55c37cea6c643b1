/*
 * Applies received adjacentcroptype revisions. The outer factory sends every revision to the V1
 * factory, whatever its ObjectVersion. The V1 factory reads the JSON payload and can work in one
 * of two ways. One overload loads the row and saves it right away, without recording a new
 * revision. The other builds a FastUpdate row and its revision record, adds both to the caller's
 * batch list, and writes nothing itself.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("adjacentcroptype")]
    [SRDISingleton]
    internal class Obj_AdjacentCropType_Factory : IObj_Factory
    {
        private Obj_AdjacentCropType_V1_Factory obj_AdjacentCropType_V1_Factory;

        public Obj_AdjacentCropType_Factory(Obj_AdjacentCropType_V1_Factory obj_AdjacentCropType_V1_Factory)
        {
            this.obj_AdjacentCropType_V1_Factory = obj_AdjacentCropType_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_AdjacentCropType_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    [SRDISingleton]
    internal class Obj_AdjacentCropType_V1_Factory
    {

        /// <summary>
        /// Loading first means that a deleted revision keeps the stored name and sort order, and
        /// only the deleted flag changes.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            Obj_AdjacentCropType_V1 Obj = JsonConvert.DeserializeObject<Obj_AdjacentCropType_V1>(revision.ObjectData);
            AdjacentCropType row = new AdjacentCropType(revision.DBInfo, Obj.AdjacentCropTypeID);
            row.AdjacentCropTypeID = Obj.AdjacentCropTypeID;
            if (revision.Deleted == false)
            {

                row.AdjacentCropTypeName = Obj.AdjacentCropTypeName;
                long tempLong = 0;
                // If SortOrder fails to parse, the value becomes 0. For example, "abc" gives 0, so
                // the row sorts ahead of rows that use tick values.
                long.TryParse(Obj.SortOrder, out tempLong);
                row.SortOrder = tempLong;
            }
            row.Deleted = revision.Deleted;
            Revision rev = revision.ToDatabaseRevision(Obj.AdjacentCropTypeID, row);
            row.Save(rev);
            return Result;
        }
        /// <summary>
        /// Nothing is written here. The row is queued first and then its revision record, and a
        /// later batch writes both.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            Obj_AdjacentCropType_V1 Obj = JsonConvert.DeserializeObject<Obj_AdjacentCropType_V1>(revision.ObjectData);
            AdjacentCropType_FastUpdate row2 = new AdjacentCropType_FastUpdate();
            row2.AdjacentCropTypeID = Obj.AdjacentCropTypeID;
            // When the revision is deleted, the name stays "" and the sort order stays at the
            // current tick count. INSERT OR REPLACE then writes those defaults over the stored
            // values.
            if (revision.Deleted == false)
            {

                row2.AdjacentCropTypeName = Obj.AdjacentCropTypeName;
                long tempLong = 0;
                long.TryParse(Obj.SortOrder, out tempLong);
                row2.SortOrder = tempLong;
            }
            row2.Deleted = revision.Deleted;
            Revision_FastUpdate rev2 = revision.ToDatabaseRevisionFast(Obj.AdjacentCropTypeID, row2.TableName);
            FastUpdates.Add(row2);
            FastUpdates.Add(rev2);
            return Result;
        }
    }
}
