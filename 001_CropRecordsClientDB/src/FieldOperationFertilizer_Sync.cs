/*
 * Turns a stored fieldoperationfertilizer row into the version 1 transfer object sent for a
 * revision. GetSyncObject loads the row named by the revision's RowID and hands it to
 * ToSyncObject. ToSyncObject copies the columns when both the row and the revision are live, and
 * otherwise sends only the ID.
 */
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models.Fertilizer;
using CropRecordsPCL.Models.Fertilizer.FieldOperationFertilizer;
using CropRecordsPCL.Helper;
using Newtonsoft.Json;
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;

namespace CropRecordsClientDB
{
    /// <summary>
    /// ObjectName and ObjectNamePlural name the object type for the sync base class; LatestVersion
    /// 1 matches the Obj_FieldOperationFertilizer_V1 shape produced.
    /// </summary>
    [Attribute_SyncObjectName_Revision("fieldoperationfertilizers")]
    public class FieldOperationFertilizer_Sync : IObj_Sync
    {
        public FieldOperationFertilizer_Sync()
        {
            ObjectName = "fieldoperationfertilizer";
            ObjectNamePlural = "fieldoperationfertilizers";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            FieldOperationFertilizer fertilizer = new FieldOperationFertilizer(revision.DBInfo, revision.RowID);
            // The ID is set again after the load because a missing row is cleared to Guid.Empty,
            // and the outgoing object must still carry the revision's RowID.
            fertilizer.FieldOperationFertilizerID = revision.RowID;
            return ToSyncObject(fertilizer, revision);
        }
       
        public object ToSyncObject(FieldOperationFertilizer fieldoperationfertilizer, Revision revision)
        {
            object Ret = null;

            try
            {
                Obj_FieldOperationFertilizer_V1 obj_fieldoperationfertilizer = new Obj_FieldOperationFertilizer_V1();
                obj_fieldoperationfertilizer.FieldOperationFertilizerID = fieldoperationfertilizer.FieldOperationFertilizerID;
                // A deleted row or a deletion revision gets only its ID, and the other members
                // keep their defaults. A missing row counts as live here, since ClearObject leaves
                // Deleted false.
                if ((!fieldoperationfertilizer.Deleted) && (!revision.Deleted))
                {
                    obj_fieldoperationfertilizer.FertilizerID = fieldoperationfertilizer.FertilizerID;
                    obj_fieldoperationfertilizer.FieldWorkOrderFertilizerID = fieldoperationfertilizer.FieldWorkOrderFertilizerID;
                    // Rate goes out as text in the invariant culture, and the receiver parses it
                    // back with the same culture.
                    obj_fieldoperationfertilizer.Rate = fieldoperationfertilizer.Rate.ToString(CultureInfo.InvariantCulture);
                    obj_fieldoperationfertilizer.RateUnit = fieldoperationfertilizer.RateUnit;
                    obj_fieldoperationfertilizer.SortOrder = fieldoperationfertilizer.SortOrder;
                    obj_fieldoperationfertilizer.FieldOperationID = fieldoperationfertilizer.FieldOperationID;
                }
                Ret = obj_fieldoperationfertilizer;

            }
            catch
            {

            }
            // Any exception while copying is swallowed, and the result is then null.
            return Ret;
        }

       
    }
}
