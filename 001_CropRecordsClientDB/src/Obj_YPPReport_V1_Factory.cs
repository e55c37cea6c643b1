/*
 * Turns a synced YPP report revision, whose ObjectData is JSON, into a change to the local
 * yppreports table, in one of two ways. The first ProcessRevision loads the existing row through
 * YPPReport, overlays the payload and saves it at once. The second builds a YPPReport_FastUpdate
 * and a fast revision row and appends both to the caller's list for a later batch write. Both
 * catch every exception and report it through ProcessRevisionResult instead of throwing.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using static System.Runtime.InteropServices.JavaScript.JSType;  //-V3190 Needed for WASM
using DataTable = System.Data.DataTable;  //-V3190 Needed for WASM

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_YPPReport_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
				var objToSave = JsonConvert.DeserializeObject<Obj_YPPReport_V1>(revision.ObjectData);

				// Loading by the payload's id keeps the stored values of any field the payload
				// does not set; if no row exists, the object is cleared but keeps that id, so Save
				// inserts it.
				var yppreport = new YPPReport(revision.DBInfo, objToSave.YPPReportID);
				yppreport.YPPReportID = objToSave.YPPReportID;
				yppreport.CropPlantingID = objToSave.CropPlantingID;
				// On a delete, ReportStatus is not copied and the stored status stays, while
				// CropPlantingID is still taken from the payload.
				if (!revision.Deleted)
				{
					yppreport.ReportStatus = objToSave.ReportStatus;
				}
				yppreport.Deleted = revision.Deleted;

				var newDBRevision = revision.ToDatabaseRevision(objToSave.YPPReportID, yppreport);

				// Save with a revision passes false to SaveObject, so NewRevision is not called
				// while a synced change is applied.
				yppreport.Save(newDBRevision);

                processRevisionResult.Success = true;
            }

            catch (Exception ex)
            {
				// A payload that does not parse, or that parses to null, ends here too, and the
				// full exception text goes into ErrorMessage.
				processRevisionResult.Success = false;
				processRevisionResult.ErrorMessage = "Obj_YPPReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
        /// <summary>
        /// Called from FastUpdate Sync
        /// </summary>
        /// <param name="revision"></param>
        /// <param name="clientDeviceUser"></param>
        /// <param name="FastUpdates"></param>
        /// <returns></returns>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
				var objToSave = JsonConvert.DeserializeObject<Obj_YPPReport_V1>(revision.ObjectData);

				// The fast path never reads the database, so a deleted revision writes an empty
				// ReportStatus rather than the stored one.
				var yppreport_FastUpdate = new YPPReport_FastUpdate();
				yppreport_FastUpdate.YPPReportID = objToSave.YPPReportID;
				yppreport_FastUpdate.CropPlantingID = objToSave.CropPlantingID;
				if (!revision.Deleted)
				{
					yppreport_FastUpdate.ReportStatus = objToSave.ReportStatus;
				}
				yppreport_FastUpdate.Deleted = revision.Deleted;

				var newDBRevision_FastUpdate = revision.ToDatabaseRevisionFast(objToSave.YPPReportID, yppreport_FastUpdate.TableName);

                // Each success adds two entries, the row and then its revision row; a failure
                // before these lines leaves the list as it was.
                FastUpdates.Add(yppreport_FastUpdate);
                FastUpdates.Add(newDBRevision_FastUpdate);

				processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_YPPReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
    }
}
