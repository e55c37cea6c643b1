/*
 * Applies a received aircarttemplate revision to the local database. Obj_AirCartTemplate_Factory
 * is the entry point and forwards to the queued overload of the V1 factory. That overload
 * deserializes the revision's JSON into field values and appends two pending writes to the
 * caller's list instead of writing at once. The V1 factory also has a direct overload that loads
 * the existing row, overwrites it and saves it immediately.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("aircarttemplate")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_AirCartTemplate_Factory : IObj_Factory
    {
        Obj_AirCartTemplate_V1_Factory aat;
        public Obj_AirCartTemplate_Factory(Obj_AirCartTemplate_V1_Factory obj_AirCartTemplate_V1_Factory)
        {
            aat = obj_AirCartTemplate_V1_Factory;
        }

        /// <summary>
        /// FastUpdates is passed by ref and grows by two entries for each revision; nothing is
        /// written to the database in this call.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return aat.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_AirCartTemplate_V1_Factory
    {
        /// <summary>
        /// Fields come from the revision's JSON and Deleted comes from the revision itself.
        /// Save(Revision) writes without recording a new revision and then raises a Create or
        /// Update event. The result returned is a new ProcessRevisionResult with nothing set on it.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();

#pragma warning disable CS0612 // Type or member is obsolete
            Obj_AirCartTemplate_V1 aircarttemplate_v1 = JsonConvert.DeserializeObject<Obj_AirCartTemplate_V1>(revision.ObjectData);
#pragma warning restore CS0612 // Type or member is obsolete

            AirCartTemplate aircarttemplate = new AirCartTemplate(revision.DBInfo, aircarttemplate_v1.AirCartTemplateID);
            // This step is required because the constructor's Load leaves the ID empty when the
            // row does not exist yet, and SaveObject would otherwise generate a fresh GUID instead
            // of keeping the received one.
            aircarttemplate.AirCartTemplateID = aircarttemplate_v1.AirCartTemplateID;
            aircarttemplate.Manufacturer = aircarttemplate_v1.Manufacturer;
            aircarttemplate.Model = aircarttemplate_v1.Model;
            aircarttemplate.MachineControllerTypeID = aircarttemplate_v1.MachineControllerTypeID;
            aircarttemplate.Description = aircarttemplate_v1.Description;
            aircarttemplate.Obsolete = aircarttemplate_v1.Obsolete;
            aircarttemplate.Deleted = revision.Deleted;
            Revision databasesiterevision = revision.ToDatabaseRevision(aircarttemplate_v1.AirCartTemplateID, aircarttemplate);
            aircarttemplate.Save(databasesiterevision);

            return retVal;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();
#pragma warning disable CS0612 // Type or member is obsolete
            Obj_AirCartTemplate_V1 aircarttemplate_v1 = JsonConvert.DeserializeObject<Obj_AirCartTemplate_V1>(revision.ObjectData);
#pragma warning restore CS0612 // Type or member is obsolete
            AirCartTemplate_FastUpdate aircarttemplate = new AirCartTemplate_FastUpdate();
            aircarttemplate.AirCartTemplateID = aircarttemplate_v1.AirCartTemplateID;
            aircarttemplate.Manufacturer = aircarttemplate_v1.Manufacturer;
            aircarttemplate.Model = aircarttemplate_v1.Model;
            aircarttemplate.MachineControllerTypeID = aircarttemplate_v1.MachineControllerTypeID;
            aircarttemplate.Description = aircarttemplate_v1.Description;
            aircarttemplate.Obsolete = aircarttemplate_v1.Obsolete;
            aircarttemplate.Deleted = revision.Deleted;
            // Both queued entries carry the template's ID: the row through UniqueRowID and the
            // revision record through the ID passed here, and the revision is appended right after
            // its row.
            Revision_FastUpdate databasesiterevision = revision.ToDatabaseRevisionFast(aircarttemplate_v1.AirCartTemplateID, aircarttemplate.TableName);
            FastUpdates.Add(aircarttemplate);
            FastUpdates.Add(databasesiterevision);
            return retVal;
        }

    }
}
