/*
 * Maps company storage location links between the local database row and the version 1 sync
 * payload, in both directions. The extension methods turn a CompanyStorageLocation into an
 * Obj_CompanyStorageLocation_V1 for sending, and check write access through the linked storage
 * location. Received payloads reach the outer factory, which is selected by its received sync
 * object name, and pass to the version 1 factory. That factory either saves the row directly or
 * queues a fast-update row and a revision row into a shared list for a later batch write. Both
 * receive paths copy link fields from the payload only when the revision is not a deletion.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using SkiaSharp;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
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
    public static class CompanyStorageLocationSync
    {
        /// <summary>
        /// Write access is decided by the linked storage location: a StorageLocation is loaded from
        /// StorageLocationID and StorageLocation_Manager gives the answer, so the link row adds no
        /// rule of its own.
        /// </summary>
        public static Boolean UserHasWriteAccess(this CompanyStorageLocation companystoragelocation,Guid UserID)
        {
            Boolean blnReturn = false;
            if (StorageLocation_Manager.UserHasWriteAccess(new StorageLocation(companystoragelocation.DBInfo, companystoragelocation.StorageLocationID), UserID))
            {
                blnReturn = true;
            }
            return blnReturn;
        }

        /// <summary>
        /// Builds the outgoing payload; if anything in the try throws, the exception is swallowed
        /// and null is returned.
        /// </summary>
        public static object ToSyncObject(this CompanyStorageLocation companystoragelocation, Revision revision)
        {
            object objReturn = null;
            try
            {
                CropRecordsPCL.Sync.Obj_CompanyStorageLocation_V1 obj = new CropRecordsPCL.Sync.Obj_CompanyStorageLocation_V1();
                obj.CompanyStorageLocationID = companystoragelocation.CompanyStorageLocationID;
                // When either the row or the revision is deleted, only the ID goes out, and
                // StorageLocationID, CompanyID and Active keep the payload's defaults, so a
                // deletion carries no link data.
                if (companystoragelocation.Deleted == false && revision.Deleted == false)
                {
                    obj.StorageLocationID = companystoragelocation.StorageLocationID;
                    obj.CompanyID = companystoragelocation.CompanyID;
                    obj.Active = companystoragelocation.Active;
                }
                objReturn = obj;
            }
            catch
            {
            }
            return objReturn;
        }
    }

    /// <summary>
    /// Sync Obj CompanyStorageLocation Factory
    /// </summary>
    [Attribute_SyncObjectName_Received("companystoragelocation")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CompanyStorageLocation_Factory : IObj_Factory
    {
        /// <summary>
        /// Set once by the constructor; every received revision is handed to this version 1
        /// factory.
        /// </summary>
        Obj_CompanyStorageLocation_V1_Factory _obj_CompanyStorageLocation_V1_Factory = null;

        public Obj_CompanyStorageLocation_Factory(Obj_CompanyStorageLocation_V1_Factory obj_CompanyStorageLocation_V1_Factory) : base()
        {
            _obj_CompanyStorageLocation_V1_Factory = obj_CompanyStorageLocation_V1_Factory;
        }

        /// <summary>
        /// Uses the fast-update overload, so nothing is written to the database here; the caller
        /// gets the queued rows back through FastUpdates.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_CompanyStorageLocation_V1_Factory.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
        }
    }

    /// <summary>
    /// Sync Obj CompanyStorageLocation Factory, Version 1
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CompanyStorageLocation_V1_Factory
    {
        Microsoft.Extensions.Logging.ILogger<Obj_CompanyStorageLocation_V1_Factory> _logger = null;

        public Obj_CompanyStorageLocation_V1_Factory(Microsoft.Extensions.Logging.ILogger<Obj_CompanyStorageLocation_V1_Factory> logger) : base()
        {
            _logger = logger;
        }

        /// <summary>
        /// Direct-save path: deserializes the JSON, loads any existing row with the incoming ID,
        /// overlays the payload and saves it with a revision built from the incoming one. Any
        /// exception, including bad JSON, is logged and turned into Success false with the
        /// exception text in ErrorMessage.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_CompanyStorageLocation_V1 obj_CompanyStorageLocation = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyStorageLocation_V1>(revision.ObjectData);

                CompanyStorageLocation companystoragelocation = new CompanyStorageLocation(revision.DBInfo,obj_CompanyStorageLocation.CompanyStorageLocationID);
                // Sets the ID explicitly so the saved row carries the payload's ID whatever the
                // constructor's load left in it.
                companystoragelocation.CompanyStorageLocationID = obj_CompanyStorageLocation.CompanyStorageLocationID;

                // For a deletion the payload fields are not copied, so the row keeps whatever
                // values the constructor loaded and only Deleted changes.
                if (revision.Deleted == false)
                {
                    companystoragelocation.StorageLocationID = obj_CompanyStorageLocation.StorageLocationID;
                    companystoragelocation.CompanyID = obj_CompanyStorageLocation.CompanyID;
                    companystoragelocation.Active = obj_CompanyStorageLocation.Active;
                }
                
                companystoragelocation.Deleted = revision.Deleted;

                // The database revision is built before Save and passed to it, so the saved row is
                // tied to the incoming revision.
                Revision newrevision = revision.ToDatabaseRevision(obj_CompanyStorageLocation.CompanyStorageLocationID, companystoragelocation);

                companystoragelocation.Save(newrevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_CompanyStorageLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return processRevisionResult;
        }

        /// <summary>
        /// Fast path: builds a CompanyStorageLocation_FastUpdate from the payload and a
        /// Revision_FastUpdate for the same ID and table, then appends both to FastUpdates, data
        /// row first. No database access happens here; if deserializing or building throws, nothing
        /// is appended and Success is false.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_CompanyStorageLocation_V1 obj_CompanyStorageLocation = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyStorageLocation_V1>(revision.ObjectData);

                CompanyStorageLocation_FastUpdate fastUpdateCompanyStorageLocation = new CompanyStorageLocation_FastUpdate();
                fastUpdateCompanyStorageLocation.CompanyStorageLocationID = obj_CompanyStorageLocation.CompanyStorageLocationID;

                // For a deletion the queued row keeps its defaults apart from the ID and Deleted.
                if (revision.Deleted == false)
                {
                    fastUpdateCompanyStorageLocation.StorageLocationID = obj_CompanyStorageLocation.StorageLocationID;
                    fastUpdateCompanyStorageLocation.CompanyID = obj_CompanyStorageLocation.CompanyID;
                    fastUpdateCompanyStorageLocation.Active = obj_CompanyStorageLocation.Active;
                }
                
                fastUpdateCompanyStorageLocation.Deleted = revision.Deleted;

                // The fast row's TableName is used so the revision points at the same table the
                // row is written to.
                Revision_FastUpdate fastUpdateRevision = revision.ToDatabaseRevisionFast(obj_CompanyStorageLocation.CompanyStorageLocationID,fastUpdateCompanyStorageLocation.TableName);
                FastUpdates.Add(fastUpdateCompanyStorageLocation);
                FastUpdates.Add(fastUpdateRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_CompanyStorageLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return processRevisionResult;
        }
    }
}
