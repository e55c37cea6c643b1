/*
 * Turns a version-2 fertility plan blend revision, whose ObjectData is JSON, into stored data. It
 * follows the same two paths as the version-1 factory: save at once through FertilityPlanBlend, or
 * append a fast-update row and its revision record to a batch list. Version 2 also copies
 * FertilizerID and ApplicationPeriod.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace CropRecordsClientDB;

[CropRecordsPCL.SRDISingleton]
internal class Obj_FertilityPlanBlend_V2_Factory
{
    private ILogger<Obj_FertilityPlanBlend_V2_Factory>? _logger;

    public Obj_FertilityPlanBlend_V2_Factory(ILogger<Obj_FertilityPlanBlend_V2_Factory> logger)
    {
        _logger = logger;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        var returnResult = new ProcessRevisionResult();
        // Any exception becomes a failed result carrying the full exception text. This includes a
        // null deserialization result that is then dereferenced.
        try
        {
            Obj_FertilityPlanBlend_V2? f = JsonConvert.DeserializeObject<Obj_FertilityPlanBlend_V2>(revision.ObjectData);
            var blendjunk = new Blend(revision.DBInfo, f.BlendID);
            // The initializer sets the ID after construction, so x keeps the incoming ID whatever
            // the constructor loaded.
            var x = new FertilityPlanBlend(revision.DBInfo, f.FertilityPlanBlendID)
			{
			FertilityPlanBlendID = f.FertilityPlanBlendID
			};
			// Data fields are copied only for a live revision; a deleted one sets just the ID and
			// the Deleted flag.
			if (revision.Deleted == false)
			{
            	x.BlendID = f.BlendID;
				// FertilizerID and ApplicationPeriod are the fields that version 1 does not carry.
				x.FertilizerID = f.FertilizerID;
            	x.FertilityPlanID = f.FertilityPlanID;
            	x.SortOrder = f.SortOrder;
            	x.ApplicationPeriod = f.ApplicationPeriod;
			}
			x.Deleted = revision.Deleted;
			// The revision is built first, and Save(r) writes without creating another one.
			Revision r = revision.ToDatabaseRevision(f.FertilityPlanBlendID, x);
			x.Save(r);
            returnResult.Success = true;
        }
        catch (Exception ex)
        {
            returnResult.Success = false;
            returnResult.ErrorMessage = "Obj_FertilityPlanBlend_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            // The full exception text is logged as well as returned.
            _logger.LogError(ex.ToString());
        }
        return returnResult;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        var returnResult = new ProcessRevisionResult();
        try
        {
            Obj_FertilityPlanBlend_V2? f = JsonConvert.DeserializeObject<Obj_FertilityPlanBlend_V2>(revision.ObjectData);
            var blendjunk = new Blend(revision.DBInfo, f.BlendID);
            // The batched path starts from an empty record and performs no database write here.
            var x = new FertilityPlanBlend_FastUpdate();
			x.FertilityPlanBlendID = f.FertilityPlanBlendID;
			if (revision.Deleted == false)
			{
            	x.BlendID = f.BlendID;
				x.FertilizerID = f.FertilizerID;
            	x.FertilityPlanID = f.FertilityPlanID;
            	x.SortOrder = f.SortOrder;
            	x.ApplicationPeriod = f.ApplicationPeriod;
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
            // Failures in this overload are reported only through the result, without logging.
            returnResult.Success = false;
            returnResult.ErrorMessage = "Obj_FertilityPlanBlend_V2_Factory.ProcessRevision Failed: " + ex.ToString();
        }
        return returnResult;
    }
}
