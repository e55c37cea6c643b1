/*
 * Applies received tissue test revisions to the local database and picks a handler by the
 * payload's object version. The dispatcher always calls a handler's batching overload. That
 * overload deserializes the JSON payload, copies its fields into a fast-update row, and appends
 * that row and a revision record to a shared list for the caller to write later. Each handler also
 * has an overload without the list, which builds a TissueTest object and saves it together with
 * its revision within the call. Every overload reports success, or the caught exception text, in a
 * ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds one handler per payload version, both supplied through the constructor, and keeps no
    /// other state.
    /// </summary>
    [Attribute_SyncObjectName_Received("tissuetest")]
    [SRDISingleton]
    class Obj_TissueTest_Factory : IObj_Factory
    {

        private Obj_TissueTest_V1_Factory _obj_TissueTest_V1_Factory;
        private Obj_TissueTest_V2_Factory _obj_TissueTest_V2_Factory;

        public Obj_TissueTest_Factory(Obj_TissueTest_V1_Factory obj_TissueTest_V1_Factory, Obj_TissueTest_V2_Factory obj_TissueTest_V2_Factory)
        {
            _obj_TissueTest_V1_Factory = obj_TissueTest_V1_Factory;
            _obj_TissueTest_V2_Factory= obj_TissueTest_V2_Factory;          
        }
        /// <summary>
        /// Routes by revision.ObjectVersion alone: 1 goes to the V1 handler, while 2, and equally
        /// 0, 3 or any other value, goes to the V2 handler. FastUpdates is passed straight through
        /// and the handler's result is returned unchanged, so a failure shows only in that result.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return _obj_TissueTest_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

            }
            else
            {
                return _obj_TissueTest_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

            }
        }


    }


    /// <summary>
    /// Copies every field that the version 2 handler copies except Result_JSON.
    /// </summary>
    [SRDISingleton]
    class Obj_TissueTest_V1_Factory
    {
        /// <summary>
        /// Immediate path: builds a TissueTest for the payload's ID and saves it with its revision
        /// during this call instead of queueing it. On a deletion only the ID and the Deleted flag
        /// are set, so every other property is saved as the TissueTest constructor left it.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var processrevisionResult = new ProcessRevisionResult();
            try
            {
                // Malformed JSON throws here and becomes a failed result in the catch below; a
                // JSON null payload yields a null object, so the next line throws
                // NullReferenceException, which ends the same way.
                var objecttissuetest = JsonConvert.DeserializeObject<Obj_TissueTest_V1>(revision.ObjectData);
                var tissuetest = new TissueTest(revision.DBInfo, objecttissuetest.TissueTestID);
                // The ID is assigned again after construction, so the saved row carries the
                // payload's ID whatever the constructor set.
                tissuetest.TissueTestID = objecttissuetest.TissueTestID;
                //only assign new data if this is not a deleted revision
                if (!revision.Deleted)
                {

                    tissuetest.TissueTestFieldAreaID = objecttissuetest.TissueTestFieldAreaID;
                    tissuetest.TissueTestSampleNameID = objecttissuetest.TissueTestSampleNameID;
                    tissuetest.FieldID = objecttissuetest.FieldID;
                    tissuetest.GPSLocationID = objecttissuetest.GPSLocationID;
                    tissuetest.ReportNumber = objecttissuetest.ReportNumber;
                    // SpecifyKind relabels the value as UTC without shifting it: a time read as
                    // 14:00 with Kind Local stays 14:00 and becomes 14:00 UTC.
                    tissuetest.ReportDate = DateTime.SpecifyKind(objecttissuetest.ReportDate, DateTimeKind.Utc);
                    tissuetest.ImportPath = objecttissuetest.ImportPath;
                    tissuetest.ImportType = objecttissuetest.ImportType;
                    tissuetest.ImportFileName = objecttissuetest.ImportFileName;
                    tissuetest.ImportDate = DateTime.SpecifyKind(objecttissuetest.ImportDate, DateTimeKind.Utc);
                    tissuetest.ImportDescription = objecttissuetest.ImportDescription;
                    tissuetest.SampleID = objecttissuetest.SampleID;
                    tissuetest.LabNumber = objecttissuetest.LabNumber;
                    tissuetest.GrowthStage = objecttissuetest.GrowthStage;
                    // Measured nutrient levels are stored exactly as received, with no unit
                    // conversion or range check.
                    tissuetest.Ca_Percent = objecttissuetest.Ca_Percent;
                    tissuetest.K_Percent = objecttissuetest.K_Percent;
                    tissuetest.Mg_Percent = objecttissuetest.Mg_Percent;
                    tissuetest.N_Percent = objecttissuetest.N_Percent;
                    tissuetest.Na_Percent = objecttissuetest.Na_Percent;
                    tissuetest.P_Percent = objecttissuetest.P_Percent;
                    tissuetest.S_Percent = objecttissuetest.S_Percent;
                    tissuetest.Cl_Percent = objecttissuetest.Cl_Percent;
                    tissuetest.B_ppm = objecttissuetest.B_ppm;
                    tissuetest.Cu_ppm = objecttissuetest.Cu_ppm;
                    tissuetest.Fe_ppm = objecttissuetest.Fe_ppm;
                    tissuetest.Mn_ppm = objecttissuetest.Mn_ppm;
                    tissuetest.Zn_ppm = objecttissuetest.Zn_ppm;
                    // Interpretation values for the same nutrients, copied unchanged.
                    tissuetest.Ca_Interp = objecttissuetest.Ca_Interp;
                    tissuetest.K_Interp = objecttissuetest.K_Interp;
                    tissuetest.Mg_Interp = objecttissuetest.Mg_Interp;
                    tissuetest.N_Interp = objecttissuetest.N_Interp;
                    tissuetest.Na_Interp = objecttissuetest.Na_Interp;
                    tissuetest.P_Interp = objecttissuetest.P_Interp;
                    tissuetest.S_Interp = objecttissuetest.S_Interp;
                    tissuetest.Cl_Interp = objecttissuetest.Cl_Interp;
                    tissuetest.B_Interp = objecttissuetest.B_Interp;
                    tissuetest.Cu_Interp = objecttissuetest.Cu_Interp;
                    tissuetest.Fe_Interp = objecttissuetest.Fe_Interp;
                    tissuetest.Mn_Interp = objecttissuetest.Mn_Interp;
                    tissuetest.Zn_Interp = objecttissuetest.Zn_Interp;
                    // Lower bounds for each measured nutrient; the High group that follows gives
                    // the matching upper bounds, and nothing here checks that Low is below High.
                    tissuetest.Ca_Percent_Low = objecttissuetest.Ca_Percent_Low;
                    tissuetest.K_Percent_Low = objecttissuetest.K_Percent_Low;
                    tissuetest.Mg_Percent_Low = objecttissuetest.Mg_Percent_Low;
                    tissuetest.N_Percent_Low = objecttissuetest.N_Percent_Low;
                    tissuetest.Na_Percent_Low = objecttissuetest.Na_Percent_Low;
                    tissuetest.P_Percent_Low = objecttissuetest.P_Percent_Low;
                    tissuetest.S_Percent_Low = objecttissuetest.S_Percent_Low;
                    tissuetest.Cl_Percent_Low = objecttissuetest.Cl_Percent_Low;
                    tissuetest.B_ppm_Low = objecttissuetest.B_ppm_Low;
                    tissuetest.Cu_ppm_Low = objecttissuetest.Cu_ppm_Low;
                    tissuetest.Fe_ppm_Low = objecttissuetest.Fe_ppm_Low;
                    tissuetest.Mn_ppm_Low = objecttissuetest.Mn_ppm_Low;
                    tissuetest.Zn_ppm_Low = objecttissuetest.Zn_ppm_Low;
                    tissuetest.Ca_Percent_High = objecttissuetest.Ca_Percent_High;
                    tissuetest.K_Percent_High = objecttissuetest.K_Percent_High;
                    tissuetest.Mg_Percent_High = objecttissuetest.Mg_Percent_High;
                    tissuetest.N_Percent_High = objecttissuetest.N_Percent_High;
                    tissuetest.Na_Percent_High = objecttissuetest.Na_Percent_High;
                    tissuetest.P_Percent_High = objecttissuetest.P_Percent_High;
                    tissuetest.S_Percent_High = objecttissuetest.S_Percent_High;
                    tissuetest.Cl_Percent_High = objecttissuetest.Cl_Percent_High;
                    tissuetest.B_ppm_High = objecttissuetest.B_ppm_High;
                    tissuetest.Cu_ppm_High = objecttissuetest.Cu_ppm_High;
                    tissuetest.Fe_ppm_High = objecttissuetest.Fe_ppm_High;
                    tissuetest.Mn_ppm_High = objecttissuetest.Mn_ppm_High;
                    tissuetest.Zn_ppm_High = objecttissuetest.Zn_ppm_High;
                    tissuetest.Crop = objecttissuetest.Crop;
                    tissuetest.ImportedByFarmContactID = objecttissuetest.ImportedByFarmContactID;
                }
                // Set outside the if, so a deletion still records the flag on the object that Save
                // writes.
                tissuetest.Deleted = revision.Deleted;
                // Builds the stored revision from the incoming one, keyed by the payload's ID and
                // given the populated object; Save then writes the row with that revision.
                var tissuetestRevision = revision.ToDatabaseRevision(objecttissuetest.TissueTestID, tissuetest);
                tissuetest.Save(tissuetestRevision);
                processrevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception, from deserializing through saving, becomes a failed result whose
                // message holds the full exception text with stack trace; nothing is rethrown, so
                // callers must check Success.
                processrevisionResult.Success = false;
                processrevisionResult.ErrorMessage = "Obj_TissueTest_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processrevisionResult;

        }

        /// <summary>
        /// Batching path used by the dispatcher, which does not touch the database. It fills a
        /// fresh TissueTest_FastUpdate from the payload and appends it with its revision record to
        /// FastUpdates for the caller to write later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var processrevisionResult = new ProcessRevisionResult();
            try
            {
                var objecttissuetest = JsonConvert.DeserializeObject<Obj_TissueTest_V1>(revision.ObjectData);
                // A new row object is filled from the payload alone, with no read of the existing
                // row, so any field the payload lacks takes the row type's default rather than the
                // stored value.
                TissueTest_FastUpdate tissuetest = new TissueTest_FastUpdate();
                tissuetest.TissueTestID = objecttissuetest.TissueTestID;

                // Unlike the immediate path, every field is copied even when the revision is a
                // deletion, so a deleted revision writes the payload's values alongside Deleted =
                // true.
                tissuetest.TissueTestFieldAreaID = objecttissuetest.TissueTestFieldAreaID;
                tissuetest.TissueTestSampleNameID = objecttissuetest.TissueTestSampleNameID;
                tissuetest.FieldID = objecttissuetest.FieldID;
                tissuetest.GPSLocationID = objecttissuetest.GPSLocationID;
                tissuetest.ReportNumber = objecttissuetest.ReportNumber;
                // Same UTC relabelling as in the immediate path; the clock value is not converted.
                tissuetest.ReportDate = DateTime.SpecifyKind(objecttissuetest.ReportDate, DateTimeKind.Utc);
                tissuetest.ImportPath = objecttissuetest.ImportPath;
                tissuetest.ImportType = objecttissuetest.ImportType;
                tissuetest.ImportFileName = objecttissuetest.ImportFileName;
                tissuetest.ImportDate = DateTime.SpecifyKind(objecttissuetest.ImportDate, DateTimeKind.Utc);
                tissuetest.ImportDescription = objecttissuetest.ImportDescription;
                tissuetest.SampleID = objecttissuetest.SampleID;
                tissuetest.LabNumber = objecttissuetest.LabNumber;
                tissuetest.GrowthStage = objecttissuetest.GrowthStage;
                // Nutrient levels, interpretations and the Low and High bounds below are copied
                // one for one with no checks, in the same grouping as the immediate path.
                tissuetest.Ca_Percent = objecttissuetest.Ca_Percent;
                tissuetest.K_Percent = objecttissuetest.K_Percent;
                tissuetest.Mg_Percent = objecttissuetest.Mg_Percent;
                tissuetest.N_Percent = objecttissuetest.N_Percent;
                tissuetest.Na_Percent = objecttissuetest.Na_Percent;
                tissuetest.P_Percent = objecttissuetest.P_Percent;
                tissuetest.S_Percent = objecttissuetest.S_Percent;
                tissuetest.Cl_Percent = objecttissuetest.Cl_Percent;
                tissuetest.B_ppm = objecttissuetest.B_ppm;
                tissuetest.Cu_ppm = objecttissuetest.Cu_ppm;
                tissuetest.Fe_ppm = objecttissuetest.Fe_ppm;
                tissuetest.Mn_ppm = objecttissuetest.Mn_ppm;
                tissuetest.Zn_ppm = objecttissuetest.Zn_ppm;
                tissuetest.Ca_Interp = objecttissuetest.Ca_Interp;
                tissuetest.K_Interp = objecttissuetest.K_Interp;
                tissuetest.Mg_Interp = objecttissuetest.Mg_Interp;
                tissuetest.N_Interp = objecttissuetest.N_Interp;
                tissuetest.Na_Interp = objecttissuetest.Na_Interp;
                tissuetest.P_Interp = objecttissuetest.P_Interp;
                tissuetest.S_Interp = objecttissuetest.S_Interp;
                tissuetest.Cl_Interp = objecttissuetest.Cl_Interp;
                tissuetest.B_Interp = objecttissuetest.B_Interp;
                tissuetest.Cu_Interp = objecttissuetest.Cu_Interp;
                tissuetest.Fe_Interp = objecttissuetest.Fe_Interp;
                tissuetest.Mn_Interp = objecttissuetest.Mn_Interp;
                tissuetest.Zn_Interp = objecttissuetest.Zn_Interp;
                tissuetest.Ca_Percent_Low = objecttissuetest.Ca_Percent_Low;
                tissuetest.K_Percent_Low = objecttissuetest.K_Percent_Low;
                tissuetest.Mg_Percent_Low = objecttissuetest.Mg_Percent_Low;
                tissuetest.N_Percent_Low = objecttissuetest.N_Percent_Low;
                tissuetest.Na_Percent_Low = objecttissuetest.Na_Percent_Low;
                tissuetest.P_Percent_Low = objecttissuetest.P_Percent_Low;
                tissuetest.S_Percent_Low = objecttissuetest.S_Percent_Low;
                tissuetest.Cl_Percent_Low = objecttissuetest.Cl_Percent_Low;
                tissuetest.B_ppm_Low = objecttissuetest.B_ppm_Low;
                tissuetest.Cu_ppm_Low = objecttissuetest.Cu_ppm_Low;
                tissuetest.Fe_ppm_Low = objecttissuetest.Fe_ppm_Low;
                tissuetest.Mn_ppm_Low = objecttissuetest.Mn_ppm_Low;
                tissuetest.Zn_ppm_Low = objecttissuetest.Zn_ppm_Low;
                tissuetest.Ca_Percent_High = objecttissuetest.Ca_Percent_High;
                tissuetest.K_Percent_High = objecttissuetest.K_Percent_High;
                tissuetest.Mg_Percent_High = objecttissuetest.Mg_Percent_High;
                tissuetest.N_Percent_High = objecttissuetest.N_Percent_High;
                tissuetest.Na_Percent_High = objecttissuetest.Na_Percent_High;
                tissuetest.P_Percent_High = objecttissuetest.P_Percent_High;
                tissuetest.S_Percent_High = objecttissuetest.S_Percent_High;
                tissuetest.Cl_Percent_High = objecttissuetest.Cl_Percent_High;
                tissuetest.B_ppm_High = objecttissuetest.B_ppm_High;
                tissuetest.Cu_ppm_High = objecttissuetest.Cu_ppm_High;
                tissuetest.Fe_ppm_High = objecttissuetest.Fe_ppm_High;
                tissuetest.Mn_ppm_High = objecttissuetest.Mn_ppm_High;
                tissuetest.Zn_ppm_High = objecttissuetest.Zn_ppm_High;
                tissuetest.Crop = objecttissuetest.Crop;
                tissuetest.ImportedByFarmContactID = objecttissuetest.ImportedByFarmContactID;

                // Deleted comes from the revision envelope, not from the payload.
                tissuetest.Deleted = revision.Deleted;
                // The revision record takes the row's TableName and the payload's ID, so both
                // queued entries refer to the same table and row.
                var tissuetestRevision = revision.ToDatabaseRevisionFast(objecttissuetest.TissueTestID, tissuetest.TableName);
                // The row goes in before its revision. Both are added only after every step that
                // can throw has run, so a failed revision leaves FastUpdates unchanged rather than
                // half filled.
                FastUpdates.Add(tissuetest);
                FastUpdates.Add(tissuetestRevision);

                processrevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // Failure handling mirrors the immediate path; the caller sees only Success =
                // false and the exception text.
                processrevisionResult.Success = false;
                processrevisionResult.ErrorMessage = "Obj_TissueTest_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processrevisionResult;

        }


    }


    /// <summary>
    /// Handles payloads of any version other than 1 in the same way as the V1 handler, with one
    /// extra field, Result_JSON, copied by both overloads.
    /// </summary>
    [SRDISingleton]
    class Obj_TissueTest_V2_Factory
    {
        /// <summary>
        /// Immediate path for the version 2 payload: loads nothing into a batch and saves the
        /// TissueTest with its revision within this call; a deletion sets only the ID and the
        /// Deleted flag.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var processrevisionResult = new ProcessRevisionResult();
            try
            {
                // Malformed JSON or a JSON null payload ends in the catch below, as in the V1
                // handler.
                var objecttissuetest = JsonConvert.DeserializeObject<Obj_TissueTest_V2>(revision.ObjectData);
                var tissuetest = new TissueTest(revision.DBInfo, objecttissuetest.TissueTestID);
                tissuetest.TissueTestID = objecttissuetest.TissueTestID;
                //only assign new data if this is not a deleted revision
                if (!revision.Deleted)
                {

                    tissuetest.TissueTestFieldAreaID = objecttissuetest.TissueTestFieldAreaID;
                    tissuetest.TissueTestSampleNameID = objecttissuetest.TissueTestSampleNameID;
                    tissuetest.FieldID = objecttissuetest.FieldID;
                    tissuetest.GPSLocationID = objecttissuetest.GPSLocationID;
                    tissuetest.ReportNumber = objecttissuetest.ReportNumber;
                    // UTC relabelling only; a value read as 14:00 stays 14:00.
                    tissuetest.ReportDate = DateTime.SpecifyKind(objecttissuetest.ReportDate, DateTimeKind.Utc);
                    tissuetest.ImportPath = objecttissuetest.ImportPath;
                    tissuetest.ImportType = objecttissuetest.ImportType;
                    tissuetest.ImportFileName = objecttissuetest.ImportFileName;
                    tissuetest.ImportDate = DateTime.SpecifyKind(objecttissuetest.ImportDate, DateTimeKind.Utc);
                    tissuetest.ImportDescription = objecttissuetest.ImportDescription;
                    tissuetest.SampleID = objecttissuetest.SampleID;
                    tissuetest.LabNumber = objecttissuetest.LabNumber;
                    tissuetest.GrowthStage = objecttissuetest.GrowthStage;
                    // Measured levels, interpretations and range bounds follow in the same order
                    // and grouping as the V1 handler.
                    tissuetest.Ca_Percent = objecttissuetest.Ca_Percent;
                    tissuetest.K_Percent = objecttissuetest.K_Percent;
                    tissuetest.Mg_Percent = objecttissuetest.Mg_Percent;
                    tissuetest.N_Percent = objecttissuetest.N_Percent;
                    tissuetest.Na_Percent = objecttissuetest.Na_Percent;
                    tissuetest.P_Percent = objecttissuetest.P_Percent;
                    tissuetest.S_Percent = objecttissuetest.S_Percent;
                    tissuetest.Cl_Percent = objecttissuetest.Cl_Percent;
                    tissuetest.B_ppm = objecttissuetest.B_ppm;
                    tissuetest.Cu_ppm = objecttissuetest.Cu_ppm;
                    tissuetest.Fe_ppm = objecttissuetest.Fe_ppm;
                    tissuetest.Mn_ppm = objecttissuetest.Mn_ppm;
                    tissuetest.Zn_ppm = objecttissuetest.Zn_ppm;
                    tissuetest.Ca_Interp = objecttissuetest.Ca_Interp;
                    tissuetest.K_Interp = objecttissuetest.K_Interp;
                    tissuetest.Mg_Interp = objecttissuetest.Mg_Interp;
                    tissuetest.N_Interp = objecttissuetest.N_Interp;
                    tissuetest.Na_Interp = objecttissuetest.Na_Interp;
                    tissuetest.P_Interp = objecttissuetest.P_Interp;
                    tissuetest.S_Interp = objecttissuetest.S_Interp;
                    tissuetest.Cl_Interp = objecttissuetest.Cl_Interp;
                    tissuetest.B_Interp = objecttissuetest.B_Interp;
                    tissuetest.Cu_Interp = objecttissuetest.Cu_Interp;
                    tissuetest.Fe_Interp = objecttissuetest.Fe_Interp;
                    tissuetest.Mn_Interp = objecttissuetest.Mn_Interp;
                    tissuetest.Zn_Interp = objecttissuetest.Zn_Interp;
                    tissuetest.Ca_Percent_Low = objecttissuetest.Ca_Percent_Low;
                    tissuetest.K_Percent_Low = objecttissuetest.K_Percent_Low;
                    tissuetest.Mg_Percent_Low = objecttissuetest.Mg_Percent_Low;
                    tissuetest.N_Percent_Low = objecttissuetest.N_Percent_Low;
                    tissuetest.Na_Percent_Low = objecttissuetest.Na_Percent_Low;
                    tissuetest.P_Percent_Low = objecttissuetest.P_Percent_Low;
                    tissuetest.S_Percent_Low = objecttissuetest.S_Percent_Low;
                    tissuetest.Cl_Percent_Low = objecttissuetest.Cl_Percent_Low;
                    tissuetest.B_ppm_Low = objecttissuetest.B_ppm_Low;
                    tissuetest.Cu_ppm_Low = objecttissuetest.Cu_ppm_Low;
                    tissuetest.Fe_ppm_Low = objecttissuetest.Fe_ppm_Low;
                    tissuetest.Mn_ppm_Low = objecttissuetest.Mn_ppm_Low;
                    tissuetest.Zn_ppm_Low = objecttissuetest.Zn_ppm_Low;
                    tissuetest.Ca_Percent_High = objecttissuetest.Ca_Percent_High;
                    tissuetest.K_Percent_High = objecttissuetest.K_Percent_High;
                    tissuetest.Mg_Percent_High = objecttissuetest.Mg_Percent_High;
                    tissuetest.N_Percent_High = objecttissuetest.N_Percent_High;
                    tissuetest.Na_Percent_High = objecttissuetest.Na_Percent_High;
                    tissuetest.P_Percent_High = objecttissuetest.P_Percent_High;
                    tissuetest.S_Percent_High = objecttissuetest.S_Percent_High;
                    tissuetest.Cl_Percent_High = objecttissuetest.Cl_Percent_High;
                    tissuetest.B_ppm_High = objecttissuetest.B_ppm_High;
                    tissuetest.Cu_ppm_High = objecttissuetest.Cu_ppm_High;
                    tissuetest.Fe_ppm_High = objecttissuetest.Fe_ppm_High;
                    tissuetest.Mn_ppm_High = objecttissuetest.Mn_ppm_High;
                    tissuetest.Zn_ppm_High = objecttissuetest.Zn_ppm_High;
                    tissuetest.Crop = objecttissuetest.Crop;
                    // Result_JSON is the only field this handler copies that the V1 handler does
                    // not; it is stored as received, without being parsed.
                    tissuetest.Result_JSON = objecttissuetest.Result_JSON;
                    tissuetest.ImportedByFarmContactID = objecttissuetest.ImportedByFarmContactID;

                }
                // Set outside the if, so a deletion still records the flag before Save.
                tissuetest.Deleted = revision.Deleted;
                // The stored revision is keyed by the payload's ID and given the populated object,
                // then Save writes both.
                var tissuetestRevision = revision.ToDatabaseRevision(objecttissuetest.TissueTestID, tissuetest);
                tissuetest.Save(tissuetestRevision);
                processrevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception becomes a failed result with the full exception text; nothing is
                // rethrown.
                processrevisionResult.Success = false;
                processrevisionResult.ErrorMessage = "Obj_TissueTest_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processrevisionResult;

        }

        /// <summary>
        /// Batching path for the version 2 payload, called by the dispatcher: fills a fresh
        /// TissueTest_FastUpdate and queues it with its revision record, without touching the
        /// database.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var processrevisionResult = new ProcessRevisionResult();
            try
            {
                var objecttissuetest = JsonConvert.DeserializeObject<Obj_TissueTest_V2>(revision.ObjectData);
                // The row is built from the payload alone, with no read of the stored row.
                TissueTest_FastUpdate tissuetest = new TissueTest_FastUpdate();
                tissuetest.TissueTestID = objecttissuetest.TissueTestID;

                // All fields are copied whether or not the revision is a deletion, unlike the
                // immediate path.
                tissuetest.TissueTestFieldAreaID = objecttissuetest.TissueTestFieldAreaID;
                tissuetest.TissueTestSampleNameID = objecttissuetest.TissueTestSampleNameID;
                tissuetest.FieldID = objecttissuetest.FieldID;
                tissuetest.GPSLocationID = objecttissuetest.GPSLocationID;
                tissuetest.ReportNumber = objecttissuetest.ReportNumber;
                tissuetest.ReportDate = DateTime.SpecifyKind(objecttissuetest.ReportDate, DateTimeKind.Utc);
                tissuetest.ImportPath = objecttissuetest.ImportPath;
                tissuetest.ImportType = objecttissuetest.ImportType;
                tissuetest.ImportFileName = objecttissuetest.ImportFileName;
                tissuetest.ImportDate = DateTime.SpecifyKind(objecttissuetest.ImportDate, DateTimeKind.Utc);
                tissuetest.ImportDescription = objecttissuetest.ImportDescription;
                tissuetest.SampleID = objecttissuetest.SampleID;
                tissuetest.LabNumber = objecttissuetest.LabNumber;
                tissuetest.GrowthStage = objecttissuetest.GrowthStage;
                tissuetest.Ca_Percent = objecttissuetest.Ca_Percent;
                tissuetest.K_Percent = objecttissuetest.K_Percent;
                tissuetest.Mg_Percent = objecttissuetest.Mg_Percent;
                tissuetest.N_Percent = objecttissuetest.N_Percent;
                tissuetest.Na_Percent = objecttissuetest.Na_Percent;
                tissuetest.P_Percent = objecttissuetest.P_Percent;
                tissuetest.S_Percent = objecttissuetest.S_Percent;
                tissuetest.Cl_Percent = objecttissuetest.Cl_Percent;
                tissuetest.B_ppm = objecttissuetest.B_ppm;
                tissuetest.Cu_ppm = objecttissuetest.Cu_ppm;
                tissuetest.Fe_ppm = objecttissuetest.Fe_ppm;
                tissuetest.Mn_ppm = objecttissuetest.Mn_ppm;
                tissuetest.Zn_ppm = objecttissuetest.Zn_ppm;
                tissuetest.Ca_Interp = objecttissuetest.Ca_Interp;
                tissuetest.K_Interp = objecttissuetest.K_Interp;
                tissuetest.Mg_Interp = objecttissuetest.Mg_Interp;
                tissuetest.N_Interp = objecttissuetest.N_Interp;
                tissuetest.Na_Interp = objecttissuetest.Na_Interp;
                tissuetest.P_Interp = objecttissuetest.P_Interp;
                tissuetest.S_Interp = objecttissuetest.S_Interp;
                tissuetest.Cl_Interp = objecttissuetest.Cl_Interp;
                tissuetest.B_Interp = objecttissuetest.B_Interp;
                tissuetest.Cu_Interp = objecttissuetest.Cu_Interp;
                tissuetest.Fe_Interp = objecttissuetest.Fe_Interp;
                tissuetest.Mn_Interp = objecttissuetest.Mn_Interp;
                tissuetest.Zn_Interp = objecttissuetest.Zn_Interp;
                tissuetest.Ca_Percent_Low = objecttissuetest.Ca_Percent_Low;
                tissuetest.K_Percent_Low = objecttissuetest.K_Percent_Low;
                tissuetest.Mg_Percent_Low = objecttissuetest.Mg_Percent_Low;
                tissuetest.N_Percent_Low = objecttissuetest.N_Percent_Low;
                tissuetest.Na_Percent_Low = objecttissuetest.Na_Percent_Low;
                tissuetest.P_Percent_Low = objecttissuetest.P_Percent_Low;
                tissuetest.S_Percent_Low = objecttissuetest.S_Percent_Low;
                tissuetest.Cl_Percent_Low = objecttissuetest.Cl_Percent_Low;
                tissuetest.B_ppm_Low = objecttissuetest.B_ppm_Low;
                tissuetest.Cu_ppm_Low = objecttissuetest.Cu_ppm_Low;
                tissuetest.Fe_ppm_Low = objecttissuetest.Fe_ppm_Low;
                tissuetest.Mn_ppm_Low = objecttissuetest.Mn_ppm_Low;
                tissuetest.Zn_ppm_Low = objecttissuetest.Zn_ppm_Low;
                tissuetest.Ca_Percent_High = objecttissuetest.Ca_Percent_High;
                tissuetest.K_Percent_High = objecttissuetest.K_Percent_High;
                tissuetest.Mg_Percent_High = objecttissuetest.Mg_Percent_High;
                tissuetest.N_Percent_High = objecttissuetest.N_Percent_High;
                tissuetest.Na_Percent_High = objecttissuetest.Na_Percent_High;
                tissuetest.P_Percent_High = objecttissuetest.P_Percent_High;
                tissuetest.S_Percent_High = objecttissuetest.S_Percent_High;
                tissuetest.Cl_Percent_High = objecttissuetest.Cl_Percent_High;
                tissuetest.B_ppm_High = objecttissuetest.B_ppm_High;
                tissuetest.Cu_ppm_High = objecttissuetest.Cu_ppm_High;
                tissuetest.Fe_ppm_High = objecttissuetest.Fe_ppm_High;
                tissuetest.Mn_ppm_High = objecttissuetest.Mn_ppm_High;
                tissuetest.Zn_ppm_High = objecttissuetest.Zn_ppm_High;
                tissuetest.Crop = objecttissuetest.Crop;
                // Result_JSON is queued as received, alongside every field the V1 batching path
                // copies.
                tissuetest.Result_JSON = objecttissuetest.Result_JSON;
                tissuetest.ImportedByFarmContactID = objecttissuetest.ImportedByFarmContactID;

                // Taken from the revision envelope, not from the payload.
                tissuetest.Deleted = revision.Deleted;
                // Uses the row's TableName, so the revision record and the row point at the same
                // table and ID.
                var tissuetestRevision = revision.ToDatabaseRevisionFast(objecttissuetest.TissueTestID, tissuetest.TableName);
                // Both entries are appended only after every step that can throw, so a failure
                // leaves FastUpdates unchanged.
                FastUpdates.Add(tissuetest);
                FastUpdates.Add(tissuetestRevision);
                processrevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // Same failure handling as the other overloads; FastUpdates is not touched.
                processrevisionResult.Success = false;
                processrevisionResult.ErrorMessage = "Obj_TissueTest_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processrevisionResult;

        }


    }
}
