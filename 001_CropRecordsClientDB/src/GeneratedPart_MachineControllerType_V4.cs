/*
 * Turns machine controller type rows into version 4 sync objects to send, and applies received
 * machine controller type revisions to the local database. On the outgoing side, GetSyncObject
 * builds a row from a revision's DBInfo and RowID, and ToSyncObject copies that row into an
 * Obj_MachineControllerType_V4. On the incoming side, Obj_MachineControllerType_Factory reads
 * revision.ObjectVersion and hands the revision to one of four per-version factories. Each of
 * these deserializes the JSON in ObjectData into that version's object. Each per-version factory
 * can either save a MachineControllerType directly or append a fast-update row and its revision
 * record to a shared list that the caller writes later.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB_Standard;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
//GeneratedCode
[Attribute_SyncObjectName_Revision("machinecontrollertypes")]
public class MachineControllerType_Sync : IObj_Sync
{  
	/// <summary>
	/// Sets the names and latest version used by the sync base. LatestVersion 4 matches the
	/// Obj_MachineControllerType_V4 shape that ToSyncObject builds.
	/// </summary>
	public MachineControllerType_Sync()
	{
		ObjectName = "machinecontrollertype";
		ObjectNamePlural = "machinecontrollertypes";
		LatestVersion = 4;
	}

  /// <summary>
  /// Builds the row for the revision's RowID from revision.DBInfo. It then forces
  /// MachineControllerTypeID to that RowID, so the outgoing object always carries the revision's
  /// ID, whatever the constructor left in the field.
  /// </summary>
  protected override object GetSyncObject(Revision revision)
  {
    MachineControllerType machinecontrollertype = new MachineControllerType(revision.DBInfo, revision.RowID);
    machinecontrollertype.MachineControllerTypeID = revision.RowID;

    return ToSyncObject(machinecontrollertype, revision);
  }

  /// <summary>
  /// The ID is always copied. Every other field is copied only when neither the row nor the
  /// revision is marked deleted, so a deletion goes out as an ID with the remaining V4 fields left
  /// as the new object sets them.
  /// </summary>
  public object ToSyncObject(MachineControllerType machinecontrollertype, Revision revision)
  {
    // Stays null if anything below throws, because the catch swallows the exception; callers get
    // null instead of an error.
    object result = null;
    try
    {
      CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V4 obj = new CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V4();
      obj.MachineControllerTypeID = machinecontrollertype.MachineControllerTypeID;

      if (!machinecontrollertype.Deleted && !revision.Deleted)
      {
        obj.MachineControllerName = machinecontrollertype.MachineControllerName;
        obj.Description = machinecontrollertype.Description;
        obj.Manufacturer = machinecontrollertype.Manufacturer;
        obj.ControllerVersion = machinecontrollertype.ControllerVersion;
        obj.Obsolete = machinecontrollertype.Obsolete;
        obj.PrescriptionTemplate = machinecontrollertype.PrescriptionTemplate;
        obj.Polygons = machinecontrollertype.Polygons;
        obj.NoCharsInName = machinecontrollertype.NoCharsInName;
        obj.NoCharsInFieldOrCrop = machinecontrollertype.NoCharsInFieldOrCrop;
        obj.SettingsJson = machinecontrollertype.SettingsJson;
      }

      result = obj;
    }
    catch
    {
    }

    return result;
  }

    
//GeneratedCodeEnd
}

}


namespace CropRecordsClientDB
{
  
    
//GeneratedCode
[Attribute_SyncObjectName_Received("machinecontrollertype")]
[SRDISingleton]
internal class Obj_MachineControllerType_Factory : IObj_Factory
{
	private Obj_MachineControllerType_V1_Factory _Obj_MachineControllerType_V1_Factory;
	private Obj_MachineControllerType_V2_Factory _Obj_MachineControllerType_V2_Factory;
	private Obj_MachineControllerType_V3_Factory _Obj_MachineControllerType_V3_Factory;
	private Obj_MachineControllerType_V4_Factory _Obj_MachineControllerType_V4_Factory;

	/// <summary>
	/// Stores one injected factory per object version; ProcessRevision picks among them on each
	/// call.
	/// </summary>
	public Obj_MachineControllerType_Factory(Obj_MachineControllerType_V1_Factory obj_MachineControllerType_V1_Factory, Obj_MachineControllerType_V2_Factory obj_MachineControllerType_V2_Factory, Obj_MachineControllerType_V3_Factory obj_MachineControllerType_V3_Factory, Obj_MachineControllerType_V4_Factory obj_MachineControllerType_V4_Factory)
	{
		_Obj_MachineControllerType_V1_Factory = obj_MachineControllerType_V1_Factory;
		_Obj_MachineControllerType_V2_Factory = obj_MachineControllerType_V2_Factory;
		_Obj_MachineControllerType_V3_Factory = obj_MachineControllerType_V3_Factory;
		_Obj_MachineControllerType_V4_Factory = obj_MachineControllerType_V4_Factory;
	}

	/// <summary>
	/// Chooses the factory from revision.ObjectVersion. Versions 1, 2 and 3 go to their own
	/// factories, and every other value, such as 0 or 5, falls through to V4. Only the overload
	/// that takes FastUpdates is called, so received revisions reach the database through that list
	/// rather than through Save. The chosen factory appends to the same list the caller passed in.
	/// </summary>
	public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
	{
		if (revision.ObjectVersion == 1)
	    {
		   	return _Obj_MachineControllerType_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
	    }
		else if (revision.ObjectVersion == 2)
	    {
		   	return _Obj_MachineControllerType_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
	    }
		else if (revision.ObjectVersion == 3)
	    {
		   	return _Obj_MachineControllerType_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
	    }
		else
		{
		   	return _Obj_MachineControllerType_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
	    }
		
	}
}
#region Versions

    [SRDISingleton]
	internal class Obj_MachineControllerType_V1_Factory
    {
		/// <summary>
		/// Applies a version 1 revision straight to the database. Version 1 JSON carries only name,
		/// description, manufacturer, controller version and the obsolete flag.
		/// PrescriptionTemplate, Polygons, the two character-count fields and SettingsJson are
		/// therefore not assigned here and keep whatever the constructor gave the row.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V1 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V1>(revision.ObjectData);

			MachineControllerType machinecontrollertype = new MachineControllerType(revision.DBInfo, obj.MachineControllerTypeID);

			machinecontrollertype.MachineControllerTypeID = obj.MachineControllerTypeID;

			// For a deletion, only the ID and the Deleted flag are set; the data fields are left
			// as the constructor produced them.
			if (!revision.Deleted)
			{
						machinecontrollertype.MachineControllerName = obj.MachineControllerName;
						machinecontrollertype.Description = obj.Description;
						machinecontrollertype.Manufacturer = obj.Manufacturer;
						machinecontrollertype.ControllerVersion = obj.ControllerVersion;
				machinecontrollertype.Obsolete = obj.Obsolete;
			}

			machinecontrollertype.Deleted = revision.Deleted;

			// The revision is built only after every field, including Deleted, has been set. Save
			// then writes the row together with that revision.
			Revision rev = revision.ToDatabaseRevision(obj.MachineControllerTypeID, machinecontrollertype);

			machinecontrollertype.Save(rev);

			return result;
		}

		/// <summary>
		/// Fast path for version 1 data. It reads no existing row; it fills a new
		/// MachineControllerType_FastUpdate and queues it for the caller, so fields that version 1
		/// lacks keep the fast-update object's own initial values.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V1 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V1>(revision.ObjectData);

			MachineControllerType_FastUpdate machinecontrollertype = new MachineControllerType_FastUpdate();

			machinecontrollertype.MachineControllerTypeID = obj.MachineControllerTypeID;


			if (!revision.Deleted)
			{
						machinecontrollertype.MachineControllerName = obj.MachineControllerName;
						machinecontrollertype.Description = obj.Description;
						machinecontrollertype.Manufacturer = obj.Manufacturer;
						machinecontrollertype.ControllerVersion = obj.ControllerVersion;
				machinecontrollertype.Obsolete = obj.Obsolete;

			}

			machinecontrollertype.Deleted = revision.Deleted;

			// The fast revision record needs only the ID and the table name, not the whole row.
			Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.MachineControllerTypeID, machinecontrollertype.TableName);

			// Each call appends exactly two entries, the row first and then its revision record.
			FastUpdates.Add(machinecontrollertype);
			FastUpdates.Add(rev);

			return result;
		}

    }
	[SRDISingleton]
	internal class Obj_MachineControllerType_V2_Factory
    {
		/// <summary>
		/// Same as version 1, with PrescriptionTemplate added. Polygons, NoCharsInName,
		/// NoCharsInFieldOrCrop and SettingsJson are still not assigned.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V2 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V2>(revision.ObjectData);

			MachineControllerType machinecontrollertype = new MachineControllerType(revision.DBInfo, obj.MachineControllerTypeID);

			machinecontrollertype.MachineControllerTypeID = obj.MachineControllerTypeID;

			if (!revision.Deleted)
			{
						machinecontrollertype.MachineControllerName = obj.MachineControllerName;
						machinecontrollertype.Description = obj.Description;
						machinecontrollertype.Manufacturer = obj.Manufacturer;
						machinecontrollertype.ControllerVersion = obj.ControllerVersion;
						machinecontrollertype.PrescriptionTemplate = obj.PrescriptionTemplate;
				machinecontrollertype.Obsolete = obj.Obsolete;
			}

			machinecontrollertype.Deleted = revision.Deleted;

			Revision rev = revision.ToDatabaseRevision(obj.MachineControllerTypeID, machinecontrollertype);

			machinecontrollertype.Save(rev);

			return result;
		}

		/// <summary>
		/// Fast-path twin of the version 2 method above. It sets the same fields and queues the row
		/// and its revision record on FastUpdates instead of saving.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V2 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V2>(revision.ObjectData);

			MachineControllerType_FastUpdate machinecontrollertype = new MachineControllerType_FastUpdate();

			machinecontrollertype.MachineControllerTypeID = obj.MachineControllerTypeID;


			if (!revision.Deleted)
			{
						machinecontrollertype.MachineControllerName = obj.MachineControllerName;
						machinecontrollertype.Description = obj.Description;
						machinecontrollertype.Manufacturer = obj.Manufacturer;
						machinecontrollertype.ControllerVersion = obj.ControllerVersion;
						machinecontrollertype.PrescriptionTemplate = obj.PrescriptionTemplate;
				machinecontrollertype.Obsolete = obj.Obsolete;

			}

			machinecontrollertype.Deleted = revision.Deleted;

			Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.MachineControllerTypeID, machinecontrollertype.TableName);

			FastUpdates.Add(machinecontrollertype);
			FastUpdates.Add(rev);

			return result;
		}

    }
	[SRDISingleton]
	internal class Obj_MachineControllerType_V3_Factory
    {
		/// <summary>
		/// Version 3 adds Polygons, NoCharsInName and NoCharsInFieldOrCrop, leaving SettingsJson as
		/// the only version 4 field not assigned.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V3 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V3>(revision.ObjectData);

			MachineControllerType machinecontrollertype = new MachineControllerType(revision.DBInfo, obj.MachineControllerTypeID);

			machinecontrollertype.MachineControllerTypeID = obj.MachineControllerTypeID;

			if (!revision.Deleted)
			{
						machinecontrollertype.MachineControllerName = obj.MachineControllerName;
						machinecontrollertype.Description = obj.Description;
						machinecontrollertype.Manufacturer = obj.Manufacturer;
						machinecontrollertype.ControllerVersion = obj.ControllerVersion;
						machinecontrollertype.PrescriptionTemplate = obj.PrescriptionTemplate;
						machinecontrollertype.Obsolete = obj.Obsolete;
						machinecontrollertype.Polygons = obj.Polygons;

							machinecontrollertype.NoCharsInName = obj.NoCharsInName;
							machinecontrollertype.NoCharsInFieldOrCrop = obj.NoCharsInFieldOrCrop;
			}

			machinecontrollertype.Deleted = revision.Deleted;

			Revision rev = revision.ToDatabaseRevision(obj.MachineControllerTypeID, machinecontrollertype);

			machinecontrollertype.Save(rev);

			return result;
		}

		/// <summary>
		/// Fast-path twin of the version 3 method. It queues the row and its revision record on
		/// FastUpdates instead of calling Save.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V3 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V3>(revision.ObjectData);

			MachineControllerType_FastUpdate machinecontrollertype = new MachineControllerType_FastUpdate();

			machinecontrollertype.MachineControllerTypeID = obj.MachineControllerTypeID;


			if (!revision.Deleted)
			{
						machinecontrollertype.MachineControllerName = obj.MachineControllerName;
						machinecontrollertype.Description = obj.Description;
						machinecontrollertype.Manufacturer = obj.Manufacturer;
						machinecontrollertype.ControllerVersion = obj.ControllerVersion;
						machinecontrollertype.PrescriptionTemplate = obj.PrescriptionTemplate;
						machinecontrollertype.Obsolete = obj.Obsolete;
						machinecontrollertype.Polygons = obj.Polygons;

							machinecontrollertype.NoCharsInName = obj.NoCharsInName;
							machinecontrollertype.NoCharsInFieldOrCrop = obj.NoCharsInFieldOrCrop;

			}

			machinecontrollertype.Deleted = revision.Deleted;

			Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.MachineControllerTypeID, machinecontrollertype.TableName);

			FastUpdates.Add(machinecontrollertype);
			FastUpdates.Add(rev);

			return result;
		}

    }
	[SRDISingleton]
	internal class Obj_MachineControllerType_V4_Factory
    {
		/// <summary>
		/// Version 4 carries every field that ToSyncObject copies, so this is the only version
		/// whose revisions set SettingsJson. A row sent out and received back through version 4
		/// keeps all its fields.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V4 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V4>(revision.ObjectData);

			MachineControllerType machinecontrollertype = new MachineControllerType(revision.DBInfo, obj.MachineControllerTypeID);

			machinecontrollertype.MachineControllerTypeID = obj.MachineControllerTypeID;

			if (!revision.Deleted)
			{
						machinecontrollertype.MachineControllerName = obj.MachineControllerName;
						machinecontrollertype.Description = obj.Description;
						machinecontrollertype.Manufacturer = obj.Manufacturer;
						machinecontrollertype.ControllerVersion = obj.ControllerVersion;
						machinecontrollertype.PrescriptionTemplate = obj.PrescriptionTemplate;
						machinecontrollertype.Obsolete = obj.Obsolete;
						machinecontrollertype.Polygons = obj.Polygons;

							machinecontrollertype.NoCharsInName = obj.NoCharsInName;
							machinecontrollertype.NoCharsInFieldOrCrop = obj.NoCharsInFieldOrCrop;
							machinecontrollertype.SettingsJson = obj.SettingsJson;
			}

			machinecontrollertype.Deleted = revision.Deleted;

			Revision rev = revision.ToDatabaseRevision(obj.MachineControllerTypeID, machinecontrollertype);

			machinecontrollertype.Save(rev);

			return result;
		}

		/// <summary>
		/// Fast-path twin of the version 4 method, and the one the dispatcher uses for every
		/// ObjectVersion other than 1, 2 or 3.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V4 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Models.MachineControllerType.Obj_MachineControllerType_V4>(revision.ObjectData);

			MachineControllerType_FastUpdate machinecontrollertype = new MachineControllerType_FastUpdate();

			machinecontrollertype.MachineControllerTypeID = obj.MachineControllerTypeID;


			if (!revision.Deleted)
			{
						machinecontrollertype.MachineControllerName = obj.MachineControllerName;
						machinecontrollertype.Description = obj.Description;
						machinecontrollertype.Manufacturer = obj.Manufacturer;
						machinecontrollertype.ControllerVersion = obj.ControllerVersion;
						machinecontrollertype.PrescriptionTemplate = obj.PrescriptionTemplate;
						machinecontrollertype.Obsolete = obj.Obsolete;
						machinecontrollertype.Polygons = obj.Polygons;

							machinecontrollertype.NoCharsInName = obj.NoCharsInName;
							machinecontrollertype.NoCharsInFieldOrCrop = obj.NoCharsInFieldOrCrop;
							machinecontrollertype.SettingsJson = obj.SettingsJson;

			}

			machinecontrollertype.Deleted = revision.Deleted;

			Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.MachineControllerTypeID, machinecontrollertype.TableName);

			FastUpdates.Add(machinecontrollertype);
			FastUpdates.Add(rev);

			return result;
		}

    }
    #endregion
//GeneratedCodeEnd  
}
