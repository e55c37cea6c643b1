/*
 * Applies incoming version-1 blend fertilizer revisions received under the "blendfertilizer"
 * object name. Obj_BlendFertilizer_Factory forwards every revision to the FastUpdates overload of
 * Obj_BlendFertilizer_V1_Factory.ProcessRevision. Both V1 overloads deserialize the revision's
 * JSON ObjectData, copy its fields unless the revision is a deletion, and set the Deleted flag
 * from the revision. The first overload saves a BlendFertilizer directly with Save. The second
 * appends a row update and a revision record to the caller's list instead of calling Save. In
 * both, a failure becomes a ProcessRevisionResult with Success false and an error message rather
 * than an exception.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("blendfertilizer")]
    [SRDISingleton]
    class Obj_BlendFertilizer_Factory : IObj_Factory
    {
        /// <summary>
        /// The V1 factory is received through the constructor and is the only collaborator this
        /// class calls.
        /// </summary>
        Obj_BlendFertilizer_V1_Factory obj_BlendFertilizer_V1_Factory;

        public Obj_BlendFertilizer_Factory(Obj_BlendFertilizer_V1_Factory obj_BlendFertilizer_V1_Factory)
        {
            this.obj_BlendFertilizer_V1_Factory = obj_BlendFertilizer_V1_Factory;
        }

        /// <summary>
        /// FastUpdates is passed straight through, and the V1 method only adds to it, so the
        /// caller's own list receives the new entries.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_BlendFertilizer_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_BlendFertilizer_V1_Factory
    {
        /// <summary>
        /// Builds a BlendFertilizer for the incoming ID, fills it, and saves it together with a
        /// database revision. Success is true only when deserialization, copying and Save all
        /// finish without throwing.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                // ObjectData holds Obj_BlendFertilizer_V1 JSON. A null ObjectData makes
                // DeserializeObject throw, and the JSON literal null yields a null object whose ID
                // access throws; both cases end in the catch below.
                var sync_BlendFertilizer = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_BlendFertilizer_V1>(revision.ObjectData);

                // The entity is keyed by the ID taken from the payload.
                var BlendFertilizer = new BlendFertilizer(revision.DBInfo, sync_BlendFertilizer.BlendFertilizerID);
                BlendFertilizer.BlendFertilizerID = sync_BlendFertilizer.BlendFertilizerID;
                // For a deletion, only the ID and the Deleted flag are set. This mirrors the send
                // side, where a deleted record carries only its ID.
                if (!revision.Deleted)
                {
                    BlendFertilizer.Description = sync_BlendFertilizer.Description;
                    BlendFertilizer.FertilizerName = sync_BlendFertilizer.FertilizerName;
                    BlendFertilizer.BlendID = sync_BlendFertilizer.BlendID;
                    BlendFertilizer.GallonsUSPerTonne = sync_BlendFertilizer.GallonsUSPerTonne;
                    BlendFertilizer.BlendPercent = sync_BlendFertilizer.BlendPercent;
                    BlendFertilizer.N = sync_BlendFertilizer.N;
                    BlendFertilizer.P = sync_BlendFertilizer.P;
                    BlendFertilizer.K = sync_BlendFertilizer.K;
                    BlendFertilizer.S = sync_BlendFertilizer.S;
                    BlendFertilizer.Cu = sync_BlendFertilizer.Cu;
                    BlendFertilizer.B = sync_BlendFertilizer.B;
                    BlendFertilizer.Zn = sync_BlendFertilizer.Zn;
                    BlendFertilizer.Mn = sync_BlendFertilizer.Mn;
                    BlendFertilizer.Fe = sync_BlendFertilizer.Fe;
                    BlendFertilizer.Mg = sync_BlendFertilizer.Mg;
                    BlendFertilizer.Ca = sync_BlendFertilizer.Ca;
                    BlendFertilizer.CCE = sync_BlendFertilizer.CCE;
                    BlendFertilizer.OrganicCarbon = sync_BlendFertilizer.OrganicCarbon;
                    BlendFertilizer.N_PercentAvailable = sync_BlendFertilizer.NPercentAvailable;
                    BlendFertilizer.P_PercentAvailable = sync_BlendFertilizer.PPercentAvailable;
                    BlendFertilizer.K_PercentAvailable = sync_BlendFertilizer.KPercentAvailable;
                    BlendFertilizer.S_PercentAvailable = sync_BlendFertilizer.SPercentAvailable;
                    BlendFertilizer.Cu_PercentAvailable = sync_BlendFertilizer.CuPercentAvailable;
                    BlendFertilizer.B_PercentAvailable = sync_BlendFertilizer.BPercentAvailable;
                    BlendFertilizer.Zn_PercentAvailable = sync_BlendFertilizer.ZnPercentAvailable;
                    BlendFertilizer.Mn_PercentAvailable = sync_BlendFertilizer.MnPercentAvailable;
                    BlendFertilizer.Fe_PercentAvailable = sync_BlendFertilizer.FePercentAvailable;
                    BlendFertilizer.Mg_PercentAvailable = sync_BlendFertilizer.MgPercentAvailable;
                    BlendFertilizer.Ca_PercentAvailable = sync_BlendFertilizer.CaPercentAvailable;
                    BlendFertilizer.CCE_PercentAvailable = sync_BlendFertilizer.CCEPercentAvailable;
                    BlendFertilizer.OrganicCarbon_PercentAvailable = sync_BlendFertilizer.OrganicCarbonPercentAvailable;

                    BlendFertilizer.Obsolete = sync_BlendFertilizer.Obsolete;
                    BlendFertilizer.Liquid = sync_BlendFertilizer.Liquid;
                    BlendFertilizer.ColDescLine1 = sync_BlendFertilizer.ColDescLine1;
                    BlendFertilizer.ColDescLine2 = sync_BlendFertilizer.ColDescLine2;
                    BlendFertilizer.DefaultUnits = sync_BlendFertilizer.DefaultUnits;
                    BlendFertilizer.VRShortName = sync_BlendFertilizer.VRShortName;
                    BlendFertilizer.Packaging = sync_BlendFertilizer.Packaging;
                }
                // Deleted is set outside the if, so it applies in both cases: a deleting revision
                // marks the row, and a revision with Deleted false clears the flag.
                BlendFertilizer.Deleted = revision.Deleted;

                // The database revision is built from the ID and the filled entity, then passed to
                // Save, so both are written by one call.
                var dbRevison = revision.ToDatabaseRevision(sync_BlendFertilizer.BlendFertilizerID, BlendFertilizer);
                BlendFertilizer.Save(dbRevison);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // ex.ToString() includes the exception type, message and stack trace, so this
                // message can be long.
                processRevisionResult.ErrorMessage = "Obj_BlendFertilizer_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }

        /// <summary>
        /// This is the overload Obj_BlendFertilizer_Factory uses. It fills a
        /// BlendFertilizer_FastUpdate instead of a BlendFertilizer and, instead of calling Save,
        /// adds that update plus a revision record to FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                var sync_BlendFertilizer = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_BlendFertilizer_V1>(revision.ObjectData);

                // The fast-update object is created without DBInfo, so the payload's ID is what
                // identifies the row.
                var BlendFertilizer_fastUpdate = new BlendFertilizer_FastUpdate();
                BlendFertilizer_fastUpdate.BlendFertilizerID = sync_BlendFertilizer.BlendFertilizerID;
                if (!revision.Deleted)
                {
                    BlendFertilizer_fastUpdate.Description = sync_BlendFertilizer.Description;
                    BlendFertilizer_fastUpdate.FertilizerName = sync_BlendFertilizer.FertilizerName;
                    BlendFertilizer_fastUpdate.BlendID = sync_BlendFertilizer.BlendID;
                    BlendFertilizer_fastUpdate.GallonsUSPerTonne = sync_BlendFertilizer.GallonsUSPerTonne;
                    BlendFertilizer_fastUpdate.BlendPercent = sync_BlendFertilizer.BlendPercent;
                    BlendFertilizer_fastUpdate.N = sync_BlendFertilizer.N;
                    BlendFertilizer_fastUpdate.P = sync_BlendFertilizer.P;
                    BlendFertilizer_fastUpdate.K = sync_BlendFertilizer.K;
                    BlendFertilizer_fastUpdate.S = sync_BlendFertilizer.S;
                    BlendFertilizer_fastUpdate.Cu = sync_BlendFertilizer.Cu;
                    BlendFertilizer_fastUpdate.B = sync_BlendFertilizer.B;
                    BlendFertilizer_fastUpdate.Zn = sync_BlendFertilizer.Zn;
                    BlendFertilizer_fastUpdate.Mn = sync_BlendFertilizer.Mn;
                    BlendFertilizer_fastUpdate.Fe = sync_BlendFertilizer.Fe;
                    BlendFertilizer_fastUpdate.Mg = sync_BlendFertilizer.Mg;
                    BlendFertilizer_fastUpdate.Ca = sync_BlendFertilizer.Ca;
                    BlendFertilizer_fastUpdate.CCE = sync_BlendFertilizer.CCE;
                    BlendFertilizer_fastUpdate.OrganicCarbon = sync_BlendFertilizer.OrganicCarbon;
                    BlendFertilizer_fastUpdate.N_PercentAvailable = sync_BlendFertilizer.NPercentAvailable;
                    BlendFertilizer_fastUpdate.P_PercentAvailable = sync_BlendFertilizer.PPercentAvailable;
                    BlendFertilizer_fastUpdate.K_PercentAvailable = sync_BlendFertilizer.KPercentAvailable;
                    BlendFertilizer_fastUpdate.S_PercentAvailable = sync_BlendFertilizer.SPercentAvailable;
                    BlendFertilizer_fastUpdate.Cu_PercentAvailable = sync_BlendFertilizer.CuPercentAvailable;
                    BlendFertilizer_fastUpdate.B_PercentAvailable = sync_BlendFertilizer.BPercentAvailable;
                    BlendFertilizer_fastUpdate.Zn_PercentAvailable = sync_BlendFertilizer.ZnPercentAvailable;
                    BlendFertilizer_fastUpdate.Mn_PercentAvailable = sync_BlendFertilizer.MnPercentAvailable;
                    BlendFertilizer_fastUpdate.Fe_PercentAvailable = sync_BlendFertilizer.FePercentAvailable;
                    BlendFertilizer_fastUpdate.Mg_PercentAvailable = sync_BlendFertilizer.MgPercentAvailable;
                    BlendFertilizer_fastUpdate.Ca_PercentAvailable = sync_BlendFertilizer.CaPercentAvailable;
                    BlendFertilizer_fastUpdate.CCE_PercentAvailable = sync_BlendFertilizer.CCEPercentAvailable;
                    BlendFertilizer_fastUpdate.OrganicCarbon_PercentAvailable = sync_BlendFertilizer.OrganicCarbonPercentAvailable;

                    BlendFertilizer_fastUpdate.Obsolete = sync_BlendFertilizer.Obsolete;
                    BlendFertilizer_fastUpdate.Liquid = sync_BlendFertilizer.Liquid;
                    BlendFertilizer_fastUpdate.ColDescLine1 = sync_BlendFertilizer.ColDescLine1;
                    BlendFertilizer_fastUpdate.ColDescLine2 = sync_BlendFertilizer.ColDescLine2;
                    BlendFertilizer_fastUpdate.DefaultUnits = sync_BlendFertilizer.DefaultUnits;
                    BlendFertilizer_fastUpdate.VRShortName = sync_BlendFertilizer.VRShortName;
                    BlendFertilizer_fastUpdate.Packaging = sync_BlendFertilizer.Packaging;
                }

                BlendFertilizer_fastUpdate.Deleted = revision.Deleted;
                // The revision record is tied to the row by ID and by the fast update's TableName,
                // not by the row object itself.
                var dbRevison = revision.ToDatabaseRevisionFast(sync_BlendFertilizer.BlendFertilizerID, BlendFertilizer_fastUpdate.TableName);

                // The row update is added before its revision record, so each successful revision
                // contributes two consecutive entries in that order. Both Add calls run only after
                // deserialization and ToDatabaseRevisionFast succeed, so a failure in either
                // leaves the list unchanged.
                FastUpdates.Add(BlendFertilizer_fastUpdate);
                FastUpdates.Add(dbRevison);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // The message prefix is the same as in the other overload, so the text does not
                // say which of the two failed.
                processRevisionResult.ErrorMessage = "Obj_BlendFertilizer_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
    }
}
