/*
 * Applies an incoming version 1 controller sync object to the local database. Both overloads
 * deserialize the revision's JSON, copy its fields onto a row only when the revision is not a
 * delete, and then set Deleted from the revision. The first loads the existing row and saves it at
 * once without creating a new local revision. The second fills an
 * EquipmentMachineController_FastUpdate and appends it, with its revision record, to the caller's
 * list. Errors are logged and returned in ProcessRevisionResult rather than thrown.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_EquipmentMachineController_V1_Factory 
    {

        private ILogger<Obj_EquipmentMachineController_V1_Factory> _logger;


        public Obj_EquipmentMachineController_V1_Factory(ILogger<Obj_EquipmentMachineController_V1_Factory> logger) 
        {
            _logger = logger;
        }


        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {

                Obj_EquipmentMachineController_V1 objEquipmentMachineController_V1 = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_EquipmentMachineController_V1>(revision.ObjectData);

                // The constructor loads the stored row. If none exists, it clears the object and
                // its ID to Empty, which is why the ID is reassigned from the payload next.
                EquipmentMachineController equipmentmachinecontroller = new EquipmentMachineController(revision.DBInfo, objEquipmentMachineController_V1.EquipmentMachineControllerID);
                equipmentmachinecontroller.EquipmentMachineControllerID = objEquipmentMachineController_V1.EquipmentMachineControllerID;


                // On a delete the payload fields are skipped. The row keeps the values loaded from
                // the database, or defaults when no row existed, and only the deleted flag
                // changes.
                if (!revision.Deleted)
                {
                    equipmentmachinecontroller.EquipmentID = objEquipmentMachineController_V1.EquipmentID;
                    equipmentmachinecontroller.MachineControllerTypeID = objEquipmentMachineController_V1.MachineControllerTypeID;
                    equipmentmachinecontroller.MachineControllerVersion = objEquipmentMachineController_V1.MachineControllerVersion;
                    equipmentmachinecontroller.DefaultDirectoryPath = objEquipmentMachineController_V1.DefaultDirectoryPath;
                    equipmentmachinecontroller.Obsolete = objEquipmentMachineController_V1.Obsolete;
                    equipmentmachinecontroller.Description = objEquipmentMachineController_V1.Description;
                }

                equipmentmachinecontroller.Deleted = revision.Deleted;

                Revision convertedrevision = revision.ToDatabaseRevision(objEquipmentMachineController_V1.EquipmentMachineControllerID, equipmentmachinecontroller);

                // This Save overload passes false to SaveObject, so no extra local revision is
                // made. SaveObject inserts when the ID has no row and updates otherwise. It
                // rethrows database errors, so they land in the catch below.
                equipmentmachinecontroller.Save(convertedrevision);

                result.Success = true;
            }
            catch(Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_EquipmentMachineController_V1_Factory.ProcessRevision Failed: " + e.ToString();
                _logger.LogError(e.ToString());
            }

            return result;
        }




        /// <summary>
        /// Nothing is written here. The row is queued first and its revision second, and only after
        /// all conversion has succeeded.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {

                Obj_EquipmentMachineController_V1 objEquipmentMachineController_V1 = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_EquipmentMachineController_V1>(revision.ObjectData);

                EquipmentMachineController_FastUpdate equipmentmachinecontroller = new EquipmentMachineController_FastUpdate();
                equipmentmachinecontroller.EquipmentMachineControllerID = objEquipmentMachineController_V1.EquipmentMachineControllerID;


                // Unlike the first overload, nothing is loaded here. On a delete the fields stay
                // at their defaults (Empty GUIDs, empty strings, false), and the later INSERT OR
                // REPLACE writes those defaults along with deleted=1.
                if (!revision.Deleted)
                {
                    equipmentmachinecontroller.EquipmentID = objEquipmentMachineController_V1.EquipmentID;
                    equipmentmachinecontroller.MachineControllerTypeID = objEquipmentMachineController_V1.MachineControllerTypeID;
                    equipmentmachinecontroller.MachineControllerVersion = objEquipmentMachineController_V1.MachineControllerVersion;
                    equipmentmachinecontroller.DefaultDirectoryPath = objEquipmentMachineController_V1.DefaultDirectoryPath;
                    equipmentmachinecontroller.Obsolete = objEquipmentMachineController_V1.Obsolete;
                    equipmentmachinecontroller.Description = objEquipmentMachineController_V1.Description;
                }

                equipmentmachinecontroller.Deleted = revision.Deleted;

                // Keyed by the controller ID and the row's table name.
                Revision_FastUpdate convertedrevision = revision.ToDatabaseRevisionFast(objEquipmentMachineController_V1.EquipmentMachineControllerID, equipmentmachinecontroller.TableName);


                FastUpdates.Add(equipmentmachinecontroller);
                FastUpdates.Add(convertedrevision);
                


                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_EquipmentMachineController_V1_Factory.ProcessRevision Failed: " + e.ToString();
                _logger.LogError(e.ToString());
            }

            return result;
        }

    }
}
