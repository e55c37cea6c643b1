/*
 * Applies received generalfarmreportfile sync revisions to the local database. The outer factory,
 * registered under that object name, hands every revision to the V1 factory's batched overload.
 * That overload deserializes the JSON payload into a GeneralFarmReportFile_FastUpdate row and
 * queues it with a revision record instead of writing it at once. The V1 factory also has a direct
 * overload that loads the existing GeneralFarmReportFile, applies the payload and saves it with a
 * database revision. Both overloads catch any exception, log it and report the failure in the
 * returned result.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Scrutor;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("generalfarmreportfile")]
    [SRDISingleton]
    class Obj_GeneralFarmReportFile_Factory : IObj_Factory
    {
        /// <summary>
        /// Receives the V1 factory through the constructor and keeps it for every call.
        /// </summary>
        public Obj_GeneralFarmReportFile_Factory(Obj_GeneralFarmReportFile_V1_Factory obj_GeneralFarmReportFile_V1_Factory)
        {
            _obj_GeneralFarmReportFile_V1_Factory = obj_GeneralFarmReportFile_V1_Factory;
        }

        Obj_GeneralFarmReportFile_V1_Factory _obj_GeneralFarmReportFile_V1_Factory;
        /// <summary>
        /// Only the batched overload is reachable from here; clientDeviceUser is passed through,
        /// but the V1 method does not read it.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_GeneralFarmReportFile_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_GeneralFarmReportFile_V1_Factory 
    {
        public Obj_GeneralFarmReportFile_V1_Factory(ILogger<Obj_GeneralFarmReportFile_V1_Factory> logger)
        {
            _logger = logger;
        }

        ILogger<Obj_GeneralFarmReportFile_V1_Factory> _logger;
        /// <summary>
        /// Loads the current row first, so for a deleted revision only the ID and Deleted change,
        /// and the other columns keep their stored values.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new();

            try
            {
                Obj_GeneralFarmReportFile_V1 obj_GeneralFarmReportFile_V1 = JsonConvert.DeserializeObject<Obj_GeneralFarmReportFile_V1>(revision.ObjectData);

                GeneralFarmReportFile generalFarmReportFile = new(revision.DBInfo, obj_GeneralFarmReportFile_V1.GeneralFarmReportFileID);
                generalFarmReportFile.GeneralFarmReportFileID = obj_GeneralFarmReportFile_V1.GeneralFarmReportFileID;
                if (revision.Deleted == false)
                {
                    generalFarmReportFile.GeneralFarmReportID = obj_GeneralFarmReportFile_V1.GeneralFarmReportID;
                    generalFarmReportFile.FileReferenceID = obj_GeneralFarmReportFile_V1.FileReferenceID;
                }

                generalFarmReportFile.Deleted = revision.Deleted;

                // The database revision is built from the incoming revision, the file ID and the
                // updated object, and is then passed to Save.
                Revision databaseRevision = revision.ToDatabaseRevision(obj_GeneralFarmReportFile_V1.GeneralFarmReportFileID, generalFarmReportFile);
                generalFarmReportFile.Save(databaseRevision);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // ex.ToString() includes the exception type, message and stack trace, so the full
                // text goes into both ErrorMessage and the log.
                processRevisionResult.ErrorMessage = "Obj_GeneralFarmReportFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }

            return processRevisionResult;
        }

        /// <summary>
        /// Nothing is written here: the row and its revision are appended to FastUpdates for the
        /// caller to run later, and for a deleted revision the queued row keeps whatever
        /// GeneralFarmReportID and FileReferenceID the new object started with.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new();

            try
            {
                Obj_GeneralFarmReportFile_V1 obj_GeneralFarmReportFile_V1 = JsonConvert.DeserializeObject<Obj_GeneralFarmReportFile_V1>(revision.ObjectData);

                GeneralFarmReportFile_FastUpdate generalFarmReportFile = new GeneralFarmReportFile_FastUpdate();
                generalFarmReportFile.GeneralFarmReportFileID = obj_GeneralFarmReportFile_V1.GeneralFarmReportFileID;
                if (revision.Deleted == false)
                {
                    generalFarmReportFile.GeneralFarmReportID = obj_GeneralFarmReportFile_V1.GeneralFarmReportID;
                    generalFarmReportFile.FileReferenceID = obj_GeneralFarmReportFile_V1.FileReferenceID;
                }

                generalFarmReportFile.Deleted = revision.Deleted;

                // The revision is keyed by the file ID and the row's TableName, which ties it to
                // the queued row.
                Revision_FastUpdate revisionFastUpdate = revision.ToDatabaseRevisionFast(obj_GeneralFarmReportFile_V1.GeneralFarmReportFileID, generalFarmReportFile.TableName);
                FastUpdates.Add(generalFarmReportFile);
                FastUpdates.Add(revisionFastUpdate);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_GeneralFarmReportFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }

            // Success is set true on this path only when the row and its revision were queued.
            return processRevisionResult;
        }
    }
}
