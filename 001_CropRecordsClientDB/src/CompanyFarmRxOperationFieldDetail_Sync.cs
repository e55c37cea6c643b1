/*
 * Turns a locally stored field-detail row into its version 1 sync object for sending.
 * GetSyncObject builds the row for a revision's RowID and hands it to ToSyncObject, which always
 * copies the id and copies the other fields only when neither the row nor the revision is deleted.
 */
using CropRecordsPCL.Helper;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Sync;
using System;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companyfarmrxoperationfielddetails")]
    public class CompanyFarmRxOperationFieldDetail_Sync : IObj_Sync
    {
        public CompanyFarmRxOperationFieldDetail_Sync()
        {
            this.ObjectName = "companyfarmrxoperationfielddetail";
            this.ObjectNamePlural = "companyfarmrxoperationfielddetails";
            // Version 1 is the only object shape ToSyncObject builds.
            this.LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            CompanyFarmRxOperationFieldDetail companyfarmrxoperationfielddetail = new CompanyFarmRxOperationFieldDetail(revision.DBInfo, revision.RowID);
            // The id is set from the revision after construction, so it equals RowID whatever the
            // constructor filled in.
            companyfarmrxoperationfielddetail.CompanyFarmRxOperationFieldDetailID = revision.RowID;

            return this.ToSyncObject(companyfarmrxoperationfielddetail, revision);

        }

        public object ToSyncObject(CompanyFarmRxOperationFieldDetail companyfarmrxoperationfielddetail, Revision revision)
        {
            object syncobj = null;

            try
            {
                Obj_CompanyFarmRxOperationFieldDetail_V1 newobj = new Obj_CompanyFarmRxOperationFieldDetail_V1();
                newobj.CompanyFarmRxOperationFieldDetailID = companyfarmrxoperationfielddetail.CompanyFarmRxOperationFieldDetailID;
                // A deletion sends only the id, e.g. a revision with Deleted true yields an object
                // whose other fields keep their defaults.
                if (!companyfarmrxoperationfielddetail.Deleted && !revision.Deleted)
                {
					//Version 1
					newobj.CompanyFarmRxOperationID = companyfarmrxoperationfielddetail.CompanyFarmRxOperationID;
					newobj.FieldID = companyfarmrxoperationfielddetail.FieldID;
					newobj.NotRequired = companyfarmrxoperationfielddetail.NotRequired;
				}

                syncobj = newobj;

            }
            catch
            {

            }

            // Any exception while building leaves syncobj null, so the caller gets null instead of
            // an exception.
            return syncobj;
        }
    }


}
