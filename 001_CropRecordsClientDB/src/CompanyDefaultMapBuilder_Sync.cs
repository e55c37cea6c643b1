/*
 * Converts company default map builder rows to and from the version 1 sync payload.
 * CompanyDefaultMapBuilder_Sync loads the row named by an outgoing revision and packs it into
 * Obj_CompanyDefaultMapBuilder_V1. The factory pair takes an incoming revision's JSON and either
 * saves it at once or queues it as fast updates. The outer factory only forwards to the fast path
 * of the V1 factory that it receives through its constructor.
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
	[Attribute_SyncObjectName_Revision("companydefaultmapbuilders")]
	public class CompanyDefaultMapBuilder_Sync : IObj_Sync
	{
#pragma warning disable CS8618 // Non-nullable field must contain a value when exiting constructor. Consider declaring as nullable.
		/// <summary>
		/// Sets the names and the payload version that the base sync class works with.
		/// </summary>
		public CompanyDefaultMapBuilder_Sync()
		{
			ObjectName = "companydefaultmapbuilder";
			ObjectNamePlural = "companydefaultmapbuilders";
			LatestVersion = 1;
		}
#pragma warning restore CS8618 // Non-nullable field must contain a value when exiting constructor. Consider declaring as nullable.

		protected override object? GetSyncObject(Revision revision)
		{
			// The constructor loads the row for revision.RowID; the initializer then sets
			// CompanyID to the same id again.
			var companyDefaultMapBuilder = new CompanyDefaultMapBuilder(revision.DBInfo, revision.RowID)
			{
				CompanyID = revision.RowID
			};

			return ToSyncObject(companyDefaultMapBuilder, revision);
		}

		/// <summary>
		/// Returns the payload, or null if building it throws.
		/// </summary>
		public object? ToSyncObject(CompanyDefaultMapBuilder companyDefaultMapBuilder, Revision revision)
		{
			object? returnObject = null;
			try
			{
				var obj = new Obj_CompanyDefaultMapBuilder_V1
				{
					CompanyID = companyDefaultMapBuilder.CompanyID,
				};
				// For a deleted row or a deleted revision, only CompanyID is sent and ContactID
				// keeps its default, so a receiver can identify the row without a contact.
				if (companyDefaultMapBuilder.Deleted == false && revision.Deleted != true)
				{
					obj.CompanyID = companyDefaultMapBuilder.CompanyID;
					obj.ContactID = companyDefaultMapBuilder.ContactID;
				}
				returnObject = obj;
			}
			catch
			{ }

			return returnObject;
		}
	}

	#region Factory Classes

	[Attribute_SyncObjectName_Received("companydefaultmapbuilder")]
	[SRDISingleton]
	internal class Obj_CompanyDefaultMapBuilder_Factory : IObj_Factory
	{
		private Obj_CompanyDefaultMapBuilder_V1_Factory _Obj_CompanyDefaultMapBuilder_V1_Factory;

		/// <summary>
		/// The V1 factory comes in through the constructor, and every call is handed on to it.
		/// </summary>
		public Obj_CompanyDefaultMapBuilder_Factory(Obj_CompanyDefaultMapBuilder_V1_Factory obj_CompanyDefaultMapBuilder_V1_Factory)
		{
			_Obj_CompanyDefaultMapBuilder_V1_Factory = obj_CompanyDefaultMapBuilder_V1_Factory;
		}

		/// <summary>
		/// Only the queued (fast) path is exposed through IObj_Factory.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			return _Obj_CompanyDefaultMapBuilder_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}

	[SRDISingleton]
	internal class Obj_CompanyDefaultMapBuilder_V1_Factory
	{
		/// <summary>
		/// Applies one revision directly. It deserializes the payload, loads any existing row for
		/// the company, overwrites its contact and deleted flag, and saves without creating another
		/// revision.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			var rpr = new ProcessRevisionResult();
			try
			{
				// A payload that deserializes to null makes the next line throw, and the catch
				// below reports it as a failure.
				var obj = JsonConvert.DeserializeObject<Obj_CompanyDefaultMapBuilder_V1>(revision.ObjectData);

				var dbobj = new CompanyDefaultMapBuilder(revision.DBInfo, obj.CompanyID)
				{
					CompanyID = obj.CompanyID,
					ContactID = obj.ContactID,
					Deleted = revision.Deleted
				};
				// The database revision is built before the save and passed to Save(Revision),
				// which skips NewRevision.
				var dbrev = revision.ToDatabaseRevision(obj.CompanyID, dbobj);

				dbobj.Save(dbrev);

				rpr.Success = true;
			}
			catch (Exception ex)
			{
				// Any exception becomes a failed result with the full exception text instead of
				// propagating.
				rpr.Success = false;
				rpr.ErrorMessage = "Obj_CompanyDefaultMapBuilder_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return rpr;
		}


		/// <summary>
		/// Applies nothing here: it builds a fast-update row and its revision and appends both to
		/// FastUpdates for the caller to write later.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			var rpr = new ProcessRevisionResult();
			try
			{
				var obj = JsonConvert.DeserializeObject<Obj_CompanyDefaultMapBuilder_V1>(revision.ObjectData);

				// No existing row is loaded, so every field comes from the payload and the
				// revision.
				var dbobj = new CompanyDefaultMapBuilder_FastUpdate
				{
					CompanyID = obj.CompanyID,
					ContactID = obj.ContactID,
					Deleted = revision.Deleted,
				};
				var dbrev = revision.ToDatabaseRevisionFast(obj.CompanyID, dbobj.TableName);

				// The data row is queued before its revision entry.
				FastUpdates.Add(dbobj);
				FastUpdates.Add(dbrev);

				rpr.Success = true;
			}
			catch (Exception ex)
			{
				rpr.Success = false;
				rpr.ErrorMessage = "Obj_CompanyDefaultMapBuilder_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return rpr;
		}
	}

	#endregion Factory Classes
}
