/*
 * Turns a received revision's JSON into a soil test sample name change, either written straight to
 * the database or queued as fast updates. Both paths deserialize Obj_SoilTestSampleName_V1 from
 * ObjectData and copy its fields only when the revision is not deleted. They parse SortOrder text
 * to a long, carry the Deleted flag through and return an empty ProcessRevisionResult.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB;

[SRDISingleton]
class Obj_SoilTestSampleName_V1_Factory
{
    /// <summary>
    /// The constructor loads any existing row first, so on a deleted revision the stored values
    /// stay and only Deleted changes. The ID is set again after that load because a failed load
    /// clears it.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        ProcessRevisionResult ret = new ProcessRevisionResult();

        Obj_SoilTestSampleName_V1?
            ystn = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_SoilTestSampleName_V1>(revision.ObjectData);
        SoilTestSampleName newObj = new SoilTestSampleName(revision.DBInfo, ystn.SoilTestSampleNameID);
        newObj.SoilTestSampleNameID = ystn.SoilTestSampleNameID;
        if (revision.Deleted == false)
        {
            newObj.SampleName = ystn.SampleName;
            newObj.FieldID = ystn.FieldID;
            newObj.SoilTestFieldAreaID = ystn.SoilTestFieldAreaID;
            long ticks = 0;
            // TryParse leaves ticks at 0 on failure: "638000000000000000" gives that value, while
            // "abc" or null gives 0.
            long.TryParse(ystn.SortOrder, out ticks);
            newObj.SortOrder = ticks;
            newObj.Locations = ystn.Locations;
            newObj.SamplingMethod = ystn.SamplingMethod;
            newObj.Obsolete = ystn.Obsolete;
        }

        newObj.Deleted = revision.Deleted;
        var rev = revision.ToDatabaseRevision(ystn.SoilTestSampleNameID, newObj);
        newObj.Save(rev);
        return ret;
    }


    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,
        ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        ProcessRevisionResult ret = new ProcessRevisionResult();

        var o = Newtonsoft.Json.JsonConvert
            .DeserializeObject<Obj_SoilTestSampleName_V1>(revision.ObjectData);
        var w = new SoilTestSampleName_FastUpdate();
        w.SoilTestSampleNameID = o.SoilTestSampleNameID;
        if (revision.Deleted == false)
        {
            w.SampleName = o.SampleName;
            w.FieldID = o.FieldID;
            w.SoilTestFieldAreaID = o.SoilTestFieldAreaID;
            long ticks = 0;
            long.TryParse(o.SortOrder, out ticks);
            w.SortOrder = ticks;
            w.Locations = o.Locations;
            w.SamplingMethod = o.SamplingMethod;
            w.Obsolete = o.Obsolete;
        }

        w.Deleted = revision.Deleted;
        var rev = revision.ToDatabaseRevisionFast(o.SoilTestSampleNameID, w.TableName);
        // The row change is added before its revision, so the list holds them in that order.
        FastUpdates.Add(w);
        FastUpdates.Add(rev);
        return ret;
    }
}
