/*
 * Applies air drill template revisions received through sync to the local database. The registered
 * factory reads the revision's object version and passes it to the V1 or V2 factory. That factory
 * deserializes the JSON into the matching sync object and copies it field by field. The overload
 * that takes FastUpdates writes nothing itself; it appends a fast-update row and then its database
 * revision for a later bulk write. The other overload builds an AirDrillTemplate and saves it at
 * once together with the database revision.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("airdrilltemplate")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_AirDrillTemplate_Factory : IObj_Factory
    {
        /// <summary>
        /// Both version factories arrive through the constructor and are kept for dispatch.
        /// </summary>
        public Obj_AirDrillTemplate_Factory(Obj_AirDrillTemplate_V1_Factory obj_AirDrillTemplate_V1_Factory, Obj_AirDrillTemplate_V2_Factory obj_AirDrillTemplate_V2_Factory)
        {
            _Obj_AirDrillTemplate_V1_Factory = obj_AirDrillTemplate_V1_Factory;
            _Obj_AirDrillTemplate_V2_Factory = obj_AirDrillTemplate_V2_Factory;
        }
        Obj_AirDrillTemplate_V1_Factory _Obj_AirDrillTemplate_V1_Factory;
        Obj_AirDrillTemplate_V2_Factory _Obj_AirDrillTemplate_V2_Factory;

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only version 1 goes to the V1 factory; every other value, including versions above
            // 2, is treated as version 2.
            if (revision.ObjectVersion == 1)
            {
                return _Obj_AirDrillTemplate_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return _Obj_AirDrillTemplate_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }

    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_AirDrillTemplate_V1_Factory
    {
        /// <summary>
        /// Immediate path: copies the version 1 fields onto the template built for this ID and
        /// saves it with Save(databaseRevision). Version 1 has no packer types, so PackerTypesJSON
        /// keeps whatever the constructed object already holds.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();

            var SyncObject = JsonConvert.DeserializeObject<Obj_AirDrillTemplate_V1>(revision.ObjectData);

            var airdrilltemplate = new AirDrillTemplate(revision.DBInfo, SyncObject.AirDrillTemplateID);
            airdrilltemplate.AirDrillTemplateID = SyncObject.AirDrillTemplateID;
            airdrilltemplate.Manufacturer = SyncObject.Manufacturer;
            airdrilltemplate.Model = SyncObject.Model;
            airdrilltemplate.DrillType = SyncObject.DrillType;
            airdrilltemplate.DrillWidths = SyncObject.DrillWidths;
            airdrilltemplate.DrillWidthUnit = SyncObject.DrillWidthUnit;
            airdrilltemplate.RowSpacings = SyncObject.RowSpacings;
            airdrilltemplate.RowSpacingUnit = SyncObject.RowSpacingUnit;
            airdrilltemplate.Obsolete = SyncObject.Obsolete;
            // Taken from the revision, because a deleted sync object carries only its ID.
            airdrilltemplate.Deleted = revision.Deleted;

            var databaseRevision = revision.ToDatabaseRevision(SyncObject.AirDrillTemplateID, airdrilltemplate);
            airdrilltemplate.Save(databaseRevision);
            return result;
        }


        /// <summary>
        /// Bulk path: nothing is written here. The row and then its revision are queued in
        /// FastUpdates for the caller to write.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();

            var SyncObject = JsonConvert.DeserializeObject<Obj_AirDrillTemplate_V1>(revision.ObjectData);

            var airdrilltemplate = new AirDrillTemplate_FastUpdate();
            airdrilltemplate.AirDrillTemplateID = SyncObject.AirDrillTemplateID;
            airdrilltemplate.Manufacturer = SyncObject.Manufacturer;
            airdrilltemplate.Model = SyncObject.Model;
            airdrilltemplate.DrillType = SyncObject.DrillType;
            airdrilltemplate.DrillWidths = SyncObject.DrillWidths;
            airdrilltemplate.DrillWidthUnit = SyncObject.DrillWidthUnit;
            airdrilltemplate.RowSpacings = SyncObject.RowSpacings;
            airdrilltemplate.RowSpacingUnit = SyncObject.RowSpacingUnit;
            airdrilltemplate.Obsolete = SyncObject.Obsolete;
            airdrilltemplate.Deleted = revision.Deleted;

            // The fast revision is keyed by the template ID and the row's table name.
            var databaseRevision = revision.ToDatabaseRevisionFast(SyncObject.AirDrillTemplateID, airdrilltemplate.TableName);
            FastUpdates.Add(airdrilltemplate);
            FastUpdates.Add(databaseRevision);
            return result;
        }

    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_AirDrillTemplate_V2_Factory
    {
        /// <summary>
        /// Immediate path for version 2, which adds PackerTypesJSON to the version 1 fields and
        /// otherwise matches the version 1 steps.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();

            var SyncObject = JsonConvert.DeserializeObject<Obj_AirDrillTemplate_V2>(revision.ObjectData);

            var airdrilltemplate = new AirDrillTemplate(revision.DBInfo, SyncObject.AirDrillTemplateID);
            airdrilltemplate.AirDrillTemplateID = SyncObject.AirDrillTemplateID;
            airdrilltemplate.Manufacturer = SyncObject.Manufacturer;
            airdrilltemplate.Model = SyncObject.Model;
            airdrilltemplate.DrillType = SyncObject.DrillType;
            airdrilltemplate.DrillWidths = SyncObject.DrillWidths;
            airdrilltemplate.DrillWidthUnit = SyncObject.DrillWidthUnit;
            airdrilltemplate.RowSpacings = SyncObject.RowSpacings;
            airdrilltemplate.RowSpacingUnit = SyncObject.RowSpacingUnit;
            airdrilltemplate.PackerTypesJSON = SyncObject.PackerTypesJSON;
            airdrilltemplate.Obsolete = SyncObject.Obsolete;
            // Taken from the revision, because a deleted sync object carries only its ID.
            airdrilltemplate.Deleted = revision.Deleted;

            var databaseRevision = revision.ToDatabaseRevision(SyncObject.AirDrillTemplateID, airdrilltemplate);
            airdrilltemplate.Save(databaseRevision);
            return result;
        }


        /// <summary>
        /// Bulk path for version 2. Like the version 1 path, it adds two entries to FastUpdates per
        /// revision: the row first, then its revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();

            var SyncObject = JsonConvert.DeserializeObject<Obj_AirDrillTemplate_V2>(revision.ObjectData);

            var airdrilltemplate = new AirDrillTemplate_FastUpdate();
            airdrilltemplate.AirDrillTemplateID = SyncObject.AirDrillTemplateID;
            airdrilltemplate.Manufacturer = SyncObject.Manufacturer;
            airdrilltemplate.Model = SyncObject.Model;
            airdrilltemplate.DrillType = SyncObject.DrillType;
            airdrilltemplate.DrillWidths = SyncObject.DrillWidths;
            airdrilltemplate.DrillWidthUnit = SyncObject.DrillWidthUnit;
            airdrilltemplate.RowSpacings = SyncObject.RowSpacings;
            airdrilltemplate.RowSpacingUnit = SyncObject.RowSpacingUnit;
            airdrilltemplate.PackerTypesJSON = SyncObject.PackerTypesJSON;
            airdrilltemplate.Obsolete = SyncObject.Obsolete;
            airdrilltemplate.Deleted = revision.Deleted;

            var databaseRevision = revision.ToDatabaseRevisionFast(SyncObject.AirDrillTemplateID, airdrilltemplate.TableName);
            FastUpdates.Add(airdrilltemplate);
            FastUpdates.Add(databaseRevision);
            return result;
        }

    }



}
