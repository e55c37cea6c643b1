/*
 * Routes received company VR crop type revisions to the factory for their ObjectVersion, and
 * defines the event arguments for VR crop type changes. Each version factory deserializes its own
 * payload shape from ObjectData. Version 1 carries the ID, company and VRCropType; version 2 adds
 * ten zone rates and ZoneRateUnit; version 3 adds DefaultRate. Each factory can either save
 * through CompanyVRCropType with a database revision or queue a fast-update row and revision on
 * the caller's list, and the dispatcher only calls the queuing overloads.
 */
using CropRecordsClientDB.Models.VariableRate;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
/// <summary>
/// Event data naming the changed company VR crop type and its company, both Guid.Empty until set.
/// </summary>
public class CompanyVRCropType_EventArgs : CR_EventArgs
{
    public Guid CompanyVRCropTypeID = Guid.Empty;
    public Guid CompanyID = Guid.Empty;
}

[Attribute_SyncObjectName_Received("companyvrcroptype")]
[CropRecordsPCL.SRDISingleton]
internal class Obj_CompanyVRCropTypes_Factory : IObj_Factory
{
    /// <summary>
    /// The three version factories are supplied through the constructor and are set only there.
    /// </summary>
    Obj_CompanyVRCropTypes_V1_Factory obj_CompanyVRCropTypes_V1_Factory;
    Obj_CompanyVRCropTypes_V2_Factory obj_CompanyVRCropTypes_V2_Factory;
    Obj_CompanyVRCropTypes_V3_Factory obj_CompanyVRCropTypes_V3_Factory;
    
    public Obj_CompanyVRCropTypes_Factory(
        Obj_CompanyVRCropTypes_V1_Factory obj_CompanyVRCropTypes_V1_Factory,
        Obj_CompanyVRCropTypes_V2_Factory obj_CompanyVRCropTypes_V2_Factory,
        Obj_CompanyVRCropTypes_V3_Factory obj_CompanyVRCropTypes_V3_Factory)
    {
        this.obj_CompanyVRCropTypes_V1_Factory = obj_CompanyVRCropTypes_V1_Factory;
        this.obj_CompanyVRCropTypes_V2_Factory = obj_CompanyVRCropTypes_V2_Factory;
        this.obj_CompanyVRCropTypes_V3_Factory = obj_CompanyVRCropTypes_V3_Factory;
    }

    /// <summary>
    /// Example: ObjectVersion 1 goes to V1 and 2 goes to V2, while every other value, such as 3, 0
    /// or 7, falls through to V3.
    /// </summary>
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        if (revision.ObjectVersion == 1) { return obj_CompanyVRCropTypes_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates); }
        if (revision.ObjectVersion == 2) { return obj_CompanyVRCropTypes_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates); }
        return obj_CompanyVRCropTypes_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
}

[SRDISingleton]
internal class Obj_CompanyVRCropTypes_V1_Factory
{
    /// <summary>
    /// Loads the stored crop type for the payload ID and overwrites only the ID, CompanyID,
    /// VRCropType and Deleted. The zone rates, ZoneRateUnit and DefaultRate keep whatever values
    /// the constructed object already has.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

        Obj_CompanyVRCropTypes_V1 obj_CompanyVRCropTypes_V1 = JsonConvert.DeserializeObject<Obj_CompanyVRCropTypes_V1>(revision.ObjectData);


		//Get the object
		CompanyVRCropType obj_CompanyVRCropType = new CompanyVRCropType(revision.DBInfo, obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID);

		//Load the data from the sync object.
		obj_CompanyVRCropType.CompanyVRCropTypeID = obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID;
		obj_CompanyVRCropType.CompanyID = obj_CompanyVRCropTypes_V1.CompanyID;
//RS-851
		obj_CompanyVRCropType.VRCropType = obj_CompanyVRCropTypes_V1.VRCropType;

		// Deleted is taken from the revision, not from the payload.
		obj_CompanyVRCropType.Deleted = revision.Deleted;

		// The revision is built from the same ID and the updated object, and Save then receives
		// it.
		Revision r = revision.ToDatabaseRevision(obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID, obj_CompanyVRCropType);

		obj_CompanyVRCropType.Save(r);

