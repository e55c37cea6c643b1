/*
 * Sync support for field maps. FieldMap_Sync turns a stored FieldMap into an Obj_FieldMap_V1
 * payload for outgoing revisions. Obj_FieldMap_Factory hands received fieldmap revisions to the
 * batched ProcessRevision of Obj_FieldMap_V1_Factory.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.Serialization.Json;
using CropRecordsPCL.Models;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("fieldmaps")]
	public class FieldMap_Sync : IObj_Sync
	{
		public FieldMap_Sync()
		{
			ObjectName = "fieldmap";
			ObjectNamePlural = "fieldmaps";
			LatestVersion = 1;
		}

		/// <summary>
		/// FieldMapID is set again because a failed Load clears it to Guid.Empty, which would
		/// otherwise put an empty id in the payload.
		/// </summary>
		protected override object GetSyncObject(Revision revision)
		{
			var item = new FieldMap(revision.DBInfo, revision.RowID);
			item.FieldMapID = revision.RowID;
			return ToSyncObject(item, revision);
		}

		public object ToSyncObject(FieldMap fieldmap, Revision revision)
		{
			object o = null;
			try
			{
				var obj = new Obj_FieldMap_V1();

				obj.FieldMapID = fieldmap.FieldMapID;
				// A deleted map or a deletion revision sends only its id.
				if (!fieldmap.Deleted && !revision.Deleted)
				{
							obj.DateCreated = fieldmap.DateCreated;
							obj.FieldID = fieldmap.FieldID;
							obj.FileReferenceID = fieldmap.FileReferenceID;
							obj.Notes = fieldmap.Notes;
                }
				o = obj;


			}
			catch
			{
			}
			// Null when building the payload threw.
			return o;
		}


	}

	[Attribute_SyncObjectName_Received("fieldmap")]
	[CropRecordsPCL.SRDISingleton]
	internal class Obj_FieldMap_Factory : IObj_Factory
	{
		private Obj_FieldMap_V1_Factory _obj_FieldMap_V1_Factory;

		public Obj_FieldMap_Factory(Obj_FieldMap_V1_Factory obj_FieldMap_V1_Factory)
		{
			_obj_FieldMap_V1_Factory = obj_FieldMap_V1_Factory;
		}

		/// <summary>
		/// Passes the FastUpdates list through by ref, so any rows the V1 factory queues end up in
		/// the caller's list.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			return _obj_FieldMap_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}
	
	
}
