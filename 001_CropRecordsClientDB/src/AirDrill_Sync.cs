/*
 * Turns a stored air drill row into the version 1 sync object sent for a revision. Only the ID is
 * sent when the row or the revision is deleted.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using NLog;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("airdrills")]
    public class AirDrill_Sync : IObj_Sync
    {
        public AirDrill_Sync() : base()
        {
            ObjectName = "airdrill";
            ObjectNamePlural = "airdrills";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            AirDrill airdrill = new AirDrill(revision.DBInfo, revision.RowID);
            // If the row is not found, loading clears the object and empties its ID, so the
            // revision's RowID is put back to keep the outgoing object tied to the right row.
            airdrill.AirDrillID = revision.RowID;

            return ToSyncObject(airdrill, revision);
        }

        public object ToSyncObject(AirDrill airdrill, Revision revision)
        {
            object temp = null;

            try
            {
                CropRecordsPCL.Sync.Obj_AirDrill_V1 airdrillOut = new CropRecordsPCL.Sync.Obj_AirDrill_V1();
                airdrillOut.AirDrillID = airdrill.AirDrillID;

                // A deleted row or revision yields an object with only AirDrillID set, and the
                // other fields left at their defaults.
                if (airdrill.Deleted == false && revision.Deleted == false)
                {
                    airdrillOut.AirDrillID = airdrill.AirDrillID;
                    airdrillOut.AirDrillTemplateID = airdrill.AirDrillTemplateID;
                    airdrillOut.EquipmentID = airdrill.EquipmentID;
                    airdrillOut.Description = airdrill.Description;
                    airdrillOut.Manufacturer = airdrill.Manufacturer;
                    airdrillOut.Model = airdrill.Model;
                    airdrillOut.DrillType = airdrill.DrillType;
                    airdrillOut.AirDrillWidth = airdrill.AirDrillWidth;
                    airdrillOut.RowSpacing = airdrill.RowSpacing;
                    airdrillOut.RowSpacingUnit = airdrill.RowSpacingUnit;

                }
                temp = airdrillOut;
            }        
            catch
            {

            }

            // This is null when building the object throws.
            return temp;
        }

    }//EndClass
}
