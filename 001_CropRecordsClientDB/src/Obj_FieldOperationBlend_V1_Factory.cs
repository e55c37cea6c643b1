/*
 * Applies a received V1 fieldoperationblend revision. The first overload loads the existing row,
 * copies the payload over it and saves with the converted revision, which adds no new revision.
 * The second fills a FieldOperationBlend_FastUpdate and appends it and its fast revision to the
 * caller's list. Unlike the fertilizer factory, fields are copied whether or not the revision is
 * deleted. Errors come back as Success false with the exception text.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Globalization;
using CropRecordsPCL;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_FieldOperationBlend_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldOperationBlend_V1 o = JsonConvert.DeserializeObject<Obj_FieldOperationBlend_V1>(revision.ObjectData);

                // Loads any existing row, so a field the payload fails to supply, such as a rate
                // that does not parse, keeps its stored value.
                FieldOperationBlend fieldoperationblend = new FieldOperationBlend(revision.DBInfo, o.FieldOperationBlendID);
                fieldoperationblend.BlendID = o.BlendID;
                fieldoperationblend.FieldWorkOrderBlendID = o.FieldWorkOrderBlendID;
                double rate;
                // Rate is written with the invariant culture, so it is read back with it. If it does
                // not parse, the value already loaded from the existing row is kept.
                if (double.TryParse(o.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out rate))
                {
                    fieldoperationblend.Rate = rate;
                }
                fieldoperationblend.RateUnit = o.RateUnit;
                fieldoperationblend.SortOrder = o.SortOrder;
                fieldoperationblend.FieldOperationID = o.FieldOperationID;
                // Restores the key after a failed load cleared it, so Save inserts under the sent
                // ID instead of generating a new one.
                fieldoperationblend.FieldOperationBlendID = o.FieldOperationBlendID;
                // Deleted comes from the revision, and Save writes it as the row's deleted flag.
                fieldoperationblend.Deleted = revision.Deleted;
                Revision databaseRevision = revision.ToDatabaseRevision(o.FieldOperationBlendID, fieldoperationblend);

                // save
                fieldoperationblend.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationBlend_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldOperationBlend_V1 o = JsonConvert.DeserializeObject<Obj_FieldOperationBlend_V1>(revision.ObjectData);

                // The object is new, so Rate stays 0 when its text does not parse.
                FieldOperationBlend_FastUpdate fieldoperationblend = new FieldOperationBlend_FastUpdate();
                fieldoperationblend.FieldOperationBlendID = o.FieldOperationBlendID;
                fieldoperationblend.BlendID = o.BlendID;
                double rate;
                if (double.TryParse(o.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out rate))
                {
                    fieldoperationblend.Rate = rate;
                }
                fieldoperationblend.RateUnit = o.RateUnit;
                fieldoperationblend.SortOrder = o.SortOrder;
                fieldoperationblend.FieldOperationID = o.FieldOperationID;
                fieldoperationblend.FieldWorkOrderBlendID = o.FieldWorkOrderBlendID;
                fieldoperationblend.Deleted = revision.Deleted;

                // The fast revision is keyed by the row ID and the fast row's table name.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(o.FieldOperationBlendID, fieldoperationblend.TableName);

                // save

                FastUpdates.Add(fieldoperationblend);
                // The row goes into the list before its revision.
                FastUpdates.Add(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationBlend_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
