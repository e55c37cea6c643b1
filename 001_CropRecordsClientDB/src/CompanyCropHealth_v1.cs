/*
 * Connects CompanyCropHealth rows to the sync layer. CompanyCropHealth_Sync loads the local row
 * named by an outgoing revision and turns it into an Obj_CompanyCropHealth_V1. For deleted rows it
 * sends only the id. Received "companycrophealth" objects go to Obj_CompanyCropHealth_Factory,
 * which hands them to the V1 factory's batched path.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public class CompanyCropHealth_EventArgs : CR_EventArgs
    {
        public Guid CompanyID = Guid.Empty;
        public Guid CropHealthID = Guid.Empty;
    }
    [Attribute_SyncObjectName_Revision("companycrophealths")]
    public class CompanyCropHealth_Sync : IObj_Sync
    {
        public CompanyCropHealth_Sync()
        {
            ObjectName = "companycrophealth";
            ObjectNamePlural = "companycrophealths";
            LatestVersion = 1;
        }
        /// <summary>
        /// Loading by RowID resets the fields when no row exists. Reassigning the id makes the
        /// outgoing object carry the revision's RowID either way.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            CompanyCropHealth cch = new CompanyCropHealth(revision.DBInfo, revision.RowID);
            cch.CompanyCropHealthID = revision.RowID;
            return ToSyncObject(cch, revision);
        }
        public object ToSyncObject(CompanyCropHealth companycrophealth, Revision revision)
        {
            object result = null;
            try
            {
                Obj_CompanyCropHealth_V1 obj = new Obj_CompanyCropHealth_V1();
                obj.CompanyCropHealthID = companycrophealth.CompanyCropHealthID;
                // If either the row or the revision is deleted, only the id is copied, and the
                // other fields keep the Obj_CompanyCropHealth_V1 defaults.
                if (companycrophealth.Deleted == false && revision.Deleted == false)
                {
                    // SortOrder travels as a string. The receiving factory parses it back with
                    // Int64.TryParse.
                    obj.SortOrder = companycrophealth.SortOrder.ToString();
                    obj.CompanyID = companycrophealth.CompanyID;
                    obj.CropHealthName = companycrophealth.CropHealthName;
                }
                result = obj;
            }
            catch
            {
            }
            // Any exception while building the object is swallowed, and the result stays null.
            return result;
        }
    }

    [Attribute_SyncObjectName_Received("companycrophealth")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_CompanyCropHealth_Factory : IObj_Factory
    {
        Obj_CompanyCropHealth_V1_Factory xf;
        public Obj_CompanyCropHealth_Factory(Obj_CompanyCropHealth_V1_Factory obj_CompanyCropHealth_V1_Factory)
        {
            this.xf = obj_CompanyCropHealth_V1_Factory;
        }
        /// <summary>
        /// Always uses the fast-update overload, so received rows are queued in FastUpdates instead
        /// of being saved immediately.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return xf.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
