/*
 * Turns a received vrzoneobservation sync revision into local data in one of two ways. The first
 * ProcessRevision deserializes the revision's JSON, builds a VRZoneObservation for that ID,
 * overwrites its fields and saves it at once with a local revision. The second builds a
 * VRZoneObservation_FastUpdate and a Revision_FastUpdate and hands both back in the caller's list,
 * so the caller does the writing later. Both report failure through the returned
 * ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
	[SRDISingleton]
	internal class Obj_VRZoneObservation_V1_Factory
	{
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult ret = new ProcessRevisionResult();
			try
			{
				// If ObjectData is the JSON literal null, obj is null and the next line throws;
				// the catch below turns that into a failed result.
				Obj_VRZoneObservation_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_VRZoneObservation_V1>(revision.ObjectData);

				VRZoneObservation vrzoneobservation = new VRZoneObservation(revision.DBInfo, obj.VRZoneObservationID);

				vrzoneobservation.VRZoneObservationID = obj.VRZoneObservationID;
				vrzoneobservation.CropPlantingID = obj.CropPlantingID;
				vrzoneobservation.FieldID = obj.FieldID;
				vrzoneobservation.FileReferenceIDZone1 = obj.FileReferenceIDZone1;
				vrzoneobservation.FileReferenceIDZone2 = obj.FileReferenceIDZone2;
				vrzoneobservation.FileReferenceIDZone3 = obj.FileReferenceIDZone3;
				vrzoneobservation.FileReferenceIDZone4 = obj.FileReferenceIDZone4;
				vrzoneobservation.FileReferenceIDZone5 = obj.FileReferenceIDZone5;
				vrzoneobservation.Notes = obj.Notes;
				vrzoneobservation.FileReferenceIDField = obj.FileReferenceIDField;
				vrzoneobservation.FarmContactID = obj.FarmContactID;
				vrzoneobservation.ObservationDateTicks = obj.ObservationDateTicks;
				vrzoneobservation.FieldWorkOrderID = obj.FieldWorkOrderID;
				vrzoneobservation.FieldOperationID = obj.FieldOperationID;
				vrzoneobservation.GPSLocationID = obj.GPSLocationID;
				vrzoneobservation.Complete = obj.Complete;
				vrzoneobservation.FileRefRotZone1 = obj.FileRefRotZone1;
				vrzoneobservation.FileRefRotZone2 = obj.FileRefRotZone2;
				vrzoneobservation.FileRefRotZone3 = obj.FileRefRotZone3;
				vrzoneobservation.FileRefRotZone4 = obj.FileRefRotZone4;
				vrzoneobservation.FileRefRotZone5 = obj.FileRefRotZone5;
				vrzoneobservation.FileRefRotField = obj.FileRefRotField;
				// Deleted comes from the revision envelope, not from the JSON payload, so a delete
				// revision marks the row deleted whatever the payload holds.
				vrzoneobservation.Deleted = revision.Deleted;

				// Converts the received revision into a local Revision for this observation ID and
				// object, which Save takes as its argument.
				Revision revisionlocal = revision.ToDatabaseRevision(obj.VRZoneObservationID, vrzoneobservation);

				vrzoneobservation.Save(revisionlocal);

				ret.Success = true;
			}
			catch (Exception ex)
			{
				ret.Success = false;
				ret.ErrorMessage = "Obj_VRZoneObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}

			return ret;
		}

		/// <summary>
		/// Deferred path: nothing is written to the database here. FastUpdates only gains entries,
		/// two per successful call, for the caller to insert later in bulk.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult ret = new ProcessRevisionResult();
			try
			{
				Obj_VRZoneObservation_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_VRZoneObservation_V1>(revision.ObjectData);

				// Create a FastUpdate Object
				// instead of creating a full object lets create a "quick" object...

				VRZoneObservation_FastUpdate fastUpdate = new VRZoneObservation_FastUpdate();

				// Same field mapping as the full-object path; keep the two lists in step when an
				// observation column is added.
				fastUpdate.VRZoneObservationID = obj.VRZoneObservationID;
				fastUpdate.CropPlantingID = obj.CropPlantingID;
				fastUpdate.FieldID = obj.FieldID;
				fastUpdate.FileReferenceIDZone1 = obj.FileReferenceIDZone1;
				fastUpdate.FileReferenceIDZone2 = obj.FileReferenceIDZone2;
				fastUpdate.FileReferenceIDZone3 = obj.FileReferenceIDZone3;
				fastUpdate.FileReferenceIDZone4 = obj.FileReferenceIDZone4;
				fastUpdate.FileReferenceIDZone5 = obj.FileReferenceIDZone5;
				fastUpdate.Notes = obj.Notes;
				fastUpdate.FileReferenceIDField = obj.FileReferenceIDField;
				fastUpdate.FarmContactID = obj.FarmContactID;
				fastUpdate.ObservationDateTicks = obj.ObservationDateTicks;
				fastUpdate.FieldWorkOrderID = obj.FieldWorkOrderID;
				fastUpdate.FieldOperationID = obj.FieldOperationID;
				fastUpdate.GPSLocationID = obj.GPSLocationID;
				fastUpdate.Complete = obj.Complete;
				fastUpdate.FileRefRotZone1 = obj.FileRefRotZone1;
				fastUpdate.FileRefRotZone2 = obj.FileRefRotZone2;
				fastUpdate.FileRefRotZone3 = obj.FileRefRotZone3;
				fastUpdate.FileRefRotZone4 = obj.FileRefRotZone4;
				fastUpdate.FileRefRotZone5 = obj.FileRefRotZone5;
				fastUpdate.FileRefRotField = obj.FileRefRotField;
				fastUpdate.Deleted = revision.Deleted;

				Revision_FastUpdate revisionfast = revision.ToDatabaseRevisionFast(obj.VRZoneObservationID, fastUpdate.TableName);

				// Instead of Fast Inserting here let's return the fastupdate and the revision fastupdate
				FastUpdates.Add(fastUpdate);
				// The row goes in before its revision. Both Adds come after every field has been
				// read, so a failure in deserializing or mapping leaves FastUpdates unchanged.
				FastUpdates.Add(revisionfast);

				ret.Success = true;

			}
			catch (Exception ex)
			{
				ret.Success = false;
				ret.ErrorMessage = "Obj_VRZoneObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return ret;
		}
	}
}
