/*
 * Builds the outgoing sync payload for a crop records price. GetSyncObject loads the stored row
 * for a revision's RowID, and ToSyncObject copies it into a version 1 sync object. When the row or
 * the revision is deleted, only the ID is copied.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("croprecordsprices")]
    public class CropRecordsPrice_Sync : IObj_Sync
    {
        public CropRecordsPrice_Sync()
        {
            ObjectName = "croprecordsprice";
            ObjectNamePlural = "croprecordsprices";
            LatestVersion = 1;
        }

        override protected Object GetSyncObject(Revision revision)
        {
            CropRecordsPrice croprecordsprice = new CropRecordsPrice(revision.DBInfo, revision.RowID);
            // Forces the ID to the revision's RowID, so the payload's ID matches the revision
            // whatever the load left in this field.
            croprecordsprice.CropRecordsPriceID = revision.RowID; //Make sure its actually the revision rowid
            return ToSyncObject(croprecordsprice, revision);
        }

        public Object ToSyncObject(CropRecordsPrice croprecordsprice, Revision revision)
        {
            Object result = null;
            try
            {
                Obj_CropRecordsPrice_V1 sync = new Obj_CropRecordsPrice_V1();
                sync.CropRecordsPriceID = croprecordsprice.CropRecordsPriceID;
                // Both the row and the revision must be live. Otherwise description, price and
                // unit stay unset, and the receiver gets only the ID.
                if (croprecordsprice.Deleted == false && revision.Deleted == false)
                {
                    sync.Description = croprecordsprice.Description;
                    sync.Price = croprecordsprice.Price;
                    sync.PriceUnit = croprecordsprice.PriceUnit;
                }
                result = sync;
            }
            catch { }
            return result;
        }
    }
}
