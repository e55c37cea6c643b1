/*
 * Applies an additive rate revision received in sync data to the local database.
 * Obj_AdditiveRate_Factory carries the received object name and hands each call to
 * Obj_AdditiveRate_V1_Factory. The V1 factory deserializes the JSON payload. It then either saves
 * an AdditiveRate directly or, on the fast path, queues an AdditiveRate_FastUpdate and its
 * revision for the caller. Rates arrive as text and are parsed with the invariant culture.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using JalmeDor.Core.Login;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("additiverate")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_AdditiveRate_Factory : IObj_Factory
    {
        private Obj_AdditiveRate_V1_Factory _obj_AdditiveRate_V1_Factory;
        public Obj_AdditiveRate_Factory(Obj_AdditiveRate_V1_Factory obj_AdditiveRate_V1_Factory)
        {
            _obj_AdditiveRate_V1_Factory = obj_AdditiveRate_V1_Factory;
        }
        /// <summary>
        /// Only the fast-update overload is used from here. FastUpdates gets entries appended, and
        /// this call writes nothing to the database.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_AdditiveRate_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_AdditiveRate_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();


            Obj_AdditiveRate_V1 jsonObj = JsonConvert.DeserializeObject<Obj_AdditiveRate_V1>(revision.ObjectData);

            // Constructing with the ID loads any existing row first. A field the payload does not
            // overwrite, such as Rate when parsing fails, keeps its stored value.
            AdditiveRate additiveRate = new AdditiveRate(revision.DBInfo, jsonObj.AdditiveRateID);

            additiveRate.AdditiveRateID = jsonObj.AdditiveRateID;
            additiveRate.AdditiveID = jsonObj.AdditiveID;
            double rate = 0;
            // Invariant parsing turns "2.5" into 2.5. "2,5" fails and leaves Rate as loaded from
            // the row, or 0 if there was none.
            if(Double.TryParse(jsonObj.HerbicideRate, NumberStyles.Float, CultureInfo.InvariantCulture, out rate))
                additiveRate.Rate = rate;
            additiveRate.HerbicideRateUnit = jsonObj.HerbicideRateUnit;
            additiveRate.Formulation = jsonObj.Formulation;

            additiveRate.Description = jsonObj.Description;
            // Deletion comes from the revision, not from the payload.
            additiveRate.Deleted = revision.Deleted;

            // New Revision from Device
            Revision newRevision = revision.ToDatabaseRevision(jsonObj.AdditiveRateID, additiveRate);
            // Save(Revision) goes through SaveObject(false), so AdditiveRate records no revision
            // of its own here.
            additiveRate.Save(newRevision);

            return ret;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();


            Obj_AdditiveRate_V1 jsonObj = JsonConvert.DeserializeObject<Obj_AdditiveRate_V1>(revision.ObjectData);

            // Nothing is loaded on this path, so a rate that fails to parse stays 0.
            AdditiveRate_FastUpdate additiveRate = new AdditiveRate_FastUpdate();
            additiveRate.AdditiveRateID = jsonObj.AdditiveRateID;
            additiveRate.AdditiveID = jsonObj.AdditiveID;
            double rate = 0;
            if (Double.TryParse(jsonObj.HerbicideRate, NumberStyles.Float, CultureInfo.InvariantCulture, out rate))
                additiveRate.Rate = rate;
            additiveRate.RateUnit= jsonObj.HerbicideRateUnit;
            additiveRate.Formulation = jsonObj.Formulation;

            additiveRate.Description = jsonObj.Description;
            additiveRate.Deleted = revision.Deleted;

            Revision_FastUpdate r = revision.ToDatabaseRevisionFast(jsonObj.AdditiveRateID, additiveRate.TableName);
            // The row is added before its revision. Both are only queued; this method writes
            // nothing to the database.
            FastUpdates.Add(additiveRate);
            FastUpdates.Add(r);

            // ret is returned with its default contents.
            return ret;
        }
    } 
}
