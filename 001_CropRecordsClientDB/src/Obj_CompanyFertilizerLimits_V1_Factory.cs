/*
 * Applies a version-1 company fertilizer limit revision that arrives as JSON in ObjectData. One
 * overload loads the CompanyFertilizerLimit for the payload's ID, copies the payload fields onto
 * it and saves it with the database revision. The other builds a
 * CompanyFertilizerLimits_FastUpdate row and a Revision_FastUpdate and appends both to the
 * caller's list for a later bulk write. Both return a new ProcessRevisionResult without setting
 * anything on it.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
[SRDISingleton]
internal class Obj_CompanyFertilizerLimits_V1_Factory
{

internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
{
    ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

    // The JSON payload supplies every field except Deleted.
    Obj_CompanyFertilizerLimits_V1 obj_CompanyFertilizerLimits_V1 = JsonConvert.DeserializeObject<Obj_CompanyFertilizerLimits_V1>(revision.ObjectData);


    //Get the object
    CompanyFertilizerLimit obj_CompanyFertilizerLimit = new CompanyFertilizerLimit(revision.DBInfo, obj_CompanyFertilizerLimits_V1.CompanyFertilizerLimitID);

    //Load the data from the sync object.
    obj_CompanyFertilizerLimit.CompanyFertilizerLimitID = obj_CompanyFertilizerLimits_V1.CompanyFertilizerLimitID;
    obj_CompanyFertilizerLimit.CompanyID = obj_CompanyFertilizerLimits_V1.CompanyID;
    obj_CompanyFertilizerLimit.BaseMaxRate = obj_CompanyFertilizerLimits_V1.BaseMaxRate;
    obj_CompanyFertilizerLimit.BaseMaxRateUnit = obj_CompanyFertilizerLimits_V1.BaseMaxRateUnit;
    obj_CompanyFertilizerLimit.Product = obj_CompanyFertilizerLimits_V1.Product;
    obj_CompanyFertilizerLimit.FertilizerLimitTableJson = obj_CompanyFertilizerLimits_V1.FertilizerLimitTableJson;
    obj_CompanyFertilizerLimit.FertilizerLimitTableJsonVersion = obj_CompanyFertilizerLimits_V1.FertilizerLimitTableJsonVersion;
    
    // Deleted comes from the revision itself, not from the payload.
    obj_CompanyFertilizerLimit.Deleted = revision.Deleted;

    // The revision is built from the payload's ID and the updated object before Save receives it.
    Revision r = revision.ToDatabaseRevision(obj_CompanyFertilizerLimits_V1.CompanyFertilizerLimitID, obj_CompanyFertilizerLimit);

    obj_CompanyFertilizerLimit.Save(r);

    return processRevisionResult;
}


/// <summary>
/// No database read happens here, so the fast row holds only payload values, not anything already
/// stored.
/// </summary>
internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
{
    ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

    Obj_CompanyFertilizerLimits_V1 obj_CompanyFertilizerLimits_V1 = JsonConvert.DeserializeObject<Obj_CompanyFertilizerLimits_V1>(revision.ObjectData);

    CompanyFertilizerLimits_FastUpdate obj_CompanyFertilizerLimit = new();

    //Load the data from the sync object.
    obj_CompanyFertilizerLimit.CompanyFertilizerLimitID = obj_CompanyFertilizerLimits_V1.CompanyFertilizerLimitID;
    obj_CompanyFertilizerLimit.CompanyID = obj_CompanyFertilizerLimits_V1.CompanyID;
    obj_CompanyFertilizerLimit.BaseMaxRate = obj_CompanyFertilizerLimits_V1.BaseMaxRate;
    obj_CompanyFertilizerLimit.Product = obj_CompanyFertilizerLimits_V1.Product;
    obj_CompanyFertilizerLimit.BaseMaxRateUnit = obj_CompanyFertilizerLimits_V1.BaseMaxRateUnit;
    obj_CompanyFertilizerLimit.FertilizerLimitTableJson = obj_CompanyFertilizerLimits_V1.FertilizerLimitTableJson;
    obj_CompanyFertilizerLimit.FertilizerLimitTableJsonVersion = obj_CompanyFertilizerLimits_V1.FertilizerLimitTableJsonVersion;
    obj_CompanyFertilizerLimit.Deleted = revision.Deleted;

    // The revision fast row is tagged with the fast row's TableName.
    Revision_FastUpdate r = revision.ToDatabaseRevisionFast(obj_CompanyFertilizerLimits_V1.CompanyFertilizerLimitID, obj_CompanyFertilizerLimit.TableName);


    //Add both updates to the fast update bundle
    FastUpdates.Add(obj_CompanyFertilizerLimit);
    // The data row goes into the list before its revision.
    FastUpdates.Add(r);

    return processRevisionResult;
}


}

}
