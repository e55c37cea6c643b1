/*
 * Turns a version-1 fertility plan blend revision, whose ObjectData is JSON, into stored data. One
 * overload builds a FertilityPlanBlend for the ID, copies the fields and saves it at once with a
 * revision derived from the incoming one. The other overload fills a FertilityPlanBlend_FastUpdate
 * and appends it and its revision record to a list for a later batch write. This version copies
 * only BlendID, FertilityPlanID and SortOrder.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace CropRecordsClientDB;

[CropRecordsPCL.SRDISingleton]
internal class Obj_FertilityPlanBlend_V1_Factory
{
    private ILogger<Obj_FertilityPlanBlend_V1_Factory>? _logger;

    public Obj_FertilityPlanBlend_V1_Factory(ILogger<Obj_FertilityPlanBlend_V1_Factory> logger)
    {
        _logger = logger;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        var returnResult = new ProcessRevisionResult();
        // Any exception becomes a failed result carrying the full exception text. This includes
        // the NullReferenceException thrown when deserialization returns null and f is
        // dereferenced.
        try
        {
            Obj_FertilityPlanBlend_V1? f = JsonConvert.DeserializeObject<Obj_FertilityPlanBlend_V1>(revision.ObjectData);
            var blendjunk = new Blend(revision.DBInfo, f.BlendID);
            // The initializer assigns the ID after the constructor has run, so x carries the
            // incoming ID whatever the constructor left in it.
            var x = new FertilityPlanBlend(revision.DBInfo, f.FertilityPlanBlendID)
			{
			FertilityPlanBlendID = f.FertilityPlanBlendID
			};
			// For a deleted revision, the data fields keep what the constructor gave them, and
			// only the ID and Deleted flag are set.
			if (revision.Deleted == false)
			{
            	x.BlendID = f.BlendID;
            	x.FertilityPlanID = f.FertilityPlanID;
            	x.SortOrder = f.SortOrder;
			}
			x.Deleted = revision.Deleted;
			// The revision is built from the incoming one before saving, and the Save overload
			// used here does not add another.
			Revision r = revision.ToDatabaseRevision(f.FertilityPlanBlendID, x);
			x.Save(r);
            returnResult.Success = true;
        }
        catch (Exception ex)
        {
            returnResult.Success = false;
            returnResult.ErrorMessage = "Obj_FertilityPlanBlend_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            _logger.LogError(ex.ToString());
        }
        return returnResult;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        var returnResult = new ProcessRevisionResult();
        try
        {
            Obj_FertilityPlanBlend_V1? f = JsonConvert.DeserializeObject<Obj_FertilityPlanBlend_V1>(revision.ObjectData);
            var blendjunk = new Blend(revision.DBInfo, f.BlendID);
            // No database read is made for the row itself; the record starts from its field
            // defaults.
            var x = new FertilityPlanBlend_FastUpdate();
			x.FertilityPlanBlendID = f.FertilityPlanBlendID;
			if (revision.Deleted == false)
			{
            	x.BlendID = f.BlendID;
            	x.FertilityPlanID = f.FertilityPlanID;
            	x.SortOrder = f.SortOrder;
			}
			x.Deleted = revision.Deleted;
			Revision_FastUpdate r = revision.ToDatabaseRevisionFast(f.FertilityPlanBlendID, x.TableName);
			// The row is added to the list before its revision record.
			FastUpdates.Add(x);
			FastUpdates.Add(r);
            returnResult.Success = true;
        }
        catch (Exception ex)
        {
            // This overload records the error only in the result and does not log it.
            returnResult.Success = false;
            returnResult.ErrorMessage = "Obj_FertilityPlanBlend_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }
        return returnResult;
    }
}
