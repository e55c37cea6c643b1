/*
 * Turns a local controller row into a version 1 sync object for outgoing revisions. GetSyncObject
 * loads the row named by the revision and passes it to ToSyncObject. ToSyncObject always copies
 * the ID, and copies the other fields only when neither the row nor the revision is deleted.
 */
using NLog;
using System;
using System.Data.SQLite;
using System.Linq;
using Scrutor;
using System.IO.Compression;
using JalmeDor.Core.Login;
using System.Net.Http;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision(CropRecordsPCL.Constants.TableNames.EquipmentMachineControllers)]
    public class EquipmentMachineController_Sync : IObj_Sync
    {
        public EquipmentMachineController_Sync() : base()
        {
            ObjectName = Constants.Sync_Object_Names.EquipmentMachineController;
            ObjectNamePlural = Constants.Sync_Object_Names.EquipmentMachineControllerPlural;
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            EquipmentMachineController ab = new EquipmentMachineController(revision.DBInfo, revision.RowID);
            // Load clears the ID to Empty when the row is missing. The ID is restored from the
            // revision so the sync object still names the right row.
            ab.EquipmentMachineControllerID = revision.RowID;
            return ToSyncObject(ab, revision);
        }


        /// <summary>
        /// Generates a sync object from the given equipmentmachinecontroller
        /// </summary>
        public object ToSyncObject(EquipmentMachineController equipmentmachinecontroller, Revision revision)
        {
            object result = null;

            try
            {
                Obj_EquipmentMachineController_V1 obj = new Obj_EquipmentMachineController_V1();

                obj.EquipmentMachineControllerID = equipmentmachinecontroller.EquipmentMachineControllerID;

                // For a deleted row or a deleted revision only the ID is sent; the other fields
                // keep the sync object's defaults.
                if ((!equipmentmachinecontroller.Deleted) && (!revision.Deleted))
                {
                    obj.EquipmentID = equipmentmachinecontroller.EquipmentID;
                    obj.MachineControllerTypeID = equipmentmachinecontroller.MachineControllerTypeID;
                    obj.MachineControllerVersion = equipmentmachinecontroller.MachineControllerVersion;
                    obj.DefaultDirectoryPath = equipmentmachinecontroller.DefaultDirectoryPath;
                    obj.Obsolete = equipmentmachinecontroller.Obsolete;
                    obj.Description = equipmentmachinecontroller.Description;
                }
                
                // If an exception is thrown before this point, result stays null and that is what
                // the method returns.
                result = obj;
            }
            catch
            {

            }

            return result;



        }
    }
}
