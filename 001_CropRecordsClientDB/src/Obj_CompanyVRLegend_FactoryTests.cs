/*
 * Applies incoming companyvrlegend revisions. The outer factory is tagged with that received
 * object name and forwards the FastUpdates overload to the V1 factory it is given. The V1 factory
 * deserializes the revision's JSON into the V1 sync object. It then either saves a CompanyVRLegend
 * with its revision at once or appends fast-update entries to the caller's list. Both paths report
 * success, or the exception text, in a ProcessRevisionResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Received("companyvrlegend")]
	[CropRecordsPCL.SRDISingleton]
	class Obj_CompanyVRLegend_Factory : IObj_Factory
	{
		private Obj_CompanyVRLegend_V1_Factory obj_CompanyVRLegend_V1_Factory;
		/// <summary>
		/// Stores the V1 factory passed in; all processing is delegated to it.
		/// </summary>
		public Obj_CompanyVRLegend_Factory(
			Obj_CompanyVRLegend_V1_Factory obj_CompanyVRLegend_V1_Factory
		) {
			this.obj_CompanyVRLegend_V1_Factory = obj_CompanyVRLegend_V1_Factory;
		}

		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{ return obj_CompanyVRLegend_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates); }
	}

	[CropRecordsPCL.SRDISingleton]
	internal class Obj_CompanyVRLegend_V1_Factory
	{
		/// <summary>
		/// Writes straight to the database. Copies the JSON fields onto a CompanyVRLegend, takes
		/// Deleted from the revision rather than the JSON, and saves the legend with the converted
		/// revision.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			var ret_boss = new ProcessRevisionResult();

			try{
				var jsonObj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyVRLegend_V1>(revision.ObjectData);

				// Create and modify companyvrlegend with the incoming object
				var companyvrlegend = new CompanyVRLegend(revision.DBInfo, jsonObj.CompanyVRLegendID);
				companyvrlegend.CompanyVRLegendID = jsonObj.CompanyVRLegendID;
				companyvrlegend.CompanyID = jsonObj.CompanyID;
				companyvrlegend.LegendData = jsonObj.LegendData;
				companyvrlegend.Deleted = revision.Deleted;

				Revision revisionToAdd = revision.ToDatabaseRevision(jsonObj.CompanyVRLegendID, companyvrlegend);
				companyvrlegend.Save(revisionToAdd);

				ret_boss.Success = true;
			}catch(Exception ex)
			{
				ret_boss.Success = false;
				// ex.ToString includes the exception type and stack trace, not just the message.
				ret_boss.ErrorMessage = "Obj_CompanyVRLegend_V1_Factory.ProcessRevision Failed: "+ex.ToString();
			}
			
			return ret_boss;
		}


		/// <summary>
		/// Writes nothing itself: it appends the row and then its revision to FastUpdates, giving
		/// two entries per successful call. Both Adds come after every conversion, so a failure in
		/// deserializing or converting appends nothing.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			var ret_boss = new ProcessRevisionResult();

			try
			{
				var jsonObj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyVRLegend_V1>(revision.ObjectData);

				var companyvrlegend = new CompanyVRLegend_FastUpdate();
				companyvrlegend.CompanyVRLegendID = jsonObj.CompanyVRLegendID;
				companyvrlegend.CompanyID = jsonObj.CompanyID;
				companyvrlegend.LegendData = jsonObj.LegendData;
				companyvrlegend.Deleted = revision.Deleted;

				Revision_FastUpdate revisionToAdd = revision.ToDatabaseRevisionFast(jsonObj.CompanyVRLegendID, companyvrlegend.TableName);
				FastUpdates.Add(companyvrlegend);
				FastUpdates.Add(revisionToAdd);

				ret_boss.Success = true;
			}
			catch (Exception ex)
			{
				ret_boss.Success = false;
				ret_boss.ErrorMessage = "Obj_CompanyVRLegend_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}

			return ret_boss;
		}
	}
}
