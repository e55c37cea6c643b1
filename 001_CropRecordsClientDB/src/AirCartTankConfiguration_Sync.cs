/*
 * Turns a locally stored tank configuration into the version 2 object sent out for a revision,
 * under the plural sync name "aircarttankconfigurations". GetSyncObject builds the configuration
 * from the revision's DBInfo and row ID and hands it to ToSyncObject, which copies the five
 * per-tank arrays into numbered V2 fields.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("aircarttankconfigurations")]
    public class AirCartTankConfiguration_Sync : IObj_Sync
    {
        /// <summary>
        /// LatestVersion 2 matches the Obj_AirCartTankConfiguration_V2 object that ToSyncObject
        /// always produces.
        /// </summary>
        public AirCartTankConfiguration_Sync()
        {
            ObjectName = "aircarttankconfiguration";
            ObjectNamePlural = "aircarttankconfigurations";
            LatestVersion = 2;
        }
        /// <summary>
        /// Sets the ID from revision.RowID after construction, so the outgoing object carries the
        /// revision's row ID whatever the constructor filled in.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var user = new AirCartTankConfiguration(revision.DBInfo, revision.RowID);
            user.AirCartTankConfigurationID = revision.RowID;
            return ToSyncObject(user, revision);
        }
        /// <summary>
        /// Returns a V2 object, or null if any step throws, because the empty catch swallows the
        /// exception.
        /// </summary>
        public object ToSyncObject(AirCartTankConfiguration aircarttankconfiguration, Revision revision)
        {
            object r = null;
            try
            {
                var e = new Obj_AirCartTankConfiguration_V2();
                e.AirCartTankConfigurationID = aircarttankconfiguration.AirCartTankConfigurationID;

                // When either the stored row or the revision is marked deleted, only the ID is
                // filled and every other field keeps its default, so the receiver gets just the
                // ID.
                if (!aircarttankconfiguration.Deleted && !revision.Deleted)
                {
                    e.AirCartTankConfigurationID = aircarttankconfiguration.AirCartTankConfigurationID;
                    e.AirCartID = aircarttankconfiguration.AirCartID;
                    e.AirCartTemplateTankConfigurationID = aircarttankconfiguration.AirCartTemplateTankConfigurationID;
                    e.AirCartMachineControllerID = aircarttankconfiguration.AirCartMachineControllerID;
                    e.Description = aircarttankconfiguration.Description;
                    // Each per-tank array is read at indices 0 to 4 into Tank1 to Tank5. An array
                    // shorter than five throws IndexOutOfRangeException, which the catch turns
                    // into a null result.
                    e.Tank1Size = aircarttankconfiguration.TankSizes[0];
                    e.Tank2Size = aircarttankconfiguration.TankSizes[1];
                    e.Tank3Size = aircarttankconfiguration.TankSizes[2];
                    e.Tank4Size = aircarttankconfiguration.TankSizes[3];
                    e.Tank5Size = aircarttankconfiguration.TankSizes[4];
                    e.TankSizeUnits = aircarttankconfiguration.TankSizeUnits;
                    e.ConfigurationType = aircarttankconfiguration.ConfigurationType;
                    e.Tank1Operation = aircarttankconfiguration.TankOperations[0];
                    e.Tank2Operation = aircarttankconfiguration.TankOperations[1];
                    e.Tank3Operation = aircarttankconfiguration.TankOperations[2];
                    e.Tank4Operation = aircarttankconfiguration.TankOperations[3];
                    e.Tank5Operation = aircarttankconfiguration.TankOperations[4];
                    e.Tank1Product = aircarttankconfiguration.TankProducts[0];
                    e.Tank2Product = aircarttankconfiguration.TankProducts[1];
                    e.Tank3Product = aircarttankconfiguration.TankProducts[2];
                    e.Tank4Product = aircarttankconfiguration.TankProducts[3];
                    e.Tank5Product = aircarttankconfiguration.TankProducts[4];
                    e.Tank1Pct = aircarttankconfiguration.TankPcts[0];
                    e.Tank2Pct = aircarttankconfiguration.TankPcts[1];
                    e.Tank3Pct = aircarttankconfiguration.TankPcts[2];
                    e.Tank4Pct = aircarttankconfiguration.TankPcts[3];
                    e.Tank5Pct = aircarttankconfiguration.TankPcts[4];
                    e.Tank1FertPlacement = aircarttankconfiguration.TankFertPlacements[0];
                    e.Tank2FertPlacement = aircarttankconfiguration.TankFertPlacements[1];
                    e.Tank3FertPlacement = aircarttankconfiguration.TankFertPlacements[2];
                    e.Tank4FertPlacement = aircarttankconfiguration.TankFertPlacements[3];
                    e.Tank5FertPlacement = aircarttankconfiguration.TankFertPlacements[4];
                    e.Tank1Rate = aircarttankconfiguration.TankRates[0];
                    e.Tank2Rate = aircarttankconfiguration.TankRates[1];
                    e.Tank3Rate = aircarttankconfiguration.TankRates[2];
                    e.Tank4Rate = aircarttankconfiguration.TankRates[3];
                    e.Tank5Rate = aircarttankconfiguration.TankRates[4];
                }

                r = e;

            }
            catch { }
            return r;
        }
    }
}
