/*
 * Builds the outgoing sync payload for one revision of a fertilizing unit template fertilizer
 * meter. GetSyncObject loads the current row by the revision's RowID, and ToSyncObject copies it
 * into a version 1 transfer object. When either the row or the revision is deleted, only the ID is
 * filled in.
 */
using System;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fertilizingunittemplatefertilizermeters")]
    public class FertilizingUnitTemplateFertilizerMeter_Sync : CropRecordsClientDB.IObj_Sync
    {
        public FertilizingUnitTemplateFertilizerMeter_Sync()
        {
            ObjectName = "fertilizingunittemplatefertilizermeter";
            ObjectNamePlural = "fertilizingunittemplatefertilizermeters";
            // Matches the V1 transfer object that ToSyncObject builds.
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            FertilizingUnitTemplateFertilizerMeter fertilizingunittemplatefertilizermeter = new FertilizingUnitTemplateFertilizerMeter(revision.DBInfo, revision.RowID);
            // Set again because Load clears the ID to Guid.Empty when no row matches, so the
            // payload still carries the revision's ID.
            fertilizingunittemplatefertilizermeter.FertilizingUnitTemplateFertilizerMeterID = revision.RowID;
            return ToSyncObject(fertilizingunittemplatefertilizermeter, revision);
        }

        /// <summary>
        /// Returns null only if building the transfer object throws, since the catch discards the
        /// exception.
        /// </summary>
        public object ToSyncObject(FertilizingUnitTemplateFertilizerMeter fertilizingunittemplatefertilizermeter, Revision revision)
        {
            object o = null;
            try
            {
                Obj_FertilizingUnitTemplateFertilizerMeter_V1 o2 = new Obj_FertilizingUnitTemplateFertilizerMeter_V1();
                o2.FertilizingUnitTemplateFertilizerMeterID = fertilizingunittemplatefertilizermeter.FertilizingUnitTemplateFertilizerMeterID;
                // For a deleted row or a deleted revision, only the ID is copied and the other
                // payload fields are left unset.
                if ((!fertilizingunittemplatefertilizermeter.Deleted) && (!revision.Deleted))
                {
                    o2.FertilizingUnitTemplateFertilizerMeterID = fertilizingunittemplatefertilizermeter.FertilizingUnitTemplateFertilizerMeterID;
                    o2.FertilizingUnitTemplateID = fertilizingunittemplatefertilizermeter.FertilizingUnitTemplateID;
                    o2.Description = fertilizingunittemplatefertilizermeter.Description;
                    o2.FertilizerMeterID = fertilizingunittemplatefertilizermeter.FertilizerMeterID;
                    o2.Obsolete = fertilizingunittemplatefertilizermeter.Obsolete;
                }
                o = o2;
            }
            catch
            {
            }
            return o;
        }
    }
}
