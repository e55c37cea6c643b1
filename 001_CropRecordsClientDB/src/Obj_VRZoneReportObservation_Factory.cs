/*
 * Turns a received zone report observation revision into local database writes. The outer factory
 * carries the received-object name "vrzonereportobservation" and implements IObj_Factory. It
 * forwards each call to the V1 factory's FastUpdates overload. That overload deserializes the
 * revision's JSON into a fast-update row and appends the row and a revision row to the caller's
 * list for a later batch write. The other V1 overload loads the row and saves it at once. Both V1
 * overloads catch every exception, log it and report Success false instead of throwing.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using NLog;
using Scrutor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Channels;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Received("vrzonereportobservation")]
	[SRDISingleton]
	internal class Obj_VRZoneReportObservation_Factory:IObj_Factory
	{

		/// <summary>
		/// Set once by the constructor; every revision this factory receives is handed to it.
		/// </summary>
		Obj_VRZoneReportObservation_V1_Factory v1Factory = null;
		public Obj_VRZoneReportObservation_Factory(Obj_VRZoneReportObservation_V1_Factory obj_VRZoneReportObservation_V1_Factory)
		{
			v1Factory = obj_VRZoneReportObservation_V1_Factory;
		}
		/// <summary>
		/// The list is shared with the caller, so rows appended by the V1 factory end up in the
		/// caller's batch.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}
	[SRDISingleton]
	internal class Obj_VRZoneReportObservation_V1_Factory
	{
		ILogger<Obj_VRZoneReportObservation_V1_Factory> logger = null;
		public Obj_VRZoneReportObservation_V1_Factory(ILogger<Obj_VRZoneReportObservation_V1_Factory> logger)
		{
			this.logger = logger;
		}
		/// <summary>
		/// Writes straight to the database: the row is built from DBInfo and the incoming ID, its
		/// fields are overwritten, and it is saved with a Revision made from the remote one.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			try
			{
				//Deserialize the object
				Obj_VRZoneReportObservation_V1 sync_vrzonereportobservation_v1 = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_VRZoneReportObservation_V1>(revision.ObjectData);
				VRZoneReportObservation vrzonereportobservation = new VRZoneReportObservation(revision.DBInfo, sync_vrzonereportobservation_v1.VRZoneReportObservationID);
				vrzonereportobservation.VRZoneReportObservationID = sync_vrzonereportobservation_v1.VRZoneReportObservationID;
				// On a deleted revision only the ID and the Deleted flag are set, so the other
				// columns keep whatever the constructor gave the object.
				if (!revision.Deleted)
				{
					vrzonereportobservation.VRZoneReportID = sync_vrzonereportobservation_v1.VRZoneReportID;
					vrzonereportobservation.FieldID = sync_vrzonereportobservation_v1.FieldID;
					vrzonereportobservation.CropPlantingID = sync_vrzonereportobservation_v1.CropPlantingID;
					vrzonereportobservation.VRZoneObservationID = sync_vrzonereportobservation_v1.VRZoneObservationID;
				}
				vrzonereportobservation.Deleted=revision.Deleted;
				// The revision is built for the same ID and row object that are saved next, which
				// ties the stored revision to this row.
				Revision revisionFromRemote = revision.ToDatabaseRevision(sync_vrzonereportobservation_v1.VRZoneReportObservationID, vrzonereportobservation);
				vrzonereportobservation.Save(revisionFromRemote);

				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Success = false;
				// The full exception text, stack included, goes into the result so the caller can
				// report it.
				result.ErrorMessage = "Obj_VRZoneReportObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
				logger.LogError(ex.ToString());
			}
			return result;
		}
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			try
			{
				//Deserialize the object
				Obj_VRZoneReportObservation_V1 sync_VRZoneReportObservation_v1 = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_VRZoneReportObservation_V1>(revision.ObjectData);
				// No database access happens here; the row is a plain object written later from
				// the FastUpdates list.
				VRZoneReportObservation_FastUpdate vrzonereportobservation = new VRZoneReportObservation_FastUpdate();
				vrzonereportobservation.VRZoneReportObservationID = sync_VRZoneReportObservation_v1.VRZoneReportObservationID;
				if (!revision.Deleted)
				{
					vrzonereportobservation.VRZoneReportID = sync_VRZoneReportObservation_v1.VRZoneReportID;
					vrzonereportobservation.FieldID = sync_VRZoneReportObservation_v1.FieldID;
					vrzonereportobservation.CropPlantingID = sync_VRZoneReportObservation_v1.CropPlantingID;
					vrzonereportobservation.VRZoneObservationID = sync_VRZoneReportObservation_v1.VRZoneObservationID;
				}
				vrzonereportobservation.Deleted = revision.Deleted;
				// The revision row is keyed by the observation ID and the row's own table name, so
				// it points at the row appended just below.
				Revision_FastUpdate revisionFromRemote = revision.ToDatabaseRevisionFast(sync_VRZoneReportObservation_v1.VRZoneReportObservationID, vrzonereportobservation.TableName);
				// The data row is added before its revision row, and both are added only when
				// nothing above threw.
				FastUpdates.Add(vrzonereportobservation);
				FastUpdates.Add(revisionFromRemote);
				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Success = false;
				result.ErrorMessage = "Obj_VRZoneReportObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
				logger.LogError(ex.ToString());
			}
			return result;
		}
	}
}
