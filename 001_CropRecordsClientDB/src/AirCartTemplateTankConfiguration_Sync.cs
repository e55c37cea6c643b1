/*
 * Moves tank-configuration rows through synchronization. For outgoing data, the _Sync class loads
 * a row by a revision's RowID and copies it into an Obj_AirCartTemplateTankConfiguration_V1
 * payload. For incoming data, the received-revision factory passes each revision to the V1
 * factory, which deserializes the JSON payload and either saves it through the full row class or
 * queues a FastUpdate object together with a revision record. The FastUpdate object writes its
 * public fields with a parameterized INSERT OR REPLACE command kept on a shared
 * CommandWrapperSQLite, so many rows can reuse a single prepared command.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	/// <summary>
	/// A field-only copy of a row that does no database reads of its own. Its values are written
	/// only when FastInsert2 runs.
	/// </summary>
	public class AirCartTemplateTankConfiguration_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, System.IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
	{
		public Guid AirCartTemplateTankConfigurationID = System.Guid.Empty;
		public Guid AirCartTemplateID = System.Guid.Empty;
		public string Description = "";
		public double Tank1Size;
		public double Tank2Size;
		public double Tank3Size;
		public double Tank4Size;
		public double Tank5Size;
		public bool Obsolete;
		public string TankSizeUnits = "";
		public bool Deleted;

		public AirCartTemplateTankConfiguration_FastUpdate() { }

		/// <summary>
		/// The same table name is passed to ToDatabaseRevisionFast and drives CompareTo.
		/// </summary>
		private string _TableName = "aircarttemplatetankconfigurations";
		public Guid UniqueRowID => AirCartTemplateTankConfigurationID;

		public string TableName
		{
			get { return _TableName; }
			set { _TableName = value; }
		}

		/// <summary>
		/// Writes this object as one row. With ReuseCommand false, it rebuilds the shared command
		/// and its eleven parameters; with ReuseCommand true, it only refreshes the parameter
		/// values on the existing command and executes it.
		/// </summary>
		public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			// A direct cast, so a wrapper of any other type throws InvalidCastException.
			CommandWrapperSQLite w = (CommandWrapperSQLite)commandWrapper;

			System.Data.SQLite.SQLiteCommand Cmd1 = w.Cmd1;

			// The old command is disposed before a new one is created on the wrapper's connection,
			// so only one command object stays live in Cmd1.
			if (ReuseCommand == false)
			{
				if (w.Cmd1 == null)
				{
					w.Cmd1 = w.Connection.CreateCommand();
				}
				else
				{
					w.Cmd1.Dispose();
					w.Cmd1 = w.Connection.CreateCommand();
				}
				Cmd1 = w.Cmd1;
				Cmd1.Parameters.Clear();
				// On a uniqueness conflict, SQLite removes the conflicting row and inserts this
				// one, so a row that is already present is overwritten instead of causing an
				// error.
				var strSQL = "INSERT OR REPLACE INTO aircarttemplatetankconfigurations (aircarttemplatetankconfigurationid,obsolete,aircarttemplateid,description,tank1size,tank2size,tank3size,tank4size,tank5size,tanksizeunits,deleted) VALUES (@aircarttemplatetankconfigurationid,@obsolete,@aircarttemplateid,@description,@tank1size,@tank2size,@tank3size,@tank4size,@tank5size,@tanksizeunits,@deleted);";
				Cmd1.CommandText = strSQL;

				var sqLiteParameter = Cmd1.CreateParameter();
				var sqLiteParameter1 = Cmd1.CreateParameter();
				var sqLiteParameter2 = Cmd1.CreateParameter();
				var sqLiteParameter3 = Cmd1.CreateParameter();
				var sqLiteParameter4 = Cmd1.CreateParameter();
				var sqLiteParameter5 = Cmd1.CreateParameter();
				var sqLiteParameter6 = Cmd1.CreateParameter();
				var sqLiteParameter7 = Cmd1.CreateParameter();
				var sqLiteParameter8 = Cmd1.CreateParameter();
				var sqLiteParameter9 = Cmd1.CreateParameter();
				var sqLiteParameter10 = Cmd1.CreateParameter();
				// The creation order fixes the parameter indexes 0 to 10; the value assignments
				// below address parameters by index, so both lists must stay in the same order.
				sqLiteParameter.ParameterName = "@aircarttemplatetankconfigurationid";
				sqLiteParameter1.ParameterName = "@obsolete";
				sqLiteParameter2.ParameterName = "@aircarttemplateid";
				sqLiteParameter3.ParameterName = "@description";
				sqLiteParameter4.ParameterName = "@tank1size";
				sqLiteParameter5.ParameterName = "@tank2size";
				sqLiteParameter6.ParameterName = "@tank3size";
				sqLiteParameter7.ParameterName = "@tank4size";
				sqLiteParameter8.ParameterName = "@tank5size";
				sqLiteParameter9.ParameterName = "@tanksizeunits";
				sqLiteParameter10.ParameterName = "@deleted";
				Cmd1.Parameters.Add(sqLiteParameter);
				Cmd1.Parameters.Add(sqLiteParameter1);
				Cmd1.Parameters.Add(sqLiteParameter2);
				Cmd1.Parameters.Add(sqLiteParameter3);
				Cmd1.Parameters.Add(sqLiteParameter4);
				Cmd1.Parameters.Add(sqLiteParameter5);
				Cmd1.Parameters.Add(sqLiteParameter6);
				Cmd1.Parameters.Add(sqLiteParameter7);
				Cmd1.Parameters.Add(sqLiteParameter8);
				Cmd1.Parameters.Add(sqLiteParameter9);
				Cmd1.Parameters.Add(sqLiteParameter10);
			}

			// With ReuseCommand true, Cmd1 must already hold this table's eleven-parameter command
			// from an earlier call with false. A null Cmd1 throws NullReferenceException, and a
			// command built for another table receives values under the wrong names.
			Cmd1.Parameters[0].Value = this.AirCartTemplateTankConfigurationID;
			// Flags are written as 0/1 longs, the same encoding the full row class uses.
			long xx = this.Obsolete == true ? 1 : 0;
			Cmd1.Parameters[1].Value = xx;
			Cmd1.Parameters[2].Value = this.AirCartTemplateID;
			Cmd1.Parameters[3].Value = this.Description;
			Cmd1.Parameters[4].Value = this.Tank1Size;
			Cmd1.Parameters[5].Value = this.Tank2Size;
			Cmd1.Parameters[6].Value = this.Tank3Size;
			Cmd1.Parameters[7].Value = this.Tank4Size;
			Cmd1.Parameters[8].Value = this.Tank5Size;
			Cmd1.Parameters[9].Value = this.TankSizeUnits;
			long xy = this.Deleted == true ? 1 : 0;
			Cmd1.Parameters[10].Value = xy;

			Cmd1.ExecuteNonQuery();
		}


		
		/// <summary>
		/// Compares only table names, using the logical string comparer. Two rows of the same table
		/// therefore compare as 0, and a sort places them next to each other.
		/// </summary>
		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}		
	}

	/// <summary>
	/// Carries both the configuration ID and its parent template ID, the same pair the Changed
	/// events report.
	/// </summary>
	public class AirCartTemplateTankConfiguration_EventArgs : CR_EventArgs
	{
		public Guid AirCartTemplateID = Guid.Empty;
		public Guid AirCartTemplateTankConfigurationID = Guid.Empty;
	}

	/// <summary>
	/// The attribute ties this class to the plural table name. LatestVersion 1 corresponds to the
	/// only payload class here, the V1 object.
	/// </summary>
	[Attribute_SyncObjectName_Revision("aircarttemplatetankconfigurations")]
	public class AirCartTemplateTankConfiguration_Sync : IObj_Sync
	{
		public AirCartTemplateTankConfiguration_Sync()
		{
			this.ObjectName = "aircarttemplatetankconfiguration";
			this.ObjectNamePlural = "aircarttemplatetankconfigurations";
			this.LatestVersion = 1;
		}

		/// <summary>
		/// The ID is set again because Load leaves it as Guid.Empty when no row is found, and the
		/// payload must still carry the revision's RowID.
		/// </summary>
		override protected object GetSyncObject(Revision revision)
		{
			AirCartTemplateTankConfiguration aircarttemplatetankconfiguration = new AirCartTemplateTankConfiguration(revision.DBInfo, revision.RowID);
			aircarttemplatetankconfiguration.AirCartTemplateTankConfigurationID = revision.RowID;
			return this.ToSyncObject(aircarttemplatetankconfiguration, revision);
		}

		/// <summary>
		/// Builds a V1 payload from a loaded row. When either the row or the revision is marked
		/// deleted, only the ID is copied and every other payload field keeps its default.
		/// </summary>
		public object ToSyncObject(AirCartTemplateTankConfiguration aircarttemplatetankconfiguration, Revision revision)
		{
			object ret = null;

			// Any exception thrown while the payload is being built is discarded, and null is
			// returned.
			try
			{
				var aircarttemplatetankconfigurationv1 = new Obj_AirCartTemplateTankConfiguration_V1();
				aircarttemplatetankconfigurationv1.AirCartTemplateTankConfigurationID = aircarttemplatetankconfiguration.AirCartTemplateTankConfigurationID;

				if ((aircarttemplatetankconfiguration.Deleted == false) && (revision.Deleted == false))
				{
					aircarttemplatetankconfigurationv1.AirCartTemplateTankConfigurationID = aircarttemplatetankconfiguration.AirCartTemplateTankConfigurationID;
					aircarttemplatetankconfigurationv1.AirCartTemplateID = aircarttemplatetankconfiguration.AirCartTemplateID;
					aircarttemplatetankconfigurationv1.Description = aircarttemplatetankconfiguration.Description;
					aircarttemplatetankconfigurationv1.Tank1Size = aircarttemplatetankconfiguration.Tank1Size;
					aircarttemplatetankconfigurationv1.Tank2Size = aircarttemplatetankconfiguration.Tank2Size;
					aircarttemplatetankconfigurationv1.Tank3Size = aircarttemplatetankconfiguration.Tank3Size;
					aircarttemplatetankconfigurationv1.Tank4Size = aircarttemplatetankconfiguration.Tank4Size;
					aircarttemplatetankconfigurationv1.Tank5Size = aircarttemplatetankconfiguration.Tank5Size;
					aircarttemplatetankconfigurationv1.TankSizeUnits = aircarttemplatetankconfiguration.TankSizeUnits;
					aircarttemplatetankconfigurationv1.Obsolete = aircarttemplatetankconfiguration.Obsolete;
				}

				ret = aircarttemplatetankconfigurationv1;
			}
			catch
			{
			}
			return ret;
		}
	}

	#region Factory

	/// <summary>
	/// Registered under the singular object name for received revisions. It only forwards to the
	/// injected V1 factory.
	/// </summary>
	[Attribute_SyncObjectName_Received("aircarttemplatetankconfiguration")]
	[CropRecordsPCL.SRDISingleton]
	internal class Obj_AirCartTemplateTankConfiguration_Factory : IObj_Factory
	{
		private readonly Obj_AirCartTemplateTankConfiguration_V1_Factory aas;
		public Obj_AirCartTemplateTankConfiguration_Factory(
			Obj_AirCartTemplateTankConfiguration_V1_Factory obj_AirCartTemplateTankConfiguration_V1_Factory)
		{
			aas = obj_AirCartTemplateTankConfiguration_V1_Factory;
		}

		/// <summary>
		/// Always takes the fast, queued path and never writes to the database directly.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			return aas.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}

	#region Versions

	#region v1

	[CropRecordsPCL.SRDISingleton]
	class Obj_AirCartTemplateTankConfiguration_V1_Factory
	{
		/// <summary>
		/// Loads any existing row, overwrites every field from the payload, and saves through
		/// Save(rev), which calls SaveObject(false), so NewRevision is not called while applying
		/// the received data.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			var aircarttemplatetankconfigurationobject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_AirCartTemplateTankConfiguration_V1>(revision.ObjectData);
			var aircarttemplatetankconfiguration = new AirCartTemplateTankConfiguration(revision.DBInfo, aircarttemplatetankconfigurationobject.AirCartTemplateTankConfigurationID);
			aircarttemplatetankconfiguration.AirCartTemplateTankConfigurationID = aircarttemplatetankconfigurationobject.AirCartTemplateTankConfigurationID;
			aircarttemplatetankconfiguration.AirCartTemplateID = aircarttemplatetankconfigurationobject.AirCartTemplateID;
			aircarttemplatetankconfiguration.Tank1Size = aircarttemplatetankconfigurationobject.Tank1Size;
			aircarttemplatetankconfiguration.Tank2Size = aircarttemplatetankconfigurationobject.Tank2Size;
			aircarttemplatetankconfiguration.Tank3Size = aircarttemplatetankconfigurationobject.Tank3Size;
			aircarttemplatetankconfiguration.Tank4Size = aircarttemplatetankconfigurationobject.Tank4Size;
			aircarttemplatetankconfiguration.Tank5Size = aircarttemplatetankconfigurationobject.Tank5Size;
			aircarttemplatetankconfiguration.TankSizeUnits = aircarttemplatetankconfigurationobject.TankSizeUnits;
			aircarttemplatetankconfiguration.Description = aircarttemplatetankconfigurationobject.Description;
			aircarttemplatetankconfiguration.Obsolete = aircarttemplatetankconfigurationobject.Obsolete;
			// The deleted state comes from the revision envelope, not from the payload object.
			aircarttemplatetankconfiguration.Deleted = revision.Deleted;
			var rev = revision.ToDatabaseRevision(aircarttemplatetankconfigurationobject.AirCartTemplateTankConfigurationID, aircarttemplatetankconfiguration);
			aircarttemplatetankconfiguration.Save(rev);

			return result;
		}

		/// <summary>
		/// Writes nothing itself. It appends the row object and then its revision record to
		/// FastUpdates, in that order, for the caller to write.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			var aircarttemplatetankconfigurationobject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_AirCartTemplateTankConfiguration_V1>(revision.ObjectData);
			var aircarttemplatetankconfiguration = new AirCartTemplateTankConfiguration_FastUpdate();
			aircarttemplatetankconfiguration.AirCartTemplateTankConfigurationID = aircarttemplatetankconfigurationobject.AirCartTemplateTankConfigurationID;
			aircarttemplatetankconfiguration.AirCartTemplateID = aircarttemplatetankconfigurationobject.AirCartTemplateID;
			aircarttemplatetankconfiguration.Tank1Size = aircarttemplatetankconfigurationobject.Tank1Size;
			aircarttemplatetankconfiguration.Tank2Size = aircarttemplatetankconfigurationobject.Tank2Size;
			aircarttemplatetankconfiguration.Tank3Size = aircarttemplatetankconfigurationobject.Tank3Size;
			aircarttemplatetankconfiguration.Tank4Size = aircarttemplatetankconfigurationobject.Tank4Size;
			aircarttemplatetankconfiguration.Tank5Size = aircarttemplatetankconfigurationobject.Tank5Size;
			aircarttemplatetankconfiguration.TankSizeUnits = aircarttemplatetankconfigurationobject.TankSizeUnits;
			aircarttemplatetankconfiguration.Description = aircarttemplatetankconfigurationobject.Description;
			aircarttemplatetankconfiguration.Obsolete = aircarttemplatetankconfigurationobject.Obsolete;
			aircarttemplatetankconfiguration.Deleted = revision.Deleted;
			// Receives the FastUpdate object's table name, which is the same name CompareTo uses.
			var rev = revision.ToDatabaseRevisionFast(aircarttemplatetankconfigurationobject.AirCartTemplateTankConfigurationID, aircarttemplatetankconfiguration.TableName);
			FastUpdates.Add(aircarttemplatetankconfiguration);
			FastUpdates.Add(rev);

			return result;
		}
	}

	#endregion

	#endregion

	#endregion
}
