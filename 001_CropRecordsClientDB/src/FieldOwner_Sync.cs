/*
 * Turns a stored field-owner row into a version 1 sync object for sending. GetSyncObject loads the
 * row named by the revision and passes it to ToSyncObject. ToSyncObject copies the owner data only
 * while neither the row nor the revision is marked deleted; otherwise the object carries just the
 * ID.
 */
using CropRecordsPCL.Sync;
using System.Diagnostics.CodeAnalysis;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldowners")]
    public class FieldOwner_Sync : IObj_Sync
    {

        public FieldOwner_Sync()
        {
            ObjectName = "fieldowner";
            ObjectNamePlural = "fieldowners";

            LatestVersion = 1;
        }


        protected override object GetSyncObject(Revision revision)
        {

            FieldOwner fieldData = new FieldOwner(revision.DBInfo, revision.RowID);


            // Load clears the ID when no row exists, so it is restored here and the sync object
            // still names the owner.
            fieldData.FieldOwnerID = revision.RowID;
            return ToSyncObject(fieldData, revision);

        }


        public object ToSyncObject(FieldOwner fieldowner, Revision revision)
        {
            object result = null;

            try
            {
                var SyncObj = new CropRecordsPCL.Sync.Obj_FieldOwner_V1();

                SyncObj.FieldOwnerID = fieldowner.FieldOwnerID;


                if (fieldowner.Deleted == false && revision.Deleted == false)
                {
                    SyncObj.Percentage = fieldowner.Percentage;
                    SyncObj.FieldID = fieldowner.FieldID;
                    SyncObj.CompanyID = fieldowner.CompanyID;
                    SyncObj.OwnerName = fieldowner.OwnerName;
                }

                result = SyncObj;
            }
            catch
            {
            }

            // An exception while building leaves null as the result.
            return result;
        }
    }
}
