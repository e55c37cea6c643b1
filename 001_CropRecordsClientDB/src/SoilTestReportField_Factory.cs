/*
 * Applies received sync revisions for soil test report fields. The outer factory, registered for
 * the soiltestreportfield name, passes each revision to the version 1 factory's fast overload.
 * That overload parses the JSON and queues a row update and a revision record for the caller to
 * write later. The other overload writes directly: it loads the row, applies the values and saves
 * it with the converted revision.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("soiltestreportfield")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_SoilTestReportField_Factory : IObj_Factory
    {
        Obj_SoilTestReportField_V1_Factory soiltestreportfield_V1_Factory;
        public Obj_SoilTestReportField_Factory(Obj_SoilTestReportField_V1_Factory obj_SoilTestReportField_V1_Factory) 
        {
            soiltestreportfield_V1_Factory = obj_SoilTestReportField_V1_Factory;
        }

        /// <summary>
        /// This call reaches only the fast overload of the version 1 factory.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return soiltestreportfield_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    internal class Obj_SoilTestReportField_V1_Factory 
    {
        private ILogger<Obj_SoilTestReportField_V1_Factory> logger;

        public Obj_SoilTestReportField_V1_Factory(ILogger<Obj_SoilTestReportField_V1_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Direct path: the row is loaded by the incoming ID, the ID is set again after the load,
        /// and Save(dbrevision) writes the row. Errors are caught and reported in the result
        /// instead of being thrown.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                Obj_SoilTestReportField_V1 ofra = JsonConvert.DeserializeObject<Obj_SoilTestReportField_V1>(revision.ObjectData);
                SoilTestReportField srfm = new SoilTestReportField(revision.DBInfo, ofra.SoilTestReportFieldID);
                srfm.SoilTestReportFieldID = ofra.SoilTestReportFieldID;
                // A deleted revision changes only the Deleted flag, so the loaded report and field
                // IDs are kept.
                if (!revision.Deleted)
                {
                    srfm.SoilTestReportID = ofra.SoilTestReportID;
                    srfm.FieldID = ofra.FieldID;
                } 
                // Deleted follows the revision in both directions, so a non-deleted revision also
                // clears a deleted row's flag.
                srfm.Deleted = revision.Deleted;

                Revision dbrevision = revision.ToDatabaseRevision(ofra.SoilTestReportFieldID, srfm);

                srfm.Save(dbrevision);

                prr.Success = true;
            }
            catch (Exception exc)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_SoilTestReportField_V1_Factory.ProcessRevision Failed: " + exc.ToString();
                logger.LogError(exc.ToString());
            }
            return prr;
        }
        /// <summary>
        /// Fast path: nothing is read or written here. The row and then its revision are appended
        /// to FastUpdates, and success only means that parsing and building worked.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                Obj_SoilTestReportField_V1 ofra = JsonConvert.DeserializeObject<Obj_SoilTestReportField_V1>(revision.ObjectData);
                SoilTestReportField_FastUpdate srfm = new SoilTestReportField_FastUpdate();
                srfm.SoilTestReportFieldID = ofra.SoilTestReportFieldID;
                // For a deleted revision only the key is set on the queued row.
                if (!revision.Deleted)
                {
                    srfm.SoilTestReportID = ofra.SoilTestReportID;
                    srfm.SoilTestID = ofra.FieldID;
                }
                srfm.Deleted = revision.Deleted;

                Revision_FastUpdate dbrevision = revision.ToDatabaseRevisionFast(ofra.SoilTestReportFieldID, srfm.TableName);

                FastUpdates.Add(srfm);
                FastUpdates.Add(dbrevision);

                prr.Success = true;
            }
            catch (Exception exc)
            {
                // On failure the error text goes into ErrorMessage and the log. The list gets no
                // entries when parsing or conversion throws, because both adds come after those
                // steps.
                prr.Success = false;
                prr.ErrorMessage = "Obj_SoilTestReportField_V1_Factory.ProcessRevision Failed: " + exc.ToString();
                logger.LogError(exc.ToString());
            }
            return prr;
        }
    }
}