		return processRevisionResult;
	}

	//FASTUPDATE
	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
	{
        // Unlike the loading overload, this one starts from a new fast row. The fields that a
        // version-1 payload lacks therefore stay at that row's initial values instead of the
        // stored ones.
        ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

        Obj_CompanyVRCropTypes_V1 obj_CompanyVRCropTypes_V1 = JsonConvert.DeserializeObject<Obj_CompanyVRCropTypes_V1>(revision.ObjectData);

        CompanyVRCropTypes_FastUpdate obj_CompanyVRCropType = new();

        //Load the data from the sync object.
        obj_CompanyVRCropType.CompanyVRCropTypeID = obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID;
        obj_CompanyVRCropType.CompanyID = obj_CompanyVRCropTypes_V1.CompanyID;
        //RS-851
        obj_CompanyVRCropType.VRCropType = obj_CompanyVRCropTypes_V1.VRCropType;

        obj_CompanyVRCropType.Deleted = revision.Deleted;

        // The revision fast row uses the fast row's TableName.
        Revision_FastUpdate r = revision.ToDatabaseRevisionFast(obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID, obj_CompanyVRCropType.TableName);

        //Add both updates to the fast update bundle
        FastUpdates.Add(obj_CompanyVRCropType);
        // The data row is appended before its revision.
        FastUpdates.Add(r);

        return processRevisionResult;
	}
}

[SRDISingleton]
internal class Obj_CompanyVRCropTypes_V2_Factory
{
	/// <summary>
	/// Follows the same load, copy and save path as version 1 and adds the ten zone rates and
	/// ZoneRateUnit. DefaultRate keeps the constructed object's value.
	/// </summary>
	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
	{
        ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

        // Deserialized as the version-2 shape, which includes the zone rate fields.
        Obj_CompanyVRCropTypes_V2 obj_CompanyVRCropTypes_V1 = JsonConvert.DeserializeObject<Obj_CompanyVRCropTypes_V2>(revision.ObjectData);


		//Get the object
		CompanyVRCropType obj_CompanyVRCropType = new CompanyVRCropType(revision.DBInfo, obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID);

		//Load the data from the sync object.
		obj_CompanyVRCropType.CompanyVRCropTypeID = obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID;
		obj_CompanyVRCropType.CompanyID = obj_CompanyVRCropTypes_V1.CompanyID;
//RS-851
		obj_CompanyVRCropType.VRCropType = obj_CompanyVRCropTypes_V1.VRCropType;

        //RS-3566
        obj_CompanyVRCropType.Zone1Rate = obj_CompanyVRCropTypes_V1.Zone1Rate;
        obj_CompanyVRCropType.Zone2Rate = obj_CompanyVRCropTypes_V1.Zone2Rate;
        obj_CompanyVRCropType.Zone3Rate = obj_CompanyVRCropTypes_V1.Zone3Rate;
        obj_CompanyVRCropType.Zone4Rate = obj_CompanyVRCropTypes_V1.Zone4Rate;
        obj_CompanyVRCropType.Zone5Rate = obj_CompanyVRCropTypes_V1.Zone5Rate;
        obj_CompanyVRCropType.Zone6Rate = obj_CompanyVRCropTypes_V1.Zone6Rate;
        obj_CompanyVRCropType.Zone7Rate = obj_CompanyVRCropTypes_V1.Zone7Rate;
        obj_CompanyVRCropType.Zone8Rate = obj_CompanyVRCropTypes_V1.Zone8Rate;
        obj_CompanyVRCropType.Zone9Rate = obj_CompanyVRCropTypes_V1.Zone9Rate;
        obj_CompanyVRCropType.Zone10Rate = obj_CompanyVRCropTypes_V1.Zone10Rate;
        obj_CompanyVRCropType.ZoneRateUnit = obj_CompanyVRCropTypes_V1.ZoneRateUnit;

        // As in version 1, Deleted comes from the revision rather than the payload.
        obj_CompanyVRCropType.Deleted = revision.Deleted;

		// The revision is built only after all fields are copied, from the payload ID and the
		// updated object.
		Revision r = revision.ToDatabaseRevision(obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID, obj_CompanyVRCropType);

		obj_CompanyVRCropType.Save(r);

		return processRevisionResult;
	}

