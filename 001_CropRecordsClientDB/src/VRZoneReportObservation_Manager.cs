/*
 * Write access on a VR zone report observation follows its Field: FieldManager's answer for the
 * Field built from the observation's DBInfo and FieldID is returned.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class VRZoneReportObservation_Manager
    {
        public static bool UserHasWriteAccess(this VRZoneReportObservation vrzonereportobservation, Contact contact)
        {
            bool rv = false;

            Field field = new Field(vrzonereportobservation.DBInfo, vrzonereportobservation.FieldID);

            if (FieldManager.UserHasWriteAccess(field, contact))
                rv = true;

            return rv;
        }

    }
}
