using System;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Helper;
using Newtonsoft.Json.Linq;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Conversion Code required to sync a fieldworkorderfieldwork
    /// </summary>
    [Attribute_SyncObjectName_Revision("fieldworkorderfieldworks")]
    public class FieldWorkOrderFieldWork_Sync : IObj_Sync
    {
        public FieldWorkOrderFieldWork_Sync()
        {
            ObjectName = "fieldworkorderfieldwork";
            ObjectNamePlural = "fieldworkorderfieldworks";
            LatestVersion = 1;
        }


        /// <summary>
        /// The row is loaded by revision.RowID, and the ID is set afterwards so the sync object
        /// still carries that ID if no row was found and Load cleared it.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            FieldWorkOrderFieldWork fieldworkorderfieldwork = new FieldWorkOrderFieldWork(revision.DBInfo, revision.RowID);
            fieldworkorderfieldwork.FieldWorkOrderFieldWorkID = revision.RowID;
            return ToSyncObject(fieldworkorderfieldwork, revision);
        }

        /// <summary>
        /// Convert into a class designed for syncing to another client or server.
        /// </summary>
        public object ToSyncObject(FieldWorkOrderFieldWork fieldworkorderfieldwork, Revision revision)
        {
            // If the conversion throws, the exception is swallowed and null is returned; callers
            // must handle a null sync object.
            object retval = null;
            try
            {
                //1st level: convert it!
                Obj_FieldWorkOrderFieldWork_V1 v1 = new Obj_FieldWorkOrderFieldWork_V1();
                v1.FieldWorkOrderFieldWorkID = fieldworkorderfieldwork.FieldWorkOrderFieldWorkID;
                //if this row has been deleted.. then just return the one value FieldWorkOrderFieldWorkID
                if (!fieldworkorderfieldwork.Deleted && !revision.Deleted)
                {
                    v1.FieldWorkOrderID = fieldworkorderfieldwork.FieldWorkOrderID;
                    v1.Description = fieldworkorderfieldwork.Description;
                    v1.FieldWorkType = fieldworkorderfieldwork.FieldWorkType;
                    v1.Notes = fieldworkorderfieldwork.Notes;
                }
                retval = v1;
            }
            catch
            {
            }
            return retval;
        }
    }

}
