/*
 * Converts company default soil test format rows to and from the version 1 sync payload.
 * CompanyDefaultSoilTestFormat_Sync loads the row named by an outgoing revision and packs it into
 * Obj_CompanyDefaultSoilTestFormat_V1. The V1 factory reads an incoming revision's JSON and either
 * saves the row directly or queues it with its revision as fast updates. Payloads for deleted
 * revisions only carry the company id, and both factory paths take the format id only from
 * revisions that are not deleted.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("companydefaultsoiltestformats")]
	public class CompanyDefaultSoilTestFormat_Sync : IObj_Sync
	{
#pragma warning disable CS8618 // Non-nullable field must contain a value when exiting constructor. Consider declaring as nullable.
		/// <summary>
		/// Sets the names and the payload version that the base sync class works with.
		/// </summary>
		public CompanyDefaultSoilTestFormat_Sync()
		{
			ObjectName = "companydefaultsoiltestformat";
			ObjectNamePlural = "companydefaultsoiltestformats";
			LatestVersion = 1;
		}
#pragma warning restore CS8618 // Non-nullable field must contain a value when exiting constructor. Consider declaring as nullable.

		protected override object? GetSyncObject(Revision revision)
		{
			// The constructor loads the row for revision.RowID; the initializer then sets
			// CompanyID to that same id again.
			var companyDefaultSoilTestFormat = new CompanyDefaultSoilTestFormat(revision.DBInfo, revision.RowID)
			{
				CompanyID = revision.RowID
			};

			return ToSyncObject(companyDefaultSoilTestFormat, revision);
		}

		/// <summary>
		/// Returns the payload, or null if building it throws.
		/// </summary>
		public object? ToSyncObject(CompanyDefaultSoilTestFormat companyDefaultSoilTestFormat, Revision revision)
		{
			object? returnObject = null;
			try
			{
				var obj = new Obj_CompanyDefaultSoilTestFormat_V1 { CompanyID = companyDefaultSoilTestFormat.CompanyID };
				// For a deleted row or a deleted revision, only CompanyID is filled, and
				// SoilTestReportFormatID keeps its default value.
				if (companyDefaultSoilTestFormat.Deleted == false && revision.Deleted != true)
				{
					obj.CompanyID = companyDefaultSoilTestFormat.CompanyID;
					obj.SoilTestReportFormatID = companyDefaultSoilTestFormat.SoilTestReportFormatID;
				}
				returnObject = obj;
			}
			catch
			{ }

			return returnObject;
		}
	}

	#region Factory Classes

	[Attribute_SyncObjectName_Received("companydefaultsoiltestformat")]
	[SRDISingleton]
	internal class Obj_CompanyDefaultSoilTestFormat_Factory : IObj_Factory
	{
		private Obj_CompanyDefaultSoilTestFormat_V1_Factory _Obj_CompanyDefaultSoilTestFormat_V1_Factory;

		/// <summary>
		/// All work is handed on to the injected V1 factory.
		/// </summary>
		public Obj_CompanyDefaultSoilTestFormat_Factory(Obj_CompanyDefaultSoilTestFormat_V1_Factory obj_CompanyDefaultSoilTestFormat_V1_Factory)
		{
			_Obj_CompanyDefaultSoilTestFormat_V1_Factory = obj_CompanyDefaultSoilTestFormat_V1_Factory;
		}

		/// <summary>
		/// Only the queued (fast) path is reachable through IObj_Factory.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			return _Obj_CompanyDefaultSoilTestFormat_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}

	[SRDISingleton]
	internal class Obj_CompanyDefaultSoilTestFormat_V1_Factory
	{
		/// <summary>
		/// Applies one revision directly. It loads any existing row for the company, updates it
		/// from the payload, and saves without another NewRevision.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			var rpr = new ProcessRevisionResult();
			try
			{
				var obj = JsonConvert.DeserializeObject<Obj_CompanyDefaultSoilTestFormat_V1>(revision.ObjectData);

				var dbobj = new CompanyDefaultSoilTestFormat(revision.DBInfo, obj.CompanyID);
				// For a deleted revision, the format id already loaded from the database is kept,
				// because the payload carries none.
				if (revision.Deleted != true)
				{
					dbobj.SoilTestReportFormatID = obj.SoilTestReportFormatID;
				}
				dbobj.Deleted = revision.Deleted;
				// The database revision is built before the save and handed to Save(Revision),
				// which skips NewRevision.
				var dbrev = revision.ToDatabaseRevision(obj.CompanyID, dbobj);

				dbobj.Save(dbrev);

				rpr.Success = true;
			}
			catch (Exception ex)
			{
				// Any exception, including a null payload from deserialization, becomes a failed
				// result with the exception text.
				rpr.Success = false;
				rpr.ErrorMessage = "Obj_CompanyDefaultSoilTestFormat_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return rpr;
		}

		/// <summary>
		/// Writes nothing itself: it appends the row and then its revision to FastUpdates for the
		/// caller to apply later.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			var rpr = new ProcessRevisionResult();
			try
			{
				var obj = JsonConvert.DeserializeObject<Obj_CompanyDefaultSoilTestFormat_V1>(revision.ObjectData);

				var dbobj = new CompanyDefaultSoilTestFormat_FastUpdate
				{
					CompanyID = obj.CompanyID
				};
				// Nothing is loaded on this path, so for a deleted revision SoilTestReportFormatID
				// stays Guid.Empty. For example, a delete of a company whose stored format id is
				// set queues a row with an empty format id and deleted = 1.
				if (revision.Deleted != true)
				{
					dbobj.SoilTestReportFormatID = obj.SoilTestReportFormatID;
				}
				dbobj.Deleted = revision.Deleted;
				var dbrev = revision.ToDatabaseRevisionFast(obj.CompanyID, dbobj.TableName);

				// The data row is queued ahead of its revision entry.
				FastUpdates.Add(dbobj);
				FastUpdates.Add(dbrev);

				rpr.Success = true;
			}
			catch (Exception ex)
			{
				// A failure is reported in the result, and nothing is added to FastUpdates unless
				// both Add calls already ran.
				rpr.Success = false;
				rpr.ErrorMessage = "Obj_CompanyDefaultSoilTestFormat_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return rpr;
		}
	}

	#endregion Factory Classes
}
