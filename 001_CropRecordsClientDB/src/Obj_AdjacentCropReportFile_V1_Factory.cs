/*
 * Turns a version-1 adjacent crop report file revision from sync into a database change, in one of
 * two ways. The first ProcessRevision loads the existing AdjacentCropReportFile, copies in the
 * JSON fields and saves it at once with a database revision. The second fills an
 * AdjacentCropReportFile_FastUpdate and appends it, followed by a Revision_FastUpdate, to the
 * caller's list for a later write. Both report failure through ProcessRevisionResult instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_AdjacentCropReportFile_V1_Factory
    {

        private ILogger<Obj_AdjacentCropReportFile_V1_Factory> _logger;

        public Obj_AdjacentCropReportFile_V1_Factory( ILogger<Obj_AdjacentCropReportFile_V1_Factory> logger)
        {
            _logger = logger;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                // ObjectData is JSON for an Obj_AdjacentCropReportFile_V1; malformed JSON throws
                // and is caught below.
                Obj_AdjacentCropReportFile_V1 pcl3 = JsonConvert.DeserializeObject<Obj_AdjacentCropReportFile_V1>(revision.ObjectData);

                AdjacentCropReportFile sr3 = new AdjacentCropReportFile(revision.DBInfo, pcl3.AdjacentCropReportFileID);
                sr3.AdjacentCropReportFileID = pcl3.AdjacentCropReportFileID;

                // A deleted revision copies only the ID, so the report and file reference keep the
                // values loaded from the database.
                if (revision.Deleted == false)
                {
                    sr3.AdjacentCropReportID = pcl3.AdjacentCropReportID;
                    sr3.FileReferenceID = pcl3.FileReferenceID;
                }
                
                sr3.Deleted = revision.Deleted;

                // Called after sr3 is filled in, so it receives the object in its final state.
                Revision revision1 = revision.ToDatabaseRevision(pcl3.AdjacentCropReportFileID, sr3); //Copies over data

                sr3.Save(revision1);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception ends in Success false, with the full exception text in
                // ErrorMessage and in the log; nothing is rethrown.
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_AdjacentCropReportFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }

            return processRevisionResult;

        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                Obj_AdjacentCropReportFile_V1 pcl3 = JsonConvert.DeserializeObject<Obj_AdjacentCropReportFile_V1>(revision.ObjectData);

                // Starts from a new object rather than the database row, so for a deleted revision
                // every field except the ID and Deleted stays unset.
                AdjacentCropReportFile_FastUpdate sr3 = new AdjacentCropReportFile_FastUpdate();
                sr3.AdjacentCropReportFileID = pcl3.AdjacentCropReportFileID;

                if (revision.Deleted == false)
                {
                    sr3.AdjacentCropReportID = pcl3.AdjacentCropReportID;
                    sr3.FileReferenceID = pcl3.FileReferenceID;
                }

                sr3.Deleted = revision.Deleted;

                Revision_FastUpdate revision1 = revision.ToDatabaseRevisionFast(pcl3.AdjacentCropReportFileID, sr3.TableName); //Copies over data

                // The row is queued before its revision; if anything above throws, neither is
                // added.
                FastUpdates.Add(sr3);
                FastUpdates.Add(revision1);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_AdjacentCropReportFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }

            return processRevisionResult;

        }


    }
}
