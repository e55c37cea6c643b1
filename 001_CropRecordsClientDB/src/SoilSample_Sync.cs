/*
 * Produces the version 6 sync object for a soil sample revision. GetSyncObject loads the sample by
 * the revision's row ID, and ToSyncObject copies its ID and, only when the revision is not a
 * deletion and the sample is stored in the database, the rest of its values. Any exception during
 * the copy results in null.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("soilsamples")]
    public class SoilSample_Sync : IObj_Sync
    {
        public SoilSample_Sync() : base()
        {
            ObjectName = "soilsample";
            ObjectNamePlural = "soilsamples";
            // Version 6 corresponds to the Obj_SoilSample_V6 type that ToSyncObject builds.
            LatestVersion = 6;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // The sample is loaded by the revision's row ID; ToSyncObject relies on its
            // ExistsInDatabase flag to decide how much to copy.
            var tmpSoilTest = new SoilSample(revision.DBInfo, revision.RowID);
            return ToSyncObject(tmpSoilTest, revision);
        }
        /// <summary>
        /// Gets the SoilSample Sync Object Version_6 (soilsampleid, fieldworkordersoiltestid, fieldoperationid, companyid, farmid, fieldid, cropplantingid,
        /// soiltestsamplenameid, samplename, depth, priority, notes, lab, sampleddateticks, receivedbylabticks, importdateticks, soiltestid, package, invoicepackage,
        /// batchid, batchsamplenumber, statushistory, machinesimported, redomachines, preparedbylabticks)
        /// </summary>
        public object ToSyncObject(SoilSample soilSample, Revision revision)
        {
            object retObj = null;
            try
            {
                // The ID is copied in every case, so a deletion or a sample that is not stored
                // still sends whatever ID the loaded object holds.
                CropRecordsPCL.Sync.Obj_SoilSample_V6 soilSampleSyncObject = new CropRecordsPCL.Sync.Obj_SoilSample_V6
                {
                    SoilSampleID = soilSample.SoilSampleID
                };
                // This checks ExistsInDatabase rather than the sample's own Deleted flag: a
                // deleted revision or a sample not stored sends the ID alone, with every other
                // field left at the sync object's defaults.
                if (!revision.Deleted && soilSample.ExistsInDatabase)
                {
                    soilSampleSyncObject.FieldWorkOrderSoilTestID = soilSample.FieldWorkOrderSoilTestID;
                    soilSampleSyncObject.FieldOperationID = soilSample.FieldOperationID;
                    soilSampleSyncObject.CompanyID = soilSample.CompanyID;
                    soilSampleSyncObject.FarmID = soilSample.FarmID;
                    soilSampleSyncObject.FieldID = soilSample.FieldID;
                    soilSampleSyncObject.CropPlantingID = soilSample.CropPlantingID;
                    soilSampleSyncObject.SoilTestSampleNameID = soilSample.SoilTestSampleNameID;
                    soilSampleSyncObject.SampleName = soilSample.SampleName;
                    soilSampleSyncObject.Depth = soilSample.Depth;
                    soilSampleSyncObject.Priority = soilSample.Priority;
                    soilSampleSyncObject.Notes = soilSample.Notes;
                    soilSampleSyncObject.Lab = soilSample.Lab;
                    soilSampleSyncObject.SampledDateTicks = soilSample.SampledDateTicks;
                    soilSampleSyncObject.ReceivedByLabTicks = soilSample.ReceivedByLabTicks;
                    soilSampleSyncObject.ImportedDateTicks = soilSample.ImportedDateTicks;
                    soilSampleSyncObject.SoilTestID = soilSample.SoilTestID;
                    soilSampleSyncObject.Package = soilSample.Package;
                    soilSampleSyncObject.InvoicePackage = soilSample.InvoicePackage;
                    soilSampleSyncObject.BatchID = soilSample.BatchID;
                    soilSampleSyncObject.BatchSampleNumber = soilSample.BatchSampleNumber;
                    soilSampleSyncObject.StatusHistory = soilSample.StatusHistory;
                    soilSampleSyncObject.MachinesImported = soilSample.MachinesImported;
                    soilSampleSyncObject.RedoMachines = soilSample.RedoMachines;
                    soilSampleSyncObject.PreparedByLabTicks = soilSample.PreparedByLabTicks;
                }
                retObj = soilSampleSyncObject;
            }
            catch (Exception)
            { }
            // The catch swallows every exception, so callers receive null instead of a partly
            // filled object.
            return retObj;
        }
    }
}
