/*
 * Turns a stored fertilizer applicator type into the version-1 sync object for a given revision.
 * The attribute and constructor register the singular and plural names and set version 1 as the
 * latest.
 */
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fertilizerapplicatortypes")]
    public class FertilizerApplicatorType_Sync : IObj_Sync
    {
        public FertilizerApplicatorType_Sync()
        {
            ObjectName = "fertilizerapplicatortype";
            ObjectNamePlural = "fertilizerapplicatortypes";
            LatestVersion = 1;
        }

        /// <summary>
        /// Loads the row named by the revision; setting the ID again keeps it even when Load found
        /// no row and cleared it.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            FertilizerApplicatorType fertilizerapplicatortype = new FertilizerApplicatorType(revision.DBInfo, revision.RowID);
            fertilizerapplicatortype.FertilizerApplicatorTypeID = revision.RowID;
            return (ToSyncObject(fertilizerapplicatortype, revision));
        }

        public object ToSyncObject(FertilizerApplicatorType fertilizerapplicatortype, Revision revision)
        {
            object myTR = null;
            try
            {
                //this is to make the data segmented and networkable into the cloud database
                CropRecordsPCL.Sync.Obj_FertilizerApplicatorType_V1 tr1 = new CropRecordsPCL.Sync.Obj_FertilizerApplicatorType_V1();
                tr1.FertilizerApplicatorTypeID = fertilizerapplicatortype.FertilizerApplicatorTypeID;
                // For a deleted object or revision, only the ID is filled; the type and obsolete
                // flag keep the sync object's defaults.
                if (fertilizerapplicatortype.Deleted == false && revision.Deleted == false)
                {
                    tr1.ApplicatorType = fertilizerapplicatortype.ApplicatorType;
                    tr1.Obsolete = fertilizerapplicatortype.Obsolete;
                }

                myTR = tr1;
            }
            catch
            { }

            // Null when building the sync object threw.
            return myTR;
        }
    }
}
