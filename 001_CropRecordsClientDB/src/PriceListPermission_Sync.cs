/*
 * Builds the outgoing sync payload for a price list permission named by a revision. It loads the
 * stored row and copies its fields into the version-1 sync object, the same type the received-side
 * version-1 handler parses.
 */
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("pricelistpermissions")]
    public class PriceListPermission_Sync : IObj_Sync
    {
        public PriceListPermission_Sync()
        {
            ObjectName = "pricelistpermission";
            ObjectNamePlural = "pricelistpermissions";
            LatestVersion = 1;
        }





        protected override Object GetSyncObject(Revision revision)
        {
            PriceListPermission obj = new PriceListPermission(revision.DBInfo, revision.RowID);
            // Whether or not the row was found, this leaves the object's ID equal to the
            // revision's RowID.
            obj.PriceListPermissionID = revision.RowID;
            return ToSyncObject(obj, revision);
        }





        public Object ToSyncObject(PriceListPermission pricelistpermission, Revision revision)
        {
            Object DataToSync = null;

            // Any exception while copying is swallowed and null is returned instead of a payload.
            try
            {
                CropRecordsPCL.Sync.Obj_PriceListPermission_V1 r = new CropRecordsPCL.Sync.Obj_PriceListPermission_V1();

                r.PriceListPermissionID = pricelistpermission.PriceListPermissionID;

                // For a deleted row or revision, only the ID is sent and the other fields keep the
                // sync object's defaults.
                if ((pricelistpermission.Deleted == false) && (revision.Deleted == false))
                {
                    r.Active = pricelistpermission.Active;
                    r.PriceListID = pricelistpermission.PriceListID;
                    r.PartyID = pricelistpermission.PartyID;
                    r.Priority = pricelistpermission.Priority;
                    r.PartyType = pricelistpermission.PartyType;
                }

                DataToSync = r;
            }
            catch { }

            return DataToSync;
        }


    } //end cls
} //end ns
