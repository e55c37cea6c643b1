/*
 * Converts a locally stored plant stand report observation into the version 1 object that goes out
 * with a revision. GetSyncObject loads the row named by the revision and hands it to ToSyncObject,
 * which fills the outgoing object.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("plantstandreportobservations")]
    public class PlantStandReportObservation_Sync : IObj_Sync
    {
        /// <summary>
        /// LatestVersion is 1, the version of the Obj_PlantStandReportObservation_V1 object built
        /// below.
        /// </summary>
        public PlantStandReportObservation_Sync()
        {
            ObjectName = "plantstandreportobservation";
            ObjectNamePlural = "plantstandreportobservations";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            PlantStandReportObservation plantstandreportobservation = new PlantStandReportObservation(revision.DBInfo, revision.RowID);
            // The ID is reassigned because a failed load clears it to Guid.Empty. This keeps the
            // outgoing object naming the row even when the row is missing.
            plantstandreportobservation.PlantStandReportObservationID = revision.RowID;
            var ret = ToSyncObject(plantstandreportobservation, revision);
            return ret;
        }

        public object ToSyncObject(PlantStandReportObservation plantstandreportobservation, Revision revision)
        {
            object ret = null;
            try
            {
                Obj_PlantStandReportObservation_V1 aout = new Obj_PlantStandReportObservation_V1();
                aout.PlantStandReportObservationID = plantstandreportobservation.PlantStandReportObservationID;
                // For a deleted row or a deleted revision, only the ID is copied into the outgoing
                // object; the other IDs are not set.
                if (!plantstandreportobservation.Deleted && !revision.Deleted)
                {
                    aout.PlantStandReportID = plantstandreportobservation.PlantStandReportID;
                    aout.PlantStandObservationID = plantstandreportobservation.PlantStandObservationID;
                    aout.FieldID = plantstandreportobservation.FieldID;
                    aout.CropPlantingID = plantstandreportobservation.CropPlantingID;
                }
                ret = aout;
            }
            catch
            {

            }
            // Any exception during the copy is swallowed, and null is returned.
            return ret;
        }
    }
}
