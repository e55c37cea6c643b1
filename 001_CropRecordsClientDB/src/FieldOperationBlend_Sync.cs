/*
 * Turns a stored fieldoperationblend row into the V1 sync object for a revision. GetSyncObject
 * loads the row named by the revision and passes it to ToSyncObject. ToSyncObject copies every
 * field for a live row, but only the key when either the row or the revision is deleted.
 */
using CropRecordsPCL.Sync;
using System.Globalization;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldoperationblends")]
    public class FieldOperationBlend_Sync : IObj_Sync
    {
        public FieldOperationBlend_Sync()
        {
            ObjectName = "fieldoperationblend";
            ObjectNamePlural = "fieldoperationblends";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            FieldOperationBlend fieldoperationblend = new FieldOperationBlend(revision.DBInfo, revision.RowID);
            // The key is set again because a failed load clears it to Guid.Empty.
            fieldoperationblend.FieldOperationBlendID = revision.RowID;         

            object o;
            o = ToSyncObject(fieldoperationblend, revision);
            return o;
        }

        public object ToSyncObject(FieldOperationBlend fieldoperationblend, Revision revision)
        {
            object ret = null;

            try
            {
                Obj_FieldOperationBlend_V1 o = new Obj_FieldOperationBlend_V1();
                o.FieldOperationBlendID = fieldoperationblend.FieldOperationBlendID;

                // A deleted row or a deleted revision sends only its key.
                if (fieldoperationblend.Deleted == false && revision.Deleted == false)
                {
                    o.BlendID = fieldoperationblend.BlendID;
                    o.FieldWorkOrderBlendID = fieldoperationblend.FieldWorkOrderBlendID;
                    // Rate is sent as text formatted with the invariant culture, and the receiver
                    // parses it back with the same culture.
                    o.Rate = fieldoperationblend.Rate.ToString(CultureInfo.InvariantCulture);
                    o.RateUnit = fieldoperationblend.RateUnit;
                    o.SortOrder = fieldoperationblend.SortOrder;
                    o.FieldOperationID = fieldoperationblend.FieldOperationID;
                }

                ret = o;
            }
            catch
            {
            }

            // Any exception while building the object returns null.
            return ret;
        }
    }
}
