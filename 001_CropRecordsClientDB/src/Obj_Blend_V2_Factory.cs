/*
 * Applies a synced blend revision whose payload is version 2 JSON. The first ProcessRevision
 * deserialises the payload, creates the Blend for that id from revision.DBInfo, overwrites its
 * fields, and saves it together with a database revision derived from the incoming one. The second
 * ProcessRevision maps the same payload onto a Blend_FastUpdate without touching the database and
 * appends the row and a revision entry to the caller's list. Both report failure through the
 * returned ProcessRevisionResult instead of throwing.
 */
namespace CropRecordsClientDB
{
    using CropRecordsPCL.Sync;
    using Newtonsoft.Json;

    /* OBJ_FACTORY_CREATE_BEGIN Obj_Blend_V2 */
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Blend_V2_Factory
    {
        internal ProcessRevisionResult ProcessRevision(
            Revision_v1 revision,
            ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            
            try
            {
                // A payload that is not valid JSON for Obj_Blend_V2 throws here and is reported
                // through the catch below.
                var objA = JsonConvert.DeserializeObject<Obj_Blend_V2>(revision.ObjectData);
 
                Blend blend = new Blend(revision.DBInfo, objA.BlendID);

                blend.BlendID = objA.BlendID;
                blend.FarmID = objA.FarmID;
                blend.Description = objA.Description;
                blend.FertilizerID1 = objA.FertilizerID1;
                blend.FertilizerID2 = objA.FertilizerID2;
                blend.FertilizerID3 = objA.FertilizerID3;
                blend.FertilizerID4 = objA.FertilizerID4;
                blend.FertilizerID5 = objA.FertilizerID5;
                blend.FertilizerID6 = objA.FertilizerID6;
                // Percentages arrive as strings. For example, "12" sets the property to 12, while
                // a value int.TryParse rejects, such as null, "" or "12.5", leaves the property as
                // it was.
                int fertpct1 = 0;
                if (int.TryParse(objA.FertilizerPct1, out fertpct1))
                {
                    blend.FertilizerPct1Unscaled = fertpct1;
                }
                int fertpct2 = 0;
                if (int.TryParse(objA.FertilizerPct2, out fertpct2))
                {
                    blend.FertilizerPct2Unscaled = fertpct2;
                }
                int fertpct3 = 0;
                if (int.TryParse(objA.FertilizerPct3, out fertpct3))
                {
                    blend.FertilizerPct3Unscaled = fertpct3;
                }
                int fertpct4 = 0;
                if (int.TryParse(objA.FertilizerPct4, out fertpct4))
                {
                    blend.FertilizerPct4Unscaled = fertpct4;
                }
                int fertpct5 = 0;
                if (int.TryParse(objA.FertilizerPct5, out fertpct5))
                {
                    blend.FertilizerPct5Unscaled = fertpct5;
                }
                int fertpct6 = 0;
                if (int.TryParse(objA.FertilizerPct6, out fertpct6))
                {
                    blend.FertilizerPct6Unscaled = fertpct6;
                }
                blend.ColDescLine1 = objA.ColDescLine1;
                blend.ColDescLine2 = objA.ColDescLine2;
                blend.DefaultUnits = objA.DefaultUnits;
                blend.ApplicationPeriod = objA.ApplicationPeriod;
                blend.Obsolete = objA.Obsolete;
                // The deleted state comes from the revision, not from the payload.
                blend.Deleted = revision.Deleted;
                blend.VRShortName = objA.VRShortName;
                blend.Liquid = objA.Liquid;

                // The database revision is built from the incoming one, the blend id and the
                // updated object, and is then handed to Save.
                Revision new_revision = revision.ToDatabaseRevision(objA.BlendID, blend);

                blend.Save(new_revision);
                result.Success = true;
            }
            catch (System.Exception e)
            {
                // Any exception from deserialisation, mapping or the save ends here, and the full
                // exception text goes into ErrorMessage.
                result.Success = false;
                result.ErrorMessage = "Obj_Blend_V2_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }

        /// <summary>
        /// Batch variant: nothing is read from or written to the database here. The blend is
        /// appended before its revision, and if anything throws before the first Add, neither entry
        /// is appended.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision,
            ClientDeviceUser clientDeviceUser, 
            ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();

            try
            {
                var objA = JsonConvert.DeserializeObject<Obj_Blend_V2>(revision.ObjectData);

                Blend_FastUpdate blend = new Blend_FastUpdate();
                blend.BlendID = objA.BlendID;
                blend.FarmID = objA.FarmID;
                blend.Description = objA.Description;
                blend.FertilizerID1 = objA.FertilizerID1;
                blend.FertilizerID2 = objA.FertilizerID2;
                blend.FertilizerID3 = objA.FertilizerID3;
                blend.FertilizerID4 = objA.FertilizerID4;
                blend.FertilizerID5 = objA.FertilizerID5;
                blend.FertilizerID6 = objA.FertilizerID6;
                // A percentage that fails to parse keeps the Blend_FastUpdate's initial value,
                // since no existing row is loaded on this path.
                int fertpct1 = 0;
                if (int.TryParse(objA.FertilizerPct1, out fertpct1))
                {
                    blend.FertilizerPct1 = fertpct1;
                }
                int fertpct2 = 0;
                if (int.TryParse(objA.FertilizerPct2, out fertpct2))
                {
                    blend.FertilizerPct2 = fertpct2;
                }
                int fertpct3 = 0;
                if (int.TryParse(objA.FertilizerPct3, out fertpct3))
                {
                    blend.FertilizerPct3 = fertpct3;
                }
                int fertpct4 = 0;
                if (int.TryParse(objA.FertilizerPct4, out fertpct4))
                {
                    blend.FertilizerPct4 = fertpct4;
                }
                int fertpct5 = 0;
                if (int.TryParse(objA.FertilizerPct5, out fertpct5))
                {
                    blend.FertilizerPct5 = fertpct5;
                }
                int fertpct6 = 0;
                if (int.TryParse(objA.FertilizerPct6, out fertpct6))
                {
                    blend.FertilizerPct6 = fertpct6;
                }
                blend.ColDescLine1 = objA.ColDescLine1;
                blend.ColDescLine2 = objA.ColDescLine2;
                blend.DefaultUnits = objA.DefaultUnits;
                blend.ApplicationPeriod = objA.ApplicationPeriod;
                blend.Obsolete = objA.Obsolete;
                blend.Deleted = revision.Deleted;
                blend.VRShortName = objA.VRShortName;
                blend.Liquid = objA.Liquid;

                // The revision entry is keyed by the blend id and the fast row's table name.
                Revision_FastUpdate new_revision = revision.ToDatabaseRevisionFast(objA.BlendID, blend.TableName);

                FastUpdates.Add(blend);
                FastUpdates.Add(new_revision);

                result.Success = true;
            }
            catch (System.Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Blend_V2_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
    /* OBJ_FACTORY_CREATE_END Obj_Blend_V2 */
}
