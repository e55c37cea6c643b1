/*
 * Sync support for field land locations. FieldLandLocation_FastUpdate holds one row's values and
 * writes them with INSERT OR REPLACE through the SQLite command held in a command wrapper.
 * FieldLandLocation_Sync turns a stored FieldLandLocation into an Obj_FieldLandLocation_V1 payload
 * for outgoing revisions. The factories handle received revisions: they deserialize the JSON
 * payload and then either save a FieldLandLocation at once or append a FastUpdate row and its
 * database revision to a caller's list for a later batched write. Obj_FieldLandLocation_Factory is
 * registered for received "fieldlandlocation" objects and always takes the batched path.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	/// <summary>
	/// A bag of values for one fieldlandlocations row. Strings default to empty and coordinates to
	/// zero, so any value left unset is written as one of those defaults.
	/// </summary>
	public class FieldLandLocation_FastUpdate : IBaseRow_FastUpdate,IComparable<IBaseRow_FastUpdate>
	{
		public Guid FieldLandLocationID = Guid.Empty;
		public Guid FieldID = Guid.Empty;
		public string LandLocation = "";
		public string Country = "";
		public string State = "";
		public string City = "";
		public string Shape = "";

		public double CenterLat;
		public double CenterLon;
		public double MinLat;
		public double MaxLat;
		public double MinLon;
		public double MaxLon;

		/// <summary>
		/// Exposes FieldLandLocationID as the row key through the interface, so code holding only
		/// an IBaseRow_FastUpdate can tell rows apart.
		/// </summary>
		public Guid UniqueRowID
		{
			get { return FieldLandLocationID; }
		}

		public bool Deleted;

		/// <summary>
		/// The INSERT text in FastInsert2 names fieldlandlocations directly. Changing this value
		/// therefore affects sorting in CompareTo and the table name given to the revision, but not
		/// the table FastInsert2 writes to.
		/// </summary>
		private string _TableName = "fieldlandlocations";
		public string TableName {
			get { return _TableName ; }
			set { _TableName = value; }
		}

		/// <summary>
		/// When ReuseCommand is false, this replaces the wrapper's Cmd1 with a new command on the
		/// wrapper's connection, sets the upsert text and adds 14 parameters in column order. When
		/// it is true, the existing Cmd1 is used unchanged, so an earlier call with false must
		/// already have given it this statement and parameter layout.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite commandSQLiteWrapper = (CommandWrapperSQLite) commandWrapper;


			SQLiteCommand dbcmd = commandSQLiteWrapper.Cmd1;
			if (!ReuseCommand)
			{
				if (commandSQLiteWrapper.Cmd1 == null)
				{
					commandSQLiteWrapper.Cmd1 = commandSQLiteWrapper.Connection.CreateCommand();
				}
				else
				{
					// The old command is disposed before a new one takes its place in the wrapper,
					// so its resources are not left holding on to the connection.
					commandSQLiteWrapper.Cmd1.Dispose();
					commandSQLiteWrapper.Cmd1 = commandSQLiteWrapper.Connection.CreateCommand();
				}
				dbcmd = commandSQLiteWrapper.Cmd1;

				dbcmd.Parameters.Clear();
				var cmdText = "INSERT OR REPLACE INTO fieldlandlocations (fieldlandlocationid,deleted,fieldid,landlocation,country,state,city,shape,centerlat,centerlon,minlat,maxlat,minlon,maxlon) VALUES (@fieldlandlocationid,@deleted,@fieldid,@landlocation,@country,@state,@city,@shape,@centerlat,@centerlon,@minlat,@maxlat,@minlon,@maxlon);";
				dbcmd.CommandText = cmdText;

				var param01 = dbcmd.CreateParameter();
				var param02 = dbcmd.CreateParameter();
				var param03 = dbcmd.CreateParameter();
				var param04 = dbcmd.CreateParameter();
				var param05 = dbcmd.CreateParameter();
				var param06 = dbcmd.CreateParameter();
				var param07 = dbcmd.CreateParameter();
				var param08 = dbcmd.CreateParameter();
				var param09 = dbcmd.CreateParameter();
				var param10 = dbcmd.CreateParameter();
				var param11 = dbcmd.CreateParameter();
				var param12 = dbcmd.CreateParameter();
				var param13 = dbcmd.CreateParameter();
				var param14 = dbcmd.CreateParameter();
				param01.ParameterName = "@fieldlandlocationid";
				param02.ParameterName = "@deleted";
				param03.ParameterName = "@fieldid";
				param04.ParameterName = "@landlocation";
				param05.ParameterName = "@country";
				param06.ParameterName = "@state";
				param07.ParameterName = "@city";
				param08.ParameterName = "@shape";
				param09.ParameterName = "@centerlat";
				param10.ParameterName = "@centerlon";
				param11.ParameterName = "@minlat";
				param12.ParameterName = "@maxlat";
				param13.ParameterName = "@minlon";
				param14.ParameterName = "@maxlon";
				dbcmd.Parameters.Add(param01);
				dbcmd.Parameters.Add(param02);
				dbcmd.Parameters.Add(param03);
				dbcmd.Parameters.Add(param04);
				dbcmd.Parameters.Add(param05);
				dbcmd.Parameters.Add(param06);
				dbcmd.Parameters.Add(param07);
				dbcmd.Parameters.Add(param08);
				dbcmd.Parameters.Add(param09);
				dbcmd.Parameters.Add(param10);
				dbcmd.Parameters.Add(param11);
				dbcmd.Parameters.Add(param12);
				dbcmd.Parameters.Add(param13);
				dbcmd.Parameters.Add(param14);
			}

			// Values are bound by index, so positions 0 to 13 must stay in the same order as the
			// parameters added above.
			dbcmd.Parameters[0].Value = FieldLandLocationID;
			// Deleted is stored as an integer: 1 for true and 0 for false.
			long deletedValue = ((this.Deleted) ? 1 : 0);
			dbcmd.Parameters[1].Value = deletedValue;
			dbcmd.Parameters[2].Value = FieldID;
			dbcmd.Parameters[3].Value = LandLocation;
			dbcmd.Parameters[4].Value = Country;
			dbcmd.Parameters[5].Value = State;
			dbcmd.Parameters[6].Value = City;
			dbcmd.Parameters[7].Value = Shape;
			dbcmd.Parameters[8].Value = CenterLat;
			dbcmd.Parameters[9].Value = CenterLon;
			dbcmd.Parameters[10].Value = MinLat;
			dbcmd.Parameters[11].Value = MaxLat;
			dbcmd.Parameters[12].Value = MinLon;
			dbcmd.Parameters[13].Value = MaxLon;
			// INSERT OR REPLACE overwrites a row that conflicts on a unique key instead of
			// failing. Replaying a revision for a row that is already stored therefore replaces
			// its values.
			dbcmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Orders rows by table name with a logical string comparison. Sorting a mixed list with
		/// this comparison puts rows for the same table next to each other.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}

	}

	[Attribute_SyncObjectName_Revision("fieldlandlocations")]
	public class FieldLandLocation_Sync : IObj_Sync
	{
		/// <summary>
		/// The plural name matches the Revision attribute and the singular name matches the
		/// factory's Received attribute. LatestVersion 1 pairs with the only payload type used
		/// here, Obj_FieldLandLocation_V1.
		/// </summary>
		public FieldLandLocation_Sync()
		{
			ObjectName = "fieldlandlocation";
			ObjectNamePlural = "fieldlandlocations";
			LatestVersion = 1;
		}

		/// <summary>
		/// FieldLandLocationID is set again after construction, so the payload carries the
		/// revision's RowID whatever the constructor left in that field.
		/// </summary>
		protected override object GetSyncObject(Revision revision)
		{
			var item = new FieldLandLocation(revision.DBInfo, revision.RowID);
			item.FieldLandLocationID = revision.RowID;
			return ToSyncObject(item, revision);
		}

		public object ToSyncObject(FieldLandLocation fieldlandlocation, Revision revision)
		{
			object o = null;
			try
			{
				var obj = new Obj_FieldLandLocation_V1();
				obj.FieldLandLocationID = fieldlandlocation.FieldLandLocationID;
				// A deleted row or a deletion revision sends only the id. Every other payload
				// field keeps its default.
				if (!fieldlandlocation.Deleted && !revision.Deleted)
				{
					obj.FieldID = fieldlandlocation.FieldID;
					obj.LandLocation = fieldlandlocation.LandLocation;
					obj.Country = fieldlandlocation.Country;
					obj.State = fieldlandlocation.State;
					obj.City = fieldlandlocation.City;
					obj.Shape = fieldlandlocation.Shape;
					obj.CenterLat = fieldlandlocation.CenterLat;
					obj.CenterLon = fieldlandlocation.CenterLon;
					obj.MinLat = fieldlandlocation.MinLat;
					obj.MaxLat = fieldlandlocation.MaxLat;
					obj.MinLon = fieldlandlocation.MinLon;
					obj.MaxLon = fieldlandlocation.MaxLon;
                }
				o = obj;
			}
			catch
			{
			}
			// If building the payload throws, o stays null and the caller receives null instead of
			// a payload.
			return o;
		}
	}

	[Attribute_SyncObjectName_Received("fieldlandlocation")]
	[CropRecordsPCL.SRDISingleton]
	internal class Obj_FieldLandLocation_Factory : IObj_Factory
	{
		private Obj_FieldLandLocation_V1_Factory _obj_FieldLandLocation_V1_Factory;

		public Obj_FieldLandLocation_Factory(Obj_FieldLandLocation_V1_Factory obj_FieldLandLocation_V1_Factory)
		{
			_obj_FieldLandLocation_V1_Factory = obj_FieldLandLocation_V1_Factory;
		}

		/// <summary>
		/// Received revisions go only through the batched overload, so the row and its revision are
		/// queued in FastUpdates rather than written here.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			return _obj_FieldLandLocation_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}

	[CropRecordsPCL.SRDISingleton]
	internal class Obj_FieldLandLocation_V1_Factory
	{
		private  ILogger<Obj_FieldLandLocation_V1_Factory> _logger;

		public Obj_FieldLandLocation_V1_Factory(ILogger<Obj_FieldLandLocation_V1_Factory> logger)
		{
			_logger = logger;
		}
		
		/// <summary>
		/// Saves at once. It deserializes the payload, copies it onto a FieldLandLocation built
		/// from the database info and id, creates a database revision tied to that item and calls
		/// Save. Any exception is logged and returned as a failed result carrying the exception
		/// text.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			var result = new ProcessRevisionResult();
			try
			{
				var obj = JsonConvert.DeserializeObject<Obj_FieldLandLocation_V1>(revision.ObjectData);
				var field = new Field(revision.DBInfo, obj.FieldID);
				var item = new FieldLandLocation(revision.DBInfo, obj.FieldLandLocationID);
				item.FieldLandLocationID = obj.FieldLandLocationID;
				if (!revision.Deleted)
                {
					//if not deleting, then set the properties.  otherwise don't bother, as it will mark as deleted as soon
					//as we set Deleted = revision.Deleted;
					item.FieldID = obj.FieldID;
					item.LandLocation = obj.LandLocation;
					item.Country = obj.Country;
					item.State = obj.State;
					item.City = obj.City;
					item.Shape = obj.Shape;
					item.CenterLat = obj.CenterLat;
					item.CenterLon = obj.CenterLon;
					item.MinLat = obj.MinLat;
					item.MaxLat = obj.MaxLat;
					item.MinLon = obj.MinLon;
					item.MaxLon = obj.MaxLon;
				}
				item.Deleted = revision.Deleted;
				var revision2 = revision.ToDatabaseRevision(obj.FieldLandLocationID, item);
				item.Save(revision2);
				result.Success = true;
			}
			catch (Exception ex)
			{
                result.Success = false;
				result.ErrorMessage = "Obj_FieldLandLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
				_logger.LogError(ex.ToString());
			}
			return result;
		}


		/// <summary>
		/// Nothing is written here. The row object and then its revision are appended to the
		/// caller's FastUpdates list. A failure is reported only through the result's Success and
		/// ErrorMessage.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			var result = new ProcessRevisionResult();
			try
			{
				var obj = JsonConvert.DeserializeObject<Obj_FieldLandLocation_V1>(revision.ObjectData);
				var field = new Field(revision.DBInfo, obj.FieldID);
				// A new FastUpdate object starts with empty strings, zero coordinates and an empty
				// FieldID. For a deletion revision, FastInsert2 writes those defaults together
				// with deleted=1 for this id, replacing any stored values.
				var item = new FieldLandLocation_FastUpdate();
				item.FieldLandLocationID = obj.FieldLandLocationID;

				if (!revision.Deleted)
                {
					//if not deleting, then set the properties.  otherwise don't bother, as it will mark as deleted as soon
					//as we set Deleted = revision.Deleted;
					item.FieldID = obj.FieldID;
					item.LandLocation = obj.LandLocation;
					item.Country = obj.Country;
					item.State = obj.State;
					item.City = obj.City;
					item.Shape = obj.Shape;
					item.CenterLat = obj.CenterLat;
					item.CenterLon = obj.CenterLon;
					item.MinLat = obj.MinLat;
					item.MaxLat = obj.MaxLat;
					item.MinLon = obj.MinLon;
					item.MaxLon = obj.MaxLon;
                }
				item.Deleted = revision.Deleted;
				var revision2 = revision.ToDatabaseRevisionFast(obj.FieldLandLocationID, item.TableName);
				// The row is added first and then its revision. Both carry the same
				// FieldLandLocationID, and the revision is labelled with item.TableName.
				FastUpdates.Add(item);
				FastUpdates.Add(revision2);
				result.Success = true;
			}
			catch (Exception ex)
			{
                result.Success = false;
				result.ErrorMessage = "Obj_FieldLandLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return result;
		}
	}
}
