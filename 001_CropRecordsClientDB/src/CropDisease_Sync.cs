/*
 * Turns a stored crop disease into the version 1 object sent during sync. GetSyncObject loads the
 * CropDisease named by a revision's row ID and passes it to ToSyncObject. ToSyncObject always
 * copies the ID, but copies crop, name and obsolete flag only when neither the row nor the
 * revision is marked deleted.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Data.SQLite;
    using Newtonsoft.Json;
    using System.IO.Compression;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Services;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
    using CropRecordsClientDB;

    [Attribute_SyncObjectName_Revision("cropdiseases")]
    public class CropDisease_Sync : IObj_Sync
    {
        public CropDisease_Sync()
        {
            // These names and LatestVersion 1 line up with Obj_CropDisease_V1 and with the factory
            // that receives objects named cropdisease.
            ObjectName = "cropdisease";
            ObjectNamePlural = "cropdiseases";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            CropDisease cropDisease = new CropDisease(revision.DBInfo, revision.RowID);
            cropDisease.CropDiseaseID = revision.RowID;
            return ToSyncObject(cropDisease, revision);
        }

        public object ToSyncObject(CropDisease cropdisease, Revision revision)
        {
            object item = null;
            try
            {
                Obj_CropDisease_V1 obj_CropDisease_V = new Obj_CropDisease_V1();
                obj_CropDisease_V.CropDiseaseID = cropdisease.CropDiseaseID;
                if (!cropdisease.Deleted && !revision.Deleted)
                {
                    obj_CropDisease_V.CropID = cropdisease.CropID;
                    obj_CropDisease_V.DiseaseName = cropdisease.DiseaseName;
                    obj_CropDisease_V.Obsolete = cropdisease.Obsolete;
                }
                item = obj_CropDisease_V;
            }
            catch
            {
            }
            // Returns null if building the object throws, since the catch discards the exception.
            return item;
        }
    }
}
