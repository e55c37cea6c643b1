/*
 * Applies an incoming version 1 equipment fuel revision to the local database, in one of two ways.
 * The first overload deserializes the JSON, builds an EquipmentFuel for the payload's ID,
 * overwrites its fields, converts the revision and saves. The second fills an
 * EquipmentFuel_FastUpdate and appends it, with its revision record, to the caller's list for a
 * later bulk write. Both copy every field even for a deleted revision, and both report failure
 * through ProcessRevisionResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_EquipmentFuel_V1_Factory 
    {

        /// <summary>
        /// Success reflects only that no exception was thrown; Save's return value does not feed
        /// into it.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {

                Obj_EquipmentFuel_V1 objEquipmentFuel_V1 = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_EquipmentFuel_V1>(revision.ObjectData);

                EquipmentFuel equipmentFuel = new EquipmentFuel(revision.DBInfo, objEquipmentFuel_V1.EquipmentFuelID);

                // Every field is taken from the payload, deleted revisions included, so the saved
                // row carries the sender's values.
                equipmentFuel.EquipmentFuelID = objEquipmentFuel_V1.EquipmentFuelID;
                equipmentFuel.EquipmentID = objEquipmentFuel_V1.EquipmentID;
                equipmentFuel.FuelTimeStamp = objEquipmentFuel_V1.FuelTimeStamp;
                equipmentFuel.Quantity = objEquipmentFuel_V1.Quantity;
                equipmentFuel.QuantityUnit = objEquipmentFuel_V1.QuantityUnit;
                equipmentFuel.Price = objEquipmentFuel_V1.Price;
                equipmentFuel.PriceUnit = objEquipmentFuel_V1.PriceUnit;
                equipmentFuel.MachineHours = objEquipmentFuel_V1.MachineHours;
                equipmentFuel.Vendor = objEquipmentFuel_V1.Vendor;
                equipmentFuel.FilledBy = objEquipmentFuel_V1.FilledBy;
                equipmentFuel.FarmContactID = objEquipmentFuel_V1.FarmContactID;
                equipmentFuel.FuelType = objEquipmentFuel_V1.FuelType;
                equipmentFuel.Notes = objEquipmentFuel_V1.Notes;
                equipmentFuel.Description = objEquipmentFuel_V1.Description;

                equipmentFuel.TransactionNumber = objEquipmentFuel_V1.TransactionNumber;
                equipmentFuel.TotalCost = objEquipmentFuel_V1.TotalCost;
                equipmentFuel.Tax1 = objEquipmentFuel_V1.Tax1;
                equipmentFuel.Tax2 = objEquipmentFuel_V1.Tax2;

                // The deleted state comes from the revision, not from the payload object.
                equipmentFuel.Deleted = revision.Deleted;

                // The revision is converted with the fully populated row object, and that revision
                // is handed to Save.
                Revision convertedrevision = revision.ToDatabaseRevision(objEquipmentFuel_V1.EquipmentFuelID, equipmentFuel);

                equipmentFuel.Save(convertedrevision);

                result.Success = true;
            }
            catch(Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_EquipmentFuel_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }

            return result;
        }


        /// <summary>
        /// Writes nothing itself. The row goes into FastUpdates first and its revision record
        /// second, so the bulk writer receives them in that order. Both Adds come after all
        /// deserialization and conversion, so a failure there leaves the list unchanged and only
        /// the error result reports it.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {

                Obj_EquipmentFuel_V1 objEquipmentFuel_V1 = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_EquipmentFuel_V1>(revision.ObjectData);

                EquipmentFuel_FastUpdate equipmentFuel = new EquipmentFuel_FastUpdate();


                equipmentFuel.EquipmentFuelID = objEquipmentFuel_V1.EquipmentFuelID;
                equipmentFuel.EquipmentID = objEquipmentFuel_V1.EquipmentID;
                equipmentFuel.FuelTimeStamp = objEquipmentFuel_V1.FuelTimeStamp;
                equipmentFuel.Quantity = objEquipmentFuel_V1.Quantity;
                equipmentFuel.QuantityUnit = objEquipmentFuel_V1.QuantityUnit;
                equipmentFuel.Price = objEquipmentFuel_V1.Price;
                equipmentFuel.PriceUnit = objEquipmentFuel_V1.PriceUnit;
                equipmentFuel.MachineHours = objEquipmentFuel_V1.MachineHours;
                equipmentFuel.Vendor = objEquipmentFuel_V1.Vendor;
                equipmentFuel.FilledBy = objEquipmentFuel_V1.FilledBy;
                equipmentFuel.FarmContactID = objEquipmentFuel_V1.FarmContactID;
                equipmentFuel.FuelType = objEquipmentFuel_V1.FuelType;
                equipmentFuel.Notes = objEquipmentFuel_V1.Notes;
                equipmentFuel.Description = objEquipmentFuel_V1.Description;

                equipmentFuel.TransactionNumber = objEquipmentFuel_V1.TransactionNumber;
                equipmentFuel.TotalCost = objEquipmentFuel_V1.TotalCost;
                equipmentFuel.Tax1 = objEquipmentFuel_V1.Tax1;
                equipmentFuel.Tax2 = objEquipmentFuel_V1.Tax2;

                equipmentFuel.Deleted = revision.Deleted;


                // The fast revision is keyed by the fuel ID and the row's table name rather than
                // by the row object.
                Revision_FastUpdate convertedrevision = revision.ToDatabaseRevisionFast(objEquipmentFuel_V1.EquipmentFuelID, equipmentFuel.TableName);

                FastUpdates.Add(equipmentFuel);
                FastUpdates.Add(convertedrevision);

                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_EquipmentFuel_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }

            return result;
        }
    }
}
