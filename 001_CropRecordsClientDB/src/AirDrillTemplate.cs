/*
 * Represents one row of the airdrilltemplates table and keeps its columns in private fields. The
 * ID constructor loads the row, and Save and Delete write it back. Each write first records a
 * revision when asked, then reports the change through DBInfo.CREventSource when that is set.
 * Every database step opens its own SQLite connection inside a lock on typeof(DatabaseLocker).
 * Packer types are stored as a JSON array of strings and are also exposed as a list and as a
 * comma-joined string.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Text.Json;

namespace CropRecordsClientDB
{
	public class AirDrillTemplate : BaseRow, IComparable<AirDrillTemplate>, IAirDrillTemplate
	{
		/// <summary>
		/// The row key given to BaseRow. It stays empty until the object is loaded or saved.
		/// </summary>
		public override Guid RowID()
		{
			return _AirDrillTemplateID;
		}
		
		private Guid _AirDrillTemplateID = Guid.Empty;
		private string _Manufacturer = "";
		private string _Model = "";
		private string _DrillType = "";
		private string _DrillWidths = "";
		private string _DrillWidthUnit = "";
		private string _RowSpacings = "";
		private string _RowSpacingUnit = "";
		/// <summary>
		/// A JSON array of packer type names, for example ["A","B"]. An empty string means no
		/// packer types.
		/// </summary>
		private string _PackerTypesJSON = "";
		private bool _Obsolete = false;

		/// <summary>
		/// Creates an empty template for the given database. The ID stays empty until SaveObject
		/// assigns one.
		/// </summary>
		public AirDrillTemplate(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}
		/// <summary>
		/// Loads the row with this ID. If the ID is empty or no row is found, the object is left
		/// cleared with ExistsInDatabase false.
		/// </summary>
		public AirDrillTemplate(DBInfo dbinfo, System.Guid airdrilltemplateID)
		{
			init();
			DBInfo = dbinfo;
			Load(airdrilltemplateID);
		}
		
		/// <summary>
		/// Sets the table and object names held by BaseRow. Both constructors call this before
		/// anything else.
		/// </summary>
		private void init()
		{
			TableName = "airdrilltemplates";
			ObjectName = "airdrilltemplate";
		}
		/// <summary>
		/// Reads the first matching row into the fields and sets ExistsInDatabase and Deleted.
		/// Returns false and clears every field when the ID is empty or no row matches, so a failed
		/// load never keeps old values.
		/// </summary>
		private bool Load(System.Guid airdrilltemplateID)
		{
			bool success = false;

			if (airdrilltemplateID != System.Guid.Empty)
			{
				var sql = "SELECT * FROM airdrilltemplates WHERE airdrilltemplateid=@airdrilltemplateid";
				lock (typeof(DatabaseLocker))
				{
					using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();
						using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(sql, cn))
						{
							cmd.Parameters.AddWithValue("@airdrilltemplateid", airdrilltemplateID);
			
							using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								System.Data.DataTable dt = new System.Data.DataTable();
			
								da.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									var row = dt.Rows[0];
									
									_AirDrillTemplateID = airdrilltemplateID;
									_Manufacturer = row["manufacturer"].ToString();
									_Model = row["model"].ToString();
									_DrillType = row["drilltype"].ToString();
									_DrillWidths = row["drillwidths"].ToString();
									_DrillWidthUnit = row["drillwidthunit"].ToString();
									_RowSpacings = row["rowspacings"].ToString();
									_RowSpacingUnit = row["rowspacingunit"].ToString();
									_PackerTypesJSON = row["packertypesjson"].ToString();
		
									// SQLite integer columns come back as long, and any nonzero
									// value counts as true.
									long obsolete = (long)(row["obsolete"]);		
									_Obsolete = (obsolete != 0);
		
									long deleted = (long)(row["deleted"]);
									Deleted = (deleted != 0);
									ExistsInDatabase = true;
									success = true;
								}
							}
						}
						cn.Close();
					}
				}
			}
			// Reached without a row both for an empty ID and for an ID that is not found.
			if (!success)
			{
				ClearObject();
			}
			
			return success;
		}
		/// <summary>
		/// Resets every field, including the ID, to a new object's values and marks the object as
		/// neither stored nor deleted.
		/// </summary>
		private void ClearObject()
		{
			_AirDrillTemplateID = Guid.Empty;
			_Manufacturer = "";
			_Model = "";
			_DrillType = "";
			_DrillWidths = "";
			_DrillWidthUnit = "";
			_RowSpacings = "";
			_RowSpacingUnit = "";
			_PackerTypesJSON = "";
			_Obsolete = false;
			ExistsInDatabase = false;
			Deleted = false;
		}

		public Guid AirDrillTemplateID
		{
			get
			{
				return _AirDrillTemplateID;
			}
			set
			{
			_AirDrillTemplateID = value;
			}
		}
		public string Manufacturer
		{
			get
			{
				return _Manufacturer;
			}
			set
			{
			_Manufacturer = value;
			}
		}
		public string Model
		{
			get
			{
				return _Model;
			}
			set
			{
			_Model = value;
			}
		}
		public string DrillType
		{
			get
			{
				return _DrillType;
			}
			set
			{
			_DrillType = value;
			}
		}
		public string DrillWidths
		{
			get
			{
				return _DrillWidths;
			}
			set
			{
			_DrillWidths = value;
			}
		}
		public string DrillWidthUnit
		{
			get
			{
				return _DrillWidthUnit;
			}
			set
			{
			_DrillWidthUnit = value;
			}
		}
		public string RowSpacings
		{
			get
			{
				return _RowSpacings;
			}
			set
			{
			_RowSpacings = value;
			}
		}
		public string RowSpacingUnit
		{
			get
			{
				return _RowSpacingUnit;
			}
			set
			{
			_RowSpacingUnit = value;
			}
		}
		public string PackerTypesJSON
		{
			get
			{
				return _PackerTypesJSON;
			}
			set
			{
			_PackerTypesJSON = value;
			}
		}
		/// <summary>
		/// Each get deserializes a new list from PackerTypesJSON, so changes made to the returned
		/// list are not kept; assign a whole list to change it. Empty or unparsable JSON gives an
		/// empty list.
		/// </summary>
		public List<string> PackerTypesList
		{
			get
			{
				List<string> packerTypesList = new List<string>();
				if (_PackerTypesJSON != "")
				{
					try
					{
						packerTypesList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(_PackerTypesJSON);
					}
					catch
					{
						
					}
				}
				return packerTypesList;
			}
			set
			{
				// Replaces the stored JSON, so a list of "Press" and "Steel" becomes
				// ["Press","Steel"].
				_PackerTypesJSON = Newtonsoft.Json.JsonConvert.SerializeObject(value);
			}
		}
		/// <summary>
		/// The comma-joined form of PackerTypesList. For example, JSON ["A","B"] gives "A,B", and
		/// empty JSON gives an empty string.
		/// </summary>
		public string PackerTypes
		{
			get
			{
				return String.Join(",", PackerTypesList.ToArray());
			}
		}
		public bool Obsolete
		{
			get
			{
				return _Obsolete;
			}
			set
			{
			_Obsolete = value;
			}
		}
		
		
		
		
		/// <summary>
		/// Saves the object and records a new revision before writing.
		/// </summary>
		public void Save()
		{
			SaveObject(true);
		}
		/// <summary>
		/// Saves the object without recording a new revision.
		/// </summary>
		public void Save(Revision rev)
		{
			SaveObject(false);
		}
		/// <summary>
		/// A new object gets a fresh ID first, so an insert always has a key. UPDATE or INSERT is
		/// then chosen by checking whether a row with that ID exists in the table.
		/// </summary>
		public void SaveObject(bool AddRevision)
		{
			if (_AirDrillTemplateID == System.Guid.Empty)
			{
				_AirDrillTemplateID = System.Guid.NewGuid();
			}

			// Does this row currently exist?
			bool existsInDatabase = false;
			lock (typeof(DatabaseLocker))
			{
				var sql = "Select airdrilltemplateid From airdrilltemplates WHERE airdrilltemplateid = @airdrilltemplateid";

				using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
				{
					using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(sql, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@airdrilltemplateid", _AirDrillTemplateID);

						using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							System.Data.DataTable dt = new System.Data.DataTable();
							da.Fill(dt);
							if (dt != null && dt.Rows.Count > 0)
							{
								existsInDatabase = true;
							}
						}
					}
					cn.Close();
				}
			}

			// Existence is judged by the table, not by ExistsInDatabase, so a soft-deleted row
			// still counts and is updated rather than inserted again.
			if (existsInDatabase)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
		}
		/// <summary>
		/// Writes every column from the fields, including deleted, after recording a revision when
		/// AddRevision is true. It then sets ExistsInDatabase and raises an Update change event.
		/// </summary>
		private void UpdateSaved(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				var sql = "UPDATE airdrilltemplates SET manufacturer=@manufacturer,model=@model,drilltype=@drilltype,drillwidths=@drillwidths,drillwidthunit=@drillwidthunit,rowspacings=@rowspacings,rowspacingunit=@rowspacingunit,packertypesjson=@packertypesjson," + 
					"obsolete=@obsolete,deleted=@deleted " +
					 " WHERE airdrilltemplateid=@airdrilltemplateid;";
				
				using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(sql, cn))
					{
						cmd.Parameters.AddWithValue("@manufacturer", _Manufacturer);
						cmd.Parameters.AddWithValue("@model", _Model);
						cmd.Parameters.AddWithValue("@drilltype", _DrillType);
						cmd.Parameters.AddWithValue("@drillwidths", _DrillWidths);
						cmd.Parameters.AddWithValue("@drillwidthunit", _DrillWidthUnit);
						cmd.Parameters.AddWithValue("@rowspacings", _RowSpacings);
						cmd.Parameters.AddWithValue("@rowspacingunit", _RowSpacingUnit);
						cmd.Parameters.AddWithValue("@packertypesjson", _PackerTypesJSON);
						long obsolete = (_Obsolete == true) ? 1 : 0;
						cmd.Parameters.AddWithValue("@obsolete", obsolete);
						long deleted = (Deleted == true) ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", deleted);
						cmd.Parameters.AddWithValue("@airdrilltemplateid", _AirDrillTemplateID);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;

				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.AirDrillTemplate_Changed(_AirDrillTemplateID, CREventTypeVerb.Update);
				}
			}
		}
		/// <summary>
		/// Writes the same columns as UpdateSaved, but as a new row, and raises a Create event
		/// instead.
		/// </summary>
		private void InsertNew(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				var sql = "INSERT INTO airdrilltemplates (airdrilltemplateid,obsolete,manufacturer,model,drilltype,drillwidths,drillwidthunit,rowspacings,rowspacingunit,packertypesjson,deleted) " +
				 "VALUES (@airdrilltemplateid,@obsolete,@manufacturer,@model,@drilltype,@drillwidths,@drillwidthunit,@rowspacings,@rowspacingunit,@packertypesjson,@deleted);";

				using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(sql, cn))
					{
						cmd.Parameters.AddWithValue("@manufacturer", _Manufacturer);
						cmd.Parameters.AddWithValue("@model", _Model);
						cmd.Parameters.AddWithValue("@drilltype", _DrillType);
						cmd.Parameters.AddWithValue("@drillwidths", _DrillWidths);
						cmd.Parameters.AddWithValue("@drillwidthunit", _DrillWidthUnit);
						cmd.Parameters.AddWithValue("@rowspacings", _RowSpacings);
						cmd.Parameters.AddWithValue("@rowspacingunit", _RowSpacingUnit);
						cmd.Parameters.AddWithValue("@packertypesjson", _PackerTypesJSON);
						cmd.Parameters.AddWithValue("@airdrilltemplateid", _AirDrillTemplateID);
						long obsolete = (_Obsolete == true) ? 1 : 0;
						cmd.Parameters.AddWithValue("@obsolete", obsolete);
						long deleted = (Deleted == true) ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", deleted);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}

				ExistsInDatabase = true;

				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.AirDrillTemplate_Changed(_AirDrillTemplateID, CREventTypeVerb.Create);
				}
			}
		}
		
		/// <summary>
		/// Soft-deletes the row and records a deleted revision.
		/// </summary>
		public void Delete()
		{
			Delete(true);
		}
		/// <summary>
		/// Marks the row deleted=1 rather than removing it. ClearObject then wipes the in-memory
		/// fields, including the ID, which is why the ID is first kept in objectID for the Destroy
		/// event. Deleted is set to true after clearing because ClearObject resets it to false.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}

			Guid objectID = _AirDrillTemplateID;

			lock (typeof(DatabaseLocker))
			{
				var sql = "Update airdrilltemplates set deleted = 1 WHERE airdrilltemplateid=@airdrilltemplateid";
				using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
				{
					using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(sql, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@airdrilltemplateid", _AirDrillTemplateID);
						cmd.ExecuteNonQuery();
						ClearObject();
					}
					cn.Close();
				}
			}
			Deleted = true;

			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.AirDrillTemplate_Changed(objectID, CREventTypeVerb.Destroy);
			}
		}

		/// <summary>
		/// Orders by Manufacturer and, on a tie, by Model, using culture-sensitive String.Compare.
		/// For example, ("Acme","X") against ("Acme","Y") ties on manufacturer and returns a
		/// negative value from the model.
		/// </summary>
		public int CompareTo(AirDrillTemplate obj2)
		{
			int manCompare = String.Compare(this.Manufacturer, obj2.Manufacturer);
			if (manCompare != 0)
				return manCompare;
			return String.Compare(this.Model, obj2.Model);
		}
	}
}
