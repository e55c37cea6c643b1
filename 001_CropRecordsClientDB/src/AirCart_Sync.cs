/*
 * Turns an air cart revision into the version 1 sync object for the aircarts table. GetSyncObject
 * loads the row named by the revision and passes it to ToSyncObject. ToSyncObject copies the
 * fields only when neither the row nor the revision is deleted, so a deletion is sent as an object
 * carrying just the ID.
 */
namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("aircarts")]
    public class AirCart_Sync : IObj_Sync
    {
        public AirCart_Sync() : base()
        {
            this.ObjectName = "aircart";
            this.ObjectNamePlural = "aircarts";
            this.LatestVersion = 1;

        }



        protected override object GetSyncObject(Revision revision)
        {

            AirCart aircart = new AirCart(revision.DBInfo, revision.RowID);
            // Load clears the ID to Guid.Empty when the row is missing, so it is set again here so
            // that the sync object keeps the revision's ID.
            aircart.AirCartID = revision.RowID;
            return ToSyncObject(aircart, revision);

        }
        public object ToSyncObject(AirCart aircart, Revision revision)
        {
            object SyncObject = null;
            try
            {

                CropRecordsPCL.Sync.Obj_AirCarts_V1 obj = new CropRecordsPCL.Sync.Obj_AirCarts_V1();
                obj.AirCartID = aircart.AirCartID;
                if (aircart.Deleted == false && revision.Deleted == false)
                {
                    {
                        obj.Manufacturer = aircart.Manufacturer;
                        obj.Description = aircart.Description;
                        obj.Model = aircart.Model;
                        obj.MachineControllerTypeID = aircart.MachineControllerTypeID;
                        obj.AirCartTemplateID = aircart.AirCartTemplateID;
                        obj.EquipmentID = aircart.EquipmentID;
                        obj.FilePrefix = aircart.FilePrefix;

                    }
                }
                SyncObject = obj;

            }
            catch
            {

            }
            // Null when building the object threw.
            return SyncObject;
        }
    }
}
