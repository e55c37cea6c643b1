/*
 * Turns a stored prescription revision into the V3 sync payload. The constructor sets the synced
 * object's name and plural and declares version 3 as the latest. GetSyncObject loads the
 * prescription by the revision's row ID and hands it to ToSyncObject. ToSyncObject copies the
 * prescription's fields only when neither the prescription nor the revision is deleted.
 */
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("variablerateprescriptions")]
    public class VariableRatePrescription_Sync : IObj_Sync
    {
        public VariableRatePrescription_Sync()
        {
            ObjectName = "variablerateprescription";
            ObjectNamePlural = "variablerateprescriptions";
            // Matches the V3 payload class built in ToSyncObject.
            LatestVersion = 3;
        }

        protected override Object GetSyncObject(Revision revision)
        {
            VariableRatePrescription variablerateprescription = new VariableRatePrescription(revision.DBInfo, revision.RowID);
            // Setting the ID to RowID after loading makes the payload carry the revision's row ID.
            variablerateprescription.VariableRatePrescriptionID = revision.RowID;
            return ToSyncObject(variablerateprescription, revision);
        }

        /// <summary>
        /// Returns null instead of throwing when anything in building the payload fails, so callers
        /// must handle a null result.
        /// </summary>
        public object ToSyncObject(VariableRatePrescription variablerateprescription, Revision revision)
        {
            object retVal = null;

            try
            {
                var SyncObj = new CropRecordsPCL.Sync.Obj_VariableRatePrescription_V3();

                SyncObj.VariableRatePrescriptionID = variablerateprescription.VariableRatePrescriptionID;

                // A deletion on either the prescription or the revision sends only the ID, and
                // every other payload field stays at its default.
                if ((!variablerateprescription.Deleted) && (!revision.Deleted))
                {
                    SyncObj.CropPlantingID = variablerateprescription.CropPlantingID;
                    SyncObj.Description = variablerateprescription.Description;
                    SyncObj.FarmContactID = variablerateprescription.FarmContactID;
                    SyncObj.FieldID = variablerateprescription.FieldID;
                    SyncObj.MachineControllerType = variablerateprescription.MachineControllerType;
                    SyncObj.MapFileReferenceID = variablerateprescription.MapFileReferenceID;
                    SyncObj.Notes = variablerateprescription.Notes;
                    SyncObj.PrescriptionFileName = variablerateprescription.PrescriptionFileName;
                    SyncObj.PrescriptionFileReferenceID = variablerateprescription.PrescriptionFileReferenceID;
                    SyncObj.PrescriptionFormat = variablerateprescription.PrescriptionFormat;
                    SyncObj.PrescriptionJSON = variablerateprescription.PrescriptionJSON;
                    SyncObj.PrescriptionDate = variablerateprescription.PrescriptionDate;
                    SyncObj.FieldWorkOrderID = variablerateprescription.FieldWorkOrderID;
                    SyncObj.PrescriptionType = variablerateprescription.PrescriptionType;
                    SyncObj.MapFileReferenceID2 = variablerateprescription.MapFileReferenceID2;
                    SyncObj.Map2Name = variablerateprescription.Map2Name;
                    SyncObj.LegendFileReferenceID1 = variablerateprescription.LegendFileReferenceID1;
                    SyncObj.LegendFileReferenceID2 = variablerateprescription.LegendFileReferenceID2;
                    SyncObj.NPKSTotalsCropYear = variablerateprescription.NPKSTotalsCropYear;
                }

                retVal = SyncObj;
            }
            catch
            {
                // This is to catch a System.BadImageFormatException that we don't care about because it doesn't affect functionality.
            }

            return retVal;
        }
    }
}