	//FASTUPDATE
	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
	{
        // Fast path for version 2. DefaultRate is absent from this payload, so it stays at the new
        // fast row's initial value.
        ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

        Obj_CompanyVRCropTypes_V2 obj_CompanyVRCropTypes_V1 = JsonConvert.DeserializeObject<Obj_CompanyVRCropTypes_V2>(revision.ObjectData);

        CompanyVRCropTypes_FastUpdate obj_CompanyVRCropType = new();

        //Load the data from the sync object.
        obj_CompanyVRCropType.CompanyVRCropTypeID = obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID;
        obj_CompanyVRCropType.CompanyID = obj_CompanyVRCropTypes_V1.CompanyID;
        //RS-851
        obj_CompanyVRCropType.VRCropType = obj_CompanyVRCropTypes_V1.VRCropType;

        //RS-3566
        obj_CompanyVRCropType.Zone1Rate = obj_CompanyVRCropTypes_V1.Zone1Rate;
        obj_CompanyVRCropType.Zone2Rate = obj_CompanyVRCropTypes_V1.Zone2Rate;
        obj_CompanyVRCropType.Zone3Rate = obj_CompanyVRCropTypes_V1.Zone3Rate;
        obj_CompanyVRCropType.Zone4Rate = obj_CompanyVRCropTypes_V1.Zone4Rate;
        obj_CompanyVRCropType.Zone5Rate = obj_CompanyVRCropTypes_V1.Zone5Rate;
        obj_CompanyVRCropType.Zone6Rate = obj_CompanyVRCropTypes_V1.Zone6Rate;
        obj_CompanyVRCropType.Zone7Rate = obj_CompanyVRCropTypes_V1.Zone7Rate;
        obj_CompanyVRCropType.Zone8Rate = obj_CompanyVRCropTypes_V1.Zone8Rate;
        obj_CompanyVRCropType.Zone9Rate = obj_CompanyVRCropTypes_V1.Zone9Rate;
        obj_CompanyVRCropType.Zone10Rate = obj_CompanyVRCropTypes_V1.Zone10Rate;
        obj_CompanyVRCropType.ZoneRateUnit = obj_CompanyVRCropTypes_V1.ZoneRateUnit;

        obj_CompanyVRCropType.Deleted = revision.Deleted;

        // Tagged with the fast row's TableName, as in the other versions.
        Revision_FastUpdate r = revision.ToDatabaseRevisionFast(obj_CompanyVRCropTypes_V1.CompanyVRCropTypeID, obj_CompanyVRCropType.TableName);

        //Add both updates to the fast update bundle
        FastUpdates.Add(obj_CompanyVRCropType);
        // The data row comes first, then its revision.
        FastUpdates.Add(r);

        return processRevisionResult;
    }
}


[SRDISingleton]
internal class Obj_CompanyVRCropTypes_V3_Factory
{
    /// <summary>
    /// Version 3 sets every field that the earlier versions set and also DefaultRate before saving.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

        // This shape is also applied to any ObjectVersion other than 1 or 2, because the
        // dispatcher sends those revisions here.
        Obj_CompanyVRCropTypes_V3 obj_CompanyVRCropTypes_V3 = JsonConvert.DeserializeObject<Obj_CompanyVRCropTypes_V3>(revision.ObjectData);


        //Get the object
        CompanyVRCropType obj_CompanyVRCropType = new CompanyVRCropType(revision.DBInfo, obj_CompanyVRCropTypes_V3.CompanyVRCropTypeID);

        //Load the data from the sync object.
        obj_CompanyVRCropType.CompanyVRCropTypeID = obj_CompanyVRCropTypes_V3.CompanyVRCropTypeID;
        obj_CompanyVRCropType.CompanyID = obj_CompanyVRCropTypes_V3.CompanyID;
        //RS-851
        obj_CompanyVRCropType.VRCropType = obj_CompanyVRCropTypes_V3.VRCropType;

