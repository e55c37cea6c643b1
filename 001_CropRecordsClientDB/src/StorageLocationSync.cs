/*
 * Applies received storage location payloads to the local database, following the same pattern as
 * the link factories. The outer factory, registered under the received name storagelocation, sends
 * every revision to the version 1 fast path. That path queues a StorageLocation_FastUpdate and its
 * Revision_FastUpdate in the caller's list, while the direct path loads, overlays and saves a
 * StorageLocation. Unlike the link factories, every payload field is copied even for a deletion,
 * and failures come back in ProcessRevisionResult with the exception text.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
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

using System.Xml.Serialization;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Sync Obj StorageLocation Factory
    /// </summary>
    [Attribute_SyncObjectName_Received("storagelocation")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_StorageLocation_Factory : IObj_Factory
    {
        /// <summary>
        /// Injected once; all revisions go through it.
        /// </summary>
        Obj_StorageLocation_V1_Factory _obj_StorageLocation_V1_Factory = null;

        public Obj_StorageLocation_Factory(Obj_StorageLocation_V1_Factory obj_StorageLocation_V1_Factory) : base()
        {
            _obj_StorageLocation_V1_Factory = obj_StorageLocation_V1_Factory;
        }

        /// <summary>
        /// Fast path only; nothing is written to the database here.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_StorageLocation_V1_Factory.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
        }
    }

    /// <summary>
    /// Sync Obj StorageLocation Factory, Version 1
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_StorageLocation_V1_Factory
    {
        /// <summary>
        /// Direct path: deserializes the JSON, loads any existing StorageLocation with the
        /// payload's ID, and overwrites all fields from the payload. It then sets Deleted from the
        /// revision and saves with a revision built from the incoming one. Exceptions are caught
        /// and reported only through ErrorMessage.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_StorageLocation_V1 obj_StorageLocation = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_StorageLocation_V1>(revision.ObjectData);

                StorageLocation storagelocation = new StorageLocation(revision.DBInfo,obj_StorageLocation.StorageLocationID);
                // Sets the ID explicitly so the saved row carries the payload's ID whatever the
                // load left in it.
                storagelocation.StorageLocationID = obj_StorageLocation.StorageLocationID;
                storagelocation.StorageLocationType = obj_StorageLocation.StorageLocationType;
                storagelocation.StorageLocationName = obj_StorageLocation.StorageLocationName;
                storagelocation.Capacity = obj_StorageLocation.Capacity;
                storagelocation.CapacityUnit = obj_StorageLocation.CapacityUnit;
                storagelocation.GPSLocationID = obj_StorageLocation.GPSLocationID;
                storagelocation.Categories = obj_StorageLocation.Categories;
                storagelocation.Description = obj_StorageLocation.Description;
                storagelocation.Directions = obj_StorageLocation.Directions;
                storagelocation.OwnedByCompanyID = obj_StorageLocation.OwnedByCompanyID;
                storagelocation.Active = obj_StorageLocation.Active;
                storagelocation.Identifier1 = obj_StorageLocation.Identifier1;
                storagelocation.Identifier2 = obj_StorageLocation.Identifier2;
                storagelocation.EquipmentID = obj_StorageLocation.EquipmentID;
                storagelocation.LocationGroup = obj_StorageLocation.LocationGroup;

                // Deleted comes from the revision, not the payload; a deletion still carries the
                // payload's other fields.
                storagelocation.Deleted = revision.Deleted;

                // Built before Save and passed to it, so the row is saved against the incoming
                // revision.
                Revision newrevision = revision.ToDatabaseRevision(obj_StorageLocation.StorageLocationID, storagelocation);

                storagelocation.Save(newrevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_StorageLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }

        /// <summary>
        /// Fast path: fills a StorageLocation_FastUpdate with every payload field, then appends it
        /// and a Revision_FastUpdate for the same ID and table to FastUpdates. No database access
        /// happens here; on an exception nothing is appended and Success is false.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_StorageLocation_V1 obj_StorageLocation = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_StorageLocation_V1>(revision.ObjectData);

                StorageLocation_FastUpdate fastUpdateStorageLocation = new StorageLocation_FastUpdate();

                fastUpdateStorageLocation.StorageLocationID = obj_StorageLocation.StorageLocationID;
                fastUpdateStorageLocation.StorageLocationType = obj_StorageLocation.StorageLocationType;
                fastUpdateStorageLocation.StorageLocationName = obj_StorageLocation.StorageLocationName;
                fastUpdateStorageLocation.Capacity = obj_StorageLocation.Capacity;
                fastUpdateStorageLocation.CapacityUnit = obj_StorageLocation.CapacityUnit;
                fastUpdateStorageLocation.GPSLocationID = obj_StorageLocation.GPSLocationID;
                fastUpdateStorageLocation.Categories = obj_StorageLocation.Categories;
                fastUpdateStorageLocation.Description = obj_StorageLocation.Description;
                fastUpdateStorageLocation.Directions = obj_StorageLocation.Directions;
                fastUpdateStorageLocation.OwnedByCompanyID = obj_StorageLocation.OwnedByCompanyID;
                fastUpdateStorageLocation.Active = obj_StorageLocation.Active;
                fastUpdateStorageLocation.Identifier1 = obj_StorageLocation.Identifier1;
                fastUpdateStorageLocation.Identifier2 = obj_StorageLocation.Identifier2;
                fastUpdateStorageLocation.EquipmentID = obj_StorageLocation.EquipmentID;
                fastUpdateStorageLocation.LocationGroup = obj_StorageLocation.LocationGroup;



                fastUpdateStorageLocation.Deleted = revision.Deleted;

                // The table name is taken from the fast row, so the revision and the data row
                // agree on the table.
                Revision_FastUpdate fastUpdateRevision = revision.ToDatabaseRevisionFast(obj_StorageLocation.StorageLocationID, fastUpdateStorageLocation.TableName);
                FastUpdates.Add(fastUpdateStorageLocation);
                FastUpdates.Add(fastUpdateRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_StorageLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
    }
}
