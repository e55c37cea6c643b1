/*
 * Applies received farm storage location payloads to the local database. The outer factory,
 * registered under the received name farmstoragelocation, forwards each revision to the version 1
 * factory's fast-update path. That path queues a FarmStorageLocation_FastUpdate and a matching
 * Revision_FastUpdate in the caller's list. The version 1 factory also has a direct path that
 * loads, overlays and saves a FarmStorageLocation, and both paths report failures through
 * ProcessRevisionResult and the logger.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Security.Policy;
using System.Threading.Tasks.Dataflow;
using System.Net.Http;
using Newtonsoft.Json;
using System.Data.SQLite;
using System.Drawing.Text;
using System.Text.Json;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using System.Dynamic;
using JalmeDor.Core;
using System.Data.Common;
using System.Security.Cryptography;
using NLog;
using System.Security.Cryptography.Xml;
using Microsoft.Extensions.Logging;

using System.Xml.Serialization;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Sync Obj FarmStorageLocation Factory
    /// </summary>
    [Attribute_SyncObjectName_Received("farmstoragelocation")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FarmStorageLocation_Factory : IObj_Factory
    {
        /// <summary>
        /// Injected through the constructor and used for every revision.
        /// </summary>
        Obj_FarmStorageLocation_V1_Factory _obj_FarmStorageLocation_V1_Factory = null;

        public Obj_FarmStorageLocation_Factory(Obj_FarmStorageLocation_V1_Factory obj_FarmStorageLocation_V1_Factory) : base()
        {
            _obj_FarmStorageLocation_V1_Factory = obj_FarmStorageLocation_V1_Factory;
        }

        /// <summary>
        /// Always takes the fast path; the queued rows are written later by the caller.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_FarmStorageLocation_V1_Factory.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
        }
    }

    /// <summary>
    /// Sync Obj FarmStorageLocation Factory, Version 1
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FarmStorageLocation_V1_Factory
    {
        Microsoft.Extensions.Logging.ILogger<Obj_FarmStorageLocation_V1_Factory> _logger = null;

        public Obj_FarmStorageLocation_V1_Factory(Microsoft.Extensions.Logging.ILogger<Obj_FarmStorageLocation_V1_Factory> logger) : base()
        {
            _logger = logger;
        }

        /// <summary>
        /// Direct path; every exception, from JSON parsing to the rethrow in SaveObject, becomes
        /// Success false with the text logged.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FarmStorageLocation_V1 obj_FarmStorageLocation = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmStorageLocation_V1>(revision.ObjectData);

                FarmStorageLocation farmstoragelocation = new FarmStorageLocation(revision.DBInfo,obj_FarmStorageLocation.FarmStorageLocationID);
                // When no row exists, loading leaves FarmStorageLocationID as Guid.Empty; setting
                // it again stops SaveObject from generating a new GUID, so the row is inserted
                // under the sender's ID.
                farmstoragelocation.FarmStorageLocationID = obj_FarmStorageLocation.FarmStorageLocationID;

                // A deletion keeps the loaded values, or the cleared defaults when there was no
                // row, and only sets Deleted.
                if (revision.Deleted == false)
                {
                    farmstoragelocation.StorageLocationID = obj_FarmStorageLocation.StorageLocationID;
                    farmstoragelocation.FarmID = obj_FarmStorageLocation.FarmID;
                    farmstoragelocation.Active = obj_FarmStorageLocation.Active;
                }
                
                farmstoragelocation.Deleted = revision.Deleted;

                Revision newrevision = revision.ToDatabaseRevision(obj_FarmStorageLocation.FarmStorageLocationID, farmstoragelocation);

                // Save(Revision) passes false for AddRevision, so no second local revision is made
                // on top of newrevision.
                farmstoragelocation.Save(newrevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FarmStorageLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return processRevisionResult;
        }

        /// <summary>
        /// Fast path; on success exactly two entries are appended, the data row and then its
        /// revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FarmStorageLocation_V1 obj_FarmStorageLocation = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmStorageLocation_V1>(revision.ObjectData);

                FarmStorageLocation_FastUpdate fastUpdateFarmStorageLocation = new FarmStorageLocation_FastUpdate();
                fastUpdateFarmStorageLocation.FarmStorageLocationID = obj_FarmStorageLocation.FarmStorageLocationID;

                // For a deletion the queued row keeps empty storage location and farm IDs and
                // Active false, and FastInsert2 writes them that way with deleted=1.
                if (revision.Deleted == false)
                {
                    fastUpdateFarmStorageLocation.StorageLocationID = obj_FarmStorageLocation.StorageLocationID;
                    fastUpdateFarmStorageLocation.FarmID = obj_FarmStorageLocation.FarmID;
                    fastUpdateFarmStorageLocation.Active = obj_FarmStorageLocation.Active;
                }
                
                fastUpdateFarmStorageLocation.Deleted = revision.Deleted;

                // The revision gets the same ID and the fast row's table name.
                Revision_FastUpdate fastUpdateRevision = revision.ToDatabaseRevisionFast(obj_FarmStorageLocation.FarmStorageLocationID,fastUpdateFarmStorageLocation.TableName);
                FastUpdates.Add(fastUpdateFarmStorageLocation);
                FastUpdates.Add(fastUpdateRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FarmStorageLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return processRevisionResult;
        }
    }
}
