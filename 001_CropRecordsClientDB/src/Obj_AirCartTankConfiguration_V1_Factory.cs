/*
 * Reads a version 1 tank-configuration payload from a revision's JSON and stores it in one of two
 * ways. The first overload fills an AirCartTankConfiguration's per-tank arrays and saves it at
 * once with a database revision. The second fills a flat AirCartTankConfiguration_FastUpdate row
 * and adds it, with its revision record, to a list for the caller to write. Neither overload reads
 * tank rates, and the deleted flag comes from the revision rather than the payload.
 */
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_AirCartTankConfiguration_V1_Factory
    {
        /// <summary>
        /// Direct path: builds the configuration object from the revision's DBInfo and the
        /// payload's ID, overwrites the fields the V1 payload carries, then calls Save with the
        /// revision record. TankRates is not assigned here. The returned result is a new
        /// ProcessRevisionResult with nothing set.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();

            // ObjectData must deserialize to an object; a payload of null gives a null json, and
            // the next line throws NullReferenceException.
            var json = JsonConvert.DeserializeObject<Obj_AirCartTankConfiguration_V1>(revision.ObjectData);
            var aircarttankconfiguration = new AirCartTankConfiguration(revision.DBInfo, json.AirCartTankConfigurationID);
            aircarttankconfiguration.AirCartTankConfigurationID = json.AirCartTankConfigurationID;
            aircarttankconfiguration.AirCartTemplateTankConfigurationID = json.AirCartTemplateTankConfigurationID;
            aircarttankconfiguration.AirCartID = json.AirCartID;
            aircarttankconfiguration.AirCartMachineControllerID = json.AirCartMachineControllerID;
            // Payload fields Tank1 to Tank5 map to array indices 0 to 4, so each array must have
            // at least five slots.
            aircarttankconfiguration.TankSizes[0] = json.Tank1Size;
            aircarttankconfiguration.TankSizes[1] = json.Tank2Size;
            aircarttankconfiguration.TankSizes[2] = json.Tank3Size;
            aircarttankconfiguration.TankSizes[3] = json.Tank4Size;
            aircarttankconfiguration.TankSizes[4] = json.Tank5Size;
            aircarttankconfiguration.TankSizeUnits = json.TankSizeUnits;
            aircarttankconfiguration.Description = json.Description;
            aircarttankconfiguration.ConfigurationType = json.ConfigurationType;
            aircarttankconfiguration.TankOperations[0] = json.Tank1Operation;
            aircarttankconfiguration.TankOperations[1] = json.Tank2Operation;
            aircarttankconfiguration.TankOperations[2] = json.Tank3Operation;
            aircarttankconfiguration.TankOperations[3] = json.Tank4Operation;
            aircarttankconfiguration.TankOperations[4] = json.Tank5Operation;
            aircarttankconfiguration.TankProducts[0] = json.Tank1Product;
            aircarttankconfiguration.TankProducts[1] = json.Tank2Product;
            aircarttankconfiguration.TankProducts[2] = json.Tank3Product;
            aircarttankconfiguration.TankProducts[3] = json.Tank4Product;
            aircarttankconfiguration.TankProducts[4] = json.Tank5Product;
            aircarttankconfiguration.TankPcts[0] = json.Tank1Pct;
            aircarttankconfiguration.TankPcts[1] = json.Tank2Pct;
            aircarttankconfiguration.TankPcts[2] = json.Tank3Pct;
            aircarttankconfiguration.TankPcts[3] = json.Tank4Pct;
            aircarttankconfiguration.TankPcts[4] = json.Tank5Pct;
            aircarttankconfiguration.TankFertPlacements[0] = json.Tank1FertPlacement;
            aircarttankconfiguration.TankFertPlacements[1] = json.Tank2FertPlacement;
            aircarttankconfiguration.TankFertPlacements[2] = json.Tank3FertPlacement;
            aircarttankconfiguration.TankFertPlacements[3] = json.Tank4FertPlacement;
            aircarttankconfiguration.TankFertPlacements[4] = json.Tank5FertPlacement;
            // Deleted is taken from the revision, not the payload, so a delete revision still
            // copies the payload's other fields before saving.
            aircarttankconfiguration.Deleted = revision.Deleted;
            // The revision record is built after every field is set, from the payload ID and the
            // filled object.
            var databaseRevision = revision.ToDatabaseRevision(json.AirCartTankConfigurationID, aircarttankconfiguration);
            aircarttankconfiguration.Save(databaseRevision);
            return result;
        }

        /// <summary>
        /// Batched path: nothing is written here, and the row and its revision record are appended
        /// to FastUpdates for the caller to write. Tank1Rate to Tank5Rate stay 0, and because the
        /// row is written with INSERT OR REPLACE, those zeros replace any rates an existing row
        /// held.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();

            var json = JsonConvert.DeserializeObject<Obj_AirCartTankConfiguration_V1>(revision.ObjectData);
            AirCartTankConfiguration_FastUpdate aircarttankconfiguration = new AirCartTankConfiguration_FastUpdate();
            aircarttankconfiguration.AirCartTankConfigurationID = json.AirCartTankConfigurationID;
            aircarttankconfiguration.AirCartID = json.AirCartID;
            aircarttankconfiguration.AirCartMachineControllerID = json.AirCartMachineControllerID;
            aircarttankconfiguration.AirCartTemplateTankConfigurationID = json.AirCartTemplateTankConfigurationID;
            aircarttankconfiguration.Tank1Size = json.Tank1Size;
            aircarttankconfiguration.Tank2Size = json.Tank2Size;
            aircarttankconfiguration.Tank3Size = json.Tank3Size;
            aircarttankconfiguration.Tank4Size = json.Tank4Size;
            aircarttankconfiguration.Tank5Size = json.Tank5Size;
            aircarttankconfiguration.TankSizeUnits = json.TankSizeUnits;
            aircarttankconfiguration.Description = json.Description;
            aircarttankconfiguration.ConfigurationType = json.ConfigurationType;
            aircarttankconfiguration.Tank1Operation = json.Tank1Operation;
            aircarttankconfiguration.Tank2Operation = json.Tank2Operation;
            aircarttankconfiguration.Tank3Operation = json.Tank3Operation;
            aircarttankconfiguration.Tank4Operation = json.Tank4Operation;
            aircarttankconfiguration.Tank5Operation = json.Tank5Operation;
            aircarttankconfiguration.Tank1Product = json.Tank1Product;
            aircarttankconfiguration.Tank2Product = json.Tank2Product;
            aircarttankconfiguration.Tank3Product = json.Tank3Product;
            aircarttankconfiguration.Tank4Product = json.Tank4Product;
            aircarttankconfiguration.Tank5Product = json.Tank5Product;
            aircarttankconfiguration.Tank1Pct = json.Tank1Pct;
            aircarttankconfiguration.Tank2Pct = json.Tank2Pct;
            aircarttankconfiguration.Tank3Pct = json.Tank3Pct;
            aircarttankconfiguration.Tank4Pct = json.Tank4Pct;
            aircarttankconfiguration.Tank5Pct = json.Tank5Pct;
            aircarttankconfiguration.Tank1FertPlacement = json.Tank1FertPlacement;
            aircarttankconfiguration.Tank2FertPlacement = json.Tank2FertPlacement;
            aircarttankconfiguration.Tank3FertPlacement = json.Tank3FertPlacement;
            aircarttankconfiguration.Tank4FertPlacement = json.Tank4FertPlacement;
            aircarttankconfiguration.Tank5FertPlacement = json.Tank5FertPlacement;
            aircarttankconfiguration.Deleted = revision.Deleted;
            // Uses the fast row's TableName, so the revision record names
            // aircarttankconfigurations.
            var databaseRevision = revision.ToDatabaseRevisionFast(json.AirCartTankConfigurationID, aircarttankconfiguration.TableName);
            // The row is added before its revision record, so both reach the list in that order;
            // each call adds exactly two entries.
            FastUpdates.Add(aircarttankconfiguration);
            FastUpdates.Add( databaseRevision);
            return result;
        }
    }
}