        //RS-3566
        obj_CompanyVRCropType.Zone1Rate = obj_CompanyVRCropTypes_V3.Zone1Rate;
        obj_CompanyVRCropType.Zone2Rate = obj_CompanyVRCropTypes_V3.Zone2Rate;
        obj_CompanyVRCropType.Zone3Rate = obj_CompanyVRCropTypes_V3.Zone3Rate;
        obj_CompanyVRCropType.Zone4Rate = obj_CompanyVRCropTypes_V3.Zone4Rate;
        obj_CompanyVRCropType.Zone5Rate = obj_CompanyVRCropTypes_V3.Zone5Rate;
        obj_CompanyVRCropType.Zone6Rate = obj_CompanyVRCropTypes_V3.Zone6Rate;
        obj_CompanyVRCropType.Zone7Rate = obj_CompanyVRCropTypes_V3.Zone7Rate;
        obj_CompanyVRCropType.Zone8Rate = obj_CompanyVRCropTypes_V3.Zone8Rate;
        obj_CompanyVRCropType.Zone9Rate = obj_CompanyVRCropTypes_V3.Zone9Rate;
        obj_CompanyVRCropType.Zone10Rate = obj_CompanyVRCropTypes_V3.Zone10Rate;
        obj_CompanyVRCropType.ZoneRateUnit = obj_CompanyVRCropTypes_V3.ZoneRateUnit;
        // DefaultRate exists only in the version-3 payload.
        obj_CompanyVRCropType.DefaultRate = obj_CompanyVRCropTypes_V3.DefaultRate;

        obj_CompanyVRCropType.Deleted = revision.Deleted;

        Revision r = revision.ToDatabaseRevision(obj_CompanyVRCropTypes_V3.CompanyVRCropTypeID, obj_CompanyVRCropType);

        // Save receives the revision made from this same object.
        obj_CompanyVRCropType.Save(r);

        return processRevisionResult;
    }

    //FASTUPDATE
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        // Fast path for version 3: a fresh fast row filled entirely from the payload, plus the
        // revision's Deleted flag.
        ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

        Obj_CompanyVRCropTypes_V3 obj_CompanyVRCropTypes_V3 = JsonConvert.DeserializeObject<Obj_CompanyVRCropTypes_V3>(revision.ObjectData);

        CompanyVRCropTypes_FastUpdate obj_CompanyVRCropType = new();

        //Load the data from the sync object.
        obj_CompanyVRCropType.CompanyVRCropTypeID = obj_CompanyVRCropTypes_V3.CompanyVRCropTypeID;
        obj_CompanyVRCropType.CompanyID = obj_CompanyVRCropTypes_V3.CompanyID;
        //RS-851
        obj_CompanyVRCropType.VRCropType = obj_CompanyVRCropTypes_V3.VRCropType;

        //RS-3566
        obj_CompanyVRCropType.Zone1Rate = obj_CompanyVRCropTypes_V3.Zone1Rate;
        obj_CompanyVRCropType.Zone2Rate = obj_CompanyVRCropTypes_V3.Zone2Rate;
        obj_CompanyVRCropType.Zone3Rate = obj_CompanyVRCropTypes_V3.Zone3Rate;
        obj_CompanyVRCropType.Zone4Rate = obj_CompanyVRCropTypes_V3.Zone4Rate;
        obj_CompanyVRCropType.Zone5Rate = obj_CompanyVRCropTypes_V3.Zone5Rate;
        obj_CompanyVRCropType.Zone6Rate = obj_CompanyVRCropTypes_V3.Zone6Rate;
        obj_CompanyVRCropType.Zone7Rate = obj_CompanyVRCropTypes_V3.Zone7Rate;
        obj_CompanyVRCropType.Zone8Rate = obj_CompanyVRCropTypes_V3.Zone8Rate;
        obj_CompanyVRCropType.Zone9Rate = obj_CompanyVRCropTypes_V3.Zone9Rate;
        obj_CompanyVRCropType.Zone10Rate = obj_CompanyVRCropTypes_V3.Zone10Rate;
        obj_CompanyVRCropType.ZoneRateUnit = obj_CompanyVRCropTypes_V3.ZoneRateUnit;
        obj_CompanyVRCropType.DefaultRate = obj_CompanyVRCropTypes_V3.DefaultRate;

        obj_CompanyVRCropType.Deleted = revision.Deleted;

        // The revision fast row is keyed by the payload ID and the fast row's TableName.
        Revision_FastUpdate r = revision.ToDatabaseRevisionFast(obj_CompanyVRCropTypes_V3.CompanyVRCropTypeID, obj_CompanyVRCropType.TableName);

        //Add both updates to the fast update bundle
        FastUpdates.Add(obj_CompanyVRCropType);
        // Appended after the data row. The list is passed by ref, but these methods only add to
        // it.
        FastUpdates.Add(r);

        return processRevisionResult;
    }
}

}
