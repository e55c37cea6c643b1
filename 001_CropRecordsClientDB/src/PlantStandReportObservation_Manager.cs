/*
 * Write access on a plant stand report observation follows its Field: FieldManager's answer for
 * the Field built from the observation's DBInfo and FieldID is returned.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class PlantStandReportObservation_Manager
    {
        public static bool UserHasWriteAccess(this PlantStandReportObservation plantstandreportobservation, Contact contact)
        {
            bool rv = false;

            Field field = new Field(plantstandreportobservation.DBInfo, plantstandreportobservation.FieldID);

            if (FieldManager.UserHasWriteAccess(field, contact))
                rv = true;

            return rv;
        }

    }
}
