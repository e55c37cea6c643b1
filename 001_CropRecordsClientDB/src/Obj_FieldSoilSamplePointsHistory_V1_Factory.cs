/*
 * Applies version-1 FieldSoilSamplePointsHistory revisions received from the server. One overload
 * loads and saves the row directly with a database revision. The other builds a fast-update row
 * and a revision row and appends them to a caller's batch. Both report failures through
 * ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB
{
#region Class
    [SRDISingleton()]
	internal class Obj_FieldSoilSamplePointsHistory_V1_Factory  {
		private readonly ILogger<Obj_FieldSoilSamplePointsHistory_V1_Factory> _logger;

		public Obj_FieldSoilSamplePointsHistory_V1_Factory(ILogger<Obj_FieldSoilSamplePointsHistory_V1_Factory> logger) {
			_logger = logger;
		}

		/// <summary>
		/// Add/replace an item in the database using the contents of the Revision object
		/// transfered from the server. 
		/// </summary> 
		/// <param name="revision">Revision object holding the JSON for the object</param> 
		/// <returns>status of the revision insert</returns> 
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {
			// Success stays false unless every step below completes.
			ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
			try {
				// Newtonsoft.Json parses the revision's ObjectData into the version-1 sync shape.
				var syncObject = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldSoilSamplePointsHistory_V1>(revision.ObjectData);
				// Loads the existing row if there is one; otherwise the constructor presumably
				// leaves a cleared object that is filled in below.
				FieldSoilSamplePointsHistory fieldSoilSamplePointsHistory = new FieldSoilSamplePointsHistory(revision.DBInfo, syncObject.FieldSoilSamplePointsHistoryID);
				fieldSoilSamplePointsHistory.FieldID = syncObject.FieldID;
				fieldSoilSamplePointsHistory.ContactID = syncObject.ContactID;
				fieldSoilSamplePointsHistory.Operation = syncObject.Operation;
				fieldSoilSamplePointsHistory.TimeStampTicks = syncObject.TimeStampTicks;
				// The ID is assigned after loading so that a row missing locally is still saved
				// under the server's ID.
				fieldSoilSamplePointsHistory.FieldSoilSamplePointsHistoryID = syncObject.FieldSoilSamplePointsHistoryID;
				// The deleted state comes from the revision, not from the object data.
				fieldSoilSamplePointsHistory.Deleted = revision.Deleted;
				var databaseRevision = revision.ToDatabaseRevision(syncObject.FieldSoilSamplePointsHistoryID, fieldSoilSamplePointsHistory);
				// Saves with the database revision built from this incoming revision.
				fieldSoilSamplePointsHistory.Save(databaseRevision);
				processRevisionResult.Success = true;
			}
			catch (Exception ex) {
				// The exception text goes only into ErrorMessage on this path; this overload does
				// not log.
				processRevisionResult.Success = false;
				processRevisionResult.ErrorMessage = "Obj_FieldSoilSamplePointsHistory_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return processRevisionResult;
		}

		/// <summary>
		/// Add/replace an item in the database using the contents of the Revision object
		/// transfered from the server. 
		/// </summary> 
		/// <param name="revision">Revision object holding the JSON for the object</param> 
		/// <returns>status of the revision insert</returns> 
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) {
			ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
			try {
				var syncObject = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldSoilSamplePointsHistory_V1>(revision.ObjectData);
				// The fast row is not loaded from the database; every field comes from the sync
				// object and is written later with INSERT OR REPLACE.
				FieldSoilSamplePointsHistory_FastUpdate fieldSoilSamplePointsHistory = new FieldSoilSamplePointsHistory_FastUpdate();
				fieldSoilSamplePointsHistory.FieldID = syncObject.FieldID;
				fieldSoilSamplePointsHistory.ContactID = syncObject.ContactID;
				fieldSoilSamplePointsHistory.Operation = syncObject.Operation;
				fieldSoilSamplePointsHistory.TimeStampTicks = syncObject.TimeStampTicks;
				fieldSoilSamplePointsHistory.FieldSoilSamplePointsHistoryID = syncObject.FieldSoilSamplePointsHistoryID;
				fieldSoilSamplePointsHistory.Deleted = revision.Deleted;
				var databaseRevision = revision.ToDatabaseRevisionFast(syncObject.FieldSoilSamplePointsHistoryID, fieldSoilSamplePointsHistory.TableName);
				// The data row is queued before its revision row; the batch is written later,
				// outside this method.
				FastUpdates.Add(fieldSoilSamplePointsHistory);
				FastUpdates.Add(databaseRevision);
				processRevisionResult.Success = true;
			}
			catch (Exception ex) {
				processRevisionResult.Success = false;
				processRevisionResult.ErrorMessage = "Obj_FieldSoilSamplePointsHistory_V1_Factory.ProcessRevision Failed: " + ex.ToString();
				// Unlike the direct overload, failures here are also logged.
				_logger.LogError(ex.ToString());
			}
			return processRevisionResult;
		}
	}
#endregion
}
