/*
 * Turns local field-operation rows into outgoing sync payloads named "fieldoperation", always in
 * the version 2 shape. GetSyncObject loads the row a revision points to and passes it to
 * ToSyncObject. ToSyncObject fills every field for a live row, but only the ID when either the row
 * or the revision is deleted.
 */
using System.Globalization;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldoperations")]
    public class FieldOperation_Sync : IObj_Sync
    {
        public FieldOperation_Sync()
        {
            ObjectName = "fieldoperation";
            ObjectNamePlural = "fieldoperations";
            // Outgoing payloads are built as Obj_FieldOperation_V2, matching this version number.
            LatestVersion = 2;
        }


        protected override object GetSyncObject(Revision revision)
        {
            FieldOperation item = new FieldOperation(revision.DBInfo, revision.RowID);
            item.FieldOperationID = revision.RowID;
            return ToSyncObject(item, revision);
        }


        public object ToSyncObject(FieldOperation fieldoperation, Revision revision)
        {
            object o = null;

            try
            {
                CropRecordsPCL.Sync.Obj_FieldOperation_V2 fo = new CropRecordsPCL.Sync.Obj_FieldOperation_V2();
                fo.FieldOperationID = fieldoperation.FieldOperationID;

                if ((fieldoperation.Deleted == false) && (revision.Deleted == false))
                {
                    // "0.##" with the invariant culture keeps at most two decimals and drops
                    // trailing zeros: 7.126 becomes "7.13" and 3.0 becomes "3".
                    fo.Acres = fieldoperation.Acres.ToString("0.##", CultureInfo.InvariantCulture);
                    fo.StartTimeStamp = fieldoperation.StartTimeStamp;
                    fo.EndTimeStamp = fieldoperation.EndTimeStamp;
                    fo.CropPlantingID = fieldoperation.CropPlantingID;
                    fo.Notes = fieldoperation.Notes;
                    fo.FieldOperationID = fieldoperation.FieldOperationID;
                    fo.FarmContactID = fieldoperation.FarmContactID;
                    fo.FieldWorkOrderID = fieldoperation.FieldWorkOrderID;
                    fo.FieldID = fieldoperation.FieldID;
                    fo.FieldRegionID = fieldoperation.FieldRegionID;
                    fo.FieldOperationSubType = fieldoperation.FieldOperationSubType;
                }

                o = fo;
            }
            catch
            {

            }
            return o;
        }

    }

}
