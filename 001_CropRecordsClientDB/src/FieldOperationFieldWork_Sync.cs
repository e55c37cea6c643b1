/*
 * Turns a fieldoperationfieldworks row into a version 1 object for sending through sync.
 * GetSyncObject loads the row named by a revision and passes it to ToSyncObject, which copies the
 * fields unless the row or the revision is marked deleted.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldoperationfieldworks")]
    public class FieldOperationFieldWork_Sync : IObj_Sync
    {
        public FieldOperationFieldWork_Sync()
        {
            ObjectName = "fieldoperationfieldwork";
            ObjectNamePlural = "fieldoperationfieldworks";

            // Matches Obj_FieldOperationFieldWork_V1, the only shape ToSyncObject builds.
            LatestVersion = 1;
        }

        #region Overrides
        protected override object GetSyncObject(Revision revision)
        {
            // If no row has this ID, Load inside the constructor leaves the object cleared with an
            // empty ID; the next line puts the revision's ID back so the sync object still names
            // the row.
            FieldOperationFieldWork fieldoperationfieldwork = new FieldOperationFieldWork(revision.DBInfo, revision.RowID);
            fieldoperationfieldwork.FieldOperationFieldWorkID = revision.RowID;
            return ToSyncObject(fieldoperationfieldwork, revision);
        }
        #endregion

        #region public object ToSyncObject(FieldOperationFieldWork fieldoperationfieldwork, Revision revision)
        public object ToSyncObject(FieldOperationFieldWork fieldoperationfieldwork, Revision revision)
        {
            object SyncObject = null;
            try
            {
                Obj_FieldOperationFieldWork_V1 fieldoperationfieldworkObject = new Obj_FieldOperationFieldWork_V1();
                fieldoperationfieldworkObject.FieldOperationFieldWorkID = fieldoperationfieldwork.FieldOperationFieldWorkID;
                // For a deleted row or revision only the ID is sent, and the other fields keep the
                // defaults of Obj_FieldOperationFieldWork_V1.
                if (fieldoperationfieldwork.Deleted == false && revision.Deleted == false)
                {
                    fieldoperationfieldworkObject.Notes = fieldoperationfieldwork.Notes;
                    fieldoperationfieldworkObject.FieldOperationID = fieldoperationfieldwork.FieldOperationID;
                    fieldoperationfieldworkObject.FieldOperationFieldWorkID = fieldoperationfieldwork.FieldOperationFieldWorkID;
                    fieldoperationfieldworkObject.FieldWorkOrderFieldWorkID = fieldoperationfieldwork.FieldWorkOrderFieldWorkID;
                    fieldoperationfieldworkObject.FieldWorkType = fieldoperationfieldwork.FieldWorkType;
                }
                SyncObject = fieldoperationfieldworkObject;
            }
            catch
            {

            }

            // Null is returned if anything above throws before the assignment, because the catch
            // discards the exception.
            return SyncObject;
        }
        #endregion
    }
}
