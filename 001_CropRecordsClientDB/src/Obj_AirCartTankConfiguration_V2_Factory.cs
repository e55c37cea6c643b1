/*
 * Applies a received version 2 air cart tank configuration revision to the local database in one
 * of two ways. The two-argument ProcessRevision loads the current AirCartTankConfiguration,
 * overwrites its values from the JSON object data, and saves it together with the revision. The
 * overload that takes a list instead builds an AirCartTankConfiguration_FastUpdate and appends it,
 * followed by a revision row, for a later batch write. Both paths take the deleted flag from the
 * revision rather than from the object data, and both return a new ProcessRevisionResult with
 * nothing set on it.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton] internal class Obj_AirCartTankConfiguration_V2_Factory
    {
        /// <summary>
        /// Immediate path: changes reach the database when Save runs at the end.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();


            //Uncompress and de-json
            Obj_AirCartTankConfiguration_V2 obj = JsonConvert.DeserializeObject<Obj_AirCartTankConfiguration_V2>(revision.ObjectData);

            //Current database object
            AirCartTankConfiguration o = new AirCartTankConfiguration(revision.DBInfo, obj.AirCartTankConfigurationID);

            //Apply Values
            o.AirCartTankConfigurationID = obj.AirCartTankConfigurationID;
            o.AirCartTemplateTankConfigurationID = obj.AirCartTemplateTankConfigurationID;
            o.AirCartID = obj.AirCartID;
            o.AirCartMachineControllerID = obj.AirCartMachineControllerID;
            // Tank1 to Tank5 map to array slots 0 to 4, so each of these arrays must have at least
            // five entries.
            o.TankSizes[0] = obj.Tank1Size;
            o.TankSizes[1] = obj.Tank2Size;
            o.TankSizes[2] = obj.Tank3Size;
            o.TankSizes[3] = obj.Tank4Size;
            o.TankSizes[4] = obj.Tank5Size;
            o.TankSizeUnits = obj.TankSizeUnits;
            o.Description = obj.Description;
            o.ConfigurationType = obj.ConfigurationType;
            o.TankOperations[0] = obj.Tank1Operation;
            o.TankOperations[1] = obj.Tank2Operation;
            o.TankOperations[2] = obj.Tank3Operation;
            o.TankOperations[3] = obj.Tank4Operation;
            o.TankOperations[4] = obj.Tank5Operation;
            o.TankProducts[0] = obj.Tank1Product;
            o.TankProducts[1] = obj.Tank2Product;
            o.TankProducts[2] = obj.Tank3Product;
            o.TankProducts[3] = obj.Tank4Product;
            o.TankProducts[4] = obj.Tank5Product;
            o.TankPcts[0] = obj.Tank1Pct;
            o.TankPcts[1] = obj.Tank2Pct;
            o.TankPcts[2] = obj.Tank3Pct;
            o.TankPcts[3] = obj.Tank4Pct;
            o.TankPcts[4] = obj.Tank5Pct;
            o.TankFertPlacements[0] = obj.Tank1FertPlacement;
            o.TankFertPlacements[1] = obj.Tank2FertPlacement;
            o.TankFertPlacements[2] = obj.Tank3FertPlacement;
            o.TankFertPlacements[3] = obj.Tank4FertPlacement;
            o.TankFertPlacements[4] = obj.Tank5FertPlacement;
            o.TankRates[0] = obj.Tank1Rate;
            o.TankRates[1] = obj.Tank2Rate;
            o.TankRates[2] = obj.Tank3Rate;
            o.TankRates[3] = obj.Tank4Rate;
            o.TankRates[4] = obj.Tank5Rate;
            // Deleted comes from the revision, so a delete revision marks the row deleted while
            // its other values are still applied.
            o.Deleted = revision.Deleted;

            // The database revision is built from the object after all values are applied and
            // before Save writes them.
            Revision rev = revision.ToDatabaseRevision(obj.AirCartTankConfigurationID, o);
            // Save with a revision calls SaveObject(false), so no extra revision is recorded on
            // top of this one.
            o.Save(rev);

            return r;
        }
        
        /// <summary>
        /// Batch path: nothing is written here. The caller's list receives the data row and then
        /// its revision row, in that order.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();

            //Uncompress and de-json
            Obj_AirCartTankConfiguration_V2 obj = JsonConvert.DeserializeObject<Obj_AirCartTankConfiguration_V2>(revision.ObjectData);

            //Current database object
            AirCartTankConfiguration_FastUpdate o = new AirCartTankConfiguration_FastUpdate();


            //Apply Values
            o.AirCartTankConfigurationID = obj.AirCartTankConfigurationID;
            o.AirCartID = obj.AirCartID;
            o.AirCartMachineControllerID = obj.AirCartMachineControllerID;
            o.AirCartTemplateTankConfigurationID = obj.AirCartTemplateTankConfigurationID;
            // These flat Tank1 to Tank5 fields correspond to array slots 0 to 4 in the immediate
            // path.
            o.Tank1Size = obj.Tank1Size;
            o.Tank2Size = obj.Tank2Size;
            o.Tank3Size = obj.Tank3Size;
            o.Tank4Size = obj.Tank4Size;
            o.Tank5Size = obj.Tank5Size;
            o.TankSizeUnits = obj.TankSizeUnits;
            o.Description = obj.Description;
            o.ConfigurationType = obj.ConfigurationType;
            o.Tank1Operation = obj.Tank1Operation;
            o.Tank2Operation = obj.Tank2Operation;
            o.Tank3Operation = obj.Tank3Operation;
            o.Tank4Operation = obj.Tank4Operation;
            o.Tank5Operation = obj.Tank5Operation;
            o.Tank1Product = obj.Tank1Product;
            o.Tank2Product = obj.Tank2Product;
            o.Tank3Product = obj.Tank3Product;
            o.Tank4Product = obj.Tank4Product;
            o.Tank5Product = obj.Tank5Product;
            o.Tank1Pct = obj.Tank1Pct;
            o.Tank2Pct = obj.Tank2Pct;
            o.Tank3Pct = obj.Tank3Pct;
            o.Tank4Pct = obj.Tank4Pct;
            o.Tank5Pct = obj.Tank5Pct;
            o.Tank1FertPlacement = obj.Tank1FertPlacement;
            o.Tank2FertPlacement = obj.Tank2FertPlacement;
            o.Tank3FertPlacement = obj.Tank3FertPlacement;
            o.Tank4FertPlacement = obj.Tank4FertPlacement;
            o.Tank5FertPlacement = obj.Tank5FertPlacement;
            o.Tank1Rate = obj.Tank1Rate;
            o.Tank2Rate = obj.Tank2Rate;
            o.Tank3Rate = obj.Tank3Rate;
            o.Tank4Rate = obj.Tank4Rate;
            o.Tank5Rate = obj.Tank5Rate;
            o.Deleted = revision.Deleted;


            FastUpdates.Add(o);

            // Uses the fast row's TableName, so the revision row names the same table as the data
            // row.
            Revision_FastUpdate revRow = revision.ToDatabaseRevisionFast(obj.AirCartTankConfigurationID, o.TableName);
            FastUpdates.Add(revRow);
            return r;
        }

    }
}
