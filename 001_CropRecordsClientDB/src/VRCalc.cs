/*
 * Maps one row of the vrcalcs SQLite table to a VRCalc object and back. The constructor given an
 * ID loads the row; Save and SaveObject write it by first querying whether the ID exists and then
 * running an UPDATE or an INSERT; Delete sets the deleted flag instead of removing the row. Each
 * database step opens its own connection inside lock(typeof(DatabaseLocker)), so it is serialized
 * with other code locking on that type. The overloads of Save and Delete differ in whether a
 * revision is recorded first.
 */
using System;
using System.Data;

using System.Data.SQLite;
using CropRecordsClientDB.Models.VariableRate;
using CropRecordsClientDB_Standard.Database;
using Newtonsoft.Json;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	public class VRCalc : BaseRow, CropRecordsPCL.Models.IVRCalc
	{



		public Guid VRCalcID { get; set; } = Guid.Empty;
		public Guid VariableRatePrescriptionID { get; set; } = Guid.Empty;
		public Guid FarmContactID { get; set; } = Guid.Empty;
		/// <summary>
		/// Defaults to the current UTC time in ticks; a loaded row overwrites it with the stored
		/// value.
		/// </summary>
		public long DateCreatedTicks { get; set; } = DateTime.UtcNow.Ticks;
		public string VRCalcJson { get; set; } = "";
		public string VRCalcJsonVersion { get; set; } = "";
		public Guid FarmID { get; set; } = Guid.Empty;
		public Guid FieldID { get; set; } = Guid.Empty;
		public Guid CropPlantingID { get; set; } = Guid.Empty;
		public string Description { get; set; } = "";
		public Guid VRCalcBatchID { get; set; } = Guid.Empty;

		public override Guid RowID()
		{
			return VRCalcID;
		}

		/// <summary>
		/// Each get builds a new VariableRatePrescription from DBInfo and the stored ID; setting
		/// null is ignored and leaves the ID unchanged.
		/// </summary>
		public VariableRatePrescription VariableRatePrescription
		{
			get
			{
				return new VariableRatePrescription(DBInfo, VariableRatePrescriptionID);
			}
			set
			{
				if (value != null) VariableRatePrescriptionID = value.VariableRatePrescriptionID;
			}
		}

		/// <summary>
		/// Deserializes VRCalcJson on every read and returns null when it is empty, so each read
		/// gives a fresh object and edits to it are not written back to VRCalcJson.
		/// </summary>
		public VR_Calculation VR_Calculation
		{
			get
			{
				if (VRCalcJson == "") return null;

				return JsonConvert.DeserializeObject<VR_Calculation>(VRCalcJson);
			}
		}



		public VRCalc(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}


		/// <summary>
		/// Load clears every field when the ID is empty or no row matches, so ExistsInDatabase is
		/// what tells a found row from a blank one.
		/// </summary>
		public VRCalc(DBInfo dbinfo, Guid vrcalcID)
		{
			init();
			DBInfo = dbinfo;
			Load(vrcalcID);
		}


		/// <summary>
		/// Both constructors set these BaseRow names before anything else.
		/// </summary>
		void init()
		{
			TableName = "vrcalcs";
			ObjectName = "vrcalc";
		}


		bool Load(Guid vrcalcID)
		{
			bool ret = false;
			if (vrcalcID != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string sqlstring = "SELECT * FROM vrcalcs WHERE vrcalcid=@vrcalcid";
					using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
					{
						connection.Open();
						using (SQLiteCommand selectcmd = new SQLiteCommand(sqlstring, connection))
						{
							selectcmd.Parameters.AddWithValue("@vrcalcid",vrcalcID);
							using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(selectcmd,TimingLogger))
							{
								DataTable dataTable = new DataTable();
								dataAdapter.Fill(dataTable);

								if ((dataTable != null) && (dataTable.Rows.Count > 0))
								{
									var dr = dataTable.Rows[0];
									VRCalcID = vrcalcID;
									// A NULL in any of these columns makes the direct cast throw,
									// since DBNull cannot be cast to Guid or long.
									VariableRatePrescriptionID = (Guid)dr["variablerateprescriptionid"];
									FarmContactID = (Guid)dr["farmcontactid"];
									DateCreatedTicks = (long)dr["datecreatedticks"];
									VRCalcJson = dr["vrcalcjson"].ToString();
									VRCalcJsonVersion = dr["vrcalcjsonversion"].ToString();
									FarmID = (Guid)dr["farmid"];
									FieldID = (Guid)dr["fieldid"];
									CropPlantingID = (Guid)dr["cropplantingid"];
									Description = dr["description"].ToString();
									VRCalcBatchID = (Guid)dr["vrcalcbatchid"];
									// deleted is stored as an integer; any nonzero value reads as
									// true, e.g. 1 gives Deleted = true.
									var i = (long)dr["deleted"];
									Deleted = (i == 0 ? false : true);


									ret = true;
									ExistsInDatabase = true;
								}
							}
						}
						connection.Close();
					}
				}
			}

			// On a miss the object is reset, including a new DateCreatedTicks, rather than left
			// half-filled.
			if (!ret) ClearObject();

			return ret;

		}

		void ClearObject()
		{
			VRCalcID = Guid.Empty;
			VariableRatePrescriptionID = Guid.Empty;
			FarmContactID = Guid.Empty;
			DateCreatedTicks = DateTime.UtcNow.Ticks;
			VRCalcJson = "";
			VRCalcJsonVersion = "";
			FarmID = Guid.Empty;
			FieldID = Guid.Empty;
			CropPlantingID = Guid.Empty;
			Description = "";
			VRCalcBatchID = Guid.Empty;
			ExistsInDatabase = false;
			Deleted = false;
		}



		/// <summary>
		/// Passes AddRevision = true, so NewRevision runs before the row is written.
		/// </summary>
		public void Save()
		{

			SaveObject(true);
		}

		/// <summary>
		/// Passes AddRevision = false, so no new revision is created for this write.
		/// </summary>
		public void Save(Revision rev)
		{

			SaveObject(false);
		}




		public void SaveObject(bool AddRevision)
		{


			// A new object gets its ID on first save, so after Save VRCalcID names the stored row.
			if (VRCalcID == Guid.Empty)
			{
				VRCalcID = Guid.NewGuid();
			}

			// The result of this lookup decides between UpdateSaved and InsertNew.
			bool exitsInDatabase = false;

			lock (typeof(DatabaseLocker))
			{
				string sqlstring = "Select vrcalcid From vrcalcs WHERE vrcalcid = @vrcalcid";

				using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand selectcmd = new SQLiteCommand(sqlstring, connection))
					{
						connection.Open();
						selectcmd.Parameters.AddWithValue("@vrcalcid",VRCalcID);
						using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(selectcmd,TimingLogger))
						{

							DataTable dataTable = new DataTable();

							dataAdapter.Fill(dataTable);

							if ((dataTable != null) && (dataTable.Rows.Count > 0))
							{
								exitsInDatabase = true;
							}
						}
					}
					connection.Close();
				}
			}

			if (exitsInDatabase)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
		}

		void UpdateSaved(bool AddRevision)
		{
			if (AddRevision) NewRevision();

			lock (typeof(DatabaseLocker))
			{
				// Every column except vrcalcid is rewritten from the object's current values,
				// including DateCreatedTicks.
				string update = "UPDATE vrcalcs SET variablerateprescriptionid=@variablerateprescriptionid,farmcontactid=@farmcontactid,datecreatedticks=@datecreatedticks,vrcalcjson=@vrcalcjson,vrcalcjsonversion=@vrcalcjsonversion,farmid=@farmid,fieldid=@fieldid,cropplantingid=@cropplantingid,description=@description,vrcalcbatchid=@vrcalcbatchid,deleted=@deleted  WHERE vrcalcid=@vrcalcid;";

				using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					connection.Open();
					using (SQLiteCommand updcmd = new SQLiteCommand(update, connection))
					{
						updcmd.Parameters.AddWithValue("@variablerateprescriptionid",VariableRatePrescriptionID);
						updcmd.Parameters.AddWithValue("@farmcontactid",FarmContactID);
						updcmd.Parameters.AddWithValue("@datecreatedticks",DateCreatedTicks);
						updcmd.Parameters.AddWithValue("@vrcalcjson",VRCalcJson);
						updcmd.Parameters.AddWithValue("@vrcalcjsonversion",VRCalcJsonVersion);
						updcmd.Parameters.AddWithValue("@farmid",FarmID);
						updcmd.Parameters.AddWithValue("@fieldid",FieldID);
						updcmd.Parameters.AddWithValue("@cropplantingid",CropPlantingID);
						updcmd.Parameters.AddWithValue("@description",Description);
						updcmd.Parameters.AddWithValue("@vrcalcbatchid",VRCalcBatchID);
						updcmd.Parameters.AddWithValue("@vrcalcid",VRCalcID);
						// Booleans are written as 0 or 1, matching how Load reads deleted.
						long i = (Deleted == false ? 0 : 1);
						updcmd.Parameters.AddWithValue("@deleted",i);

						updcmd.ExecuteNonQuery();
					}
					connection.Close();
				}

				ExistsInDatabase = true;
			}
		}

		void InsertNew(bool AddRevision)
		{
			if (AddRevision) NewRevision();

			lock (typeof(DatabaseLocker))
			{

				string insert = "INSERT INTO vrcalcs (vrcalcid,variablerateprescriptionid,farmcontactid,datecreatedticks,vrcalcjson,vrcalcjsonversion,farmid,fieldid,cropplantingid,description,vrcalcbatchid,deleted) VALUES (@vrcalcid,@variablerateprescriptionid,@farmcontactid,@datecreatedticks,@vrcalcjson,@vrcalcjsonversion,@farmid,@fieldid,@cropplantingid,@description,@vrcalcbatchid,@deleted);";

				using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))

				{
					connection.Open();
					using (SQLiteCommand inscmd = new SQLiteCommand(insert, connection))
					{
						inscmd.Parameters.AddWithValue("@variablerateprescriptionid",VariableRatePrescriptionID);
						inscmd.Parameters.AddWithValue("@farmcontactid",FarmContactID);
						inscmd.Parameters.AddWithValue("@datecreatedticks",DateCreatedTicks);
						inscmd.Parameters.AddWithValue("@vrcalcjson",VRCalcJson);
						inscmd.Parameters.AddWithValue("@vrcalcjsonversion",VRCalcJsonVersion);
						inscmd.Parameters.AddWithValue("@farmid",FarmID);
						inscmd.Parameters.AddWithValue("@fieldid",FieldID);
						inscmd.Parameters.AddWithValue("@cropplantingid",CropPlantingID);
						inscmd.Parameters.AddWithValue("@description",Description);
						inscmd.Parameters.AddWithValue("@vrcalcbatchid",VRCalcBatchID);
						inscmd.Parameters.AddWithValue("@vrcalcid",VRCalcID);
						long i = (Deleted == false ? 0 : 1);
						inscmd.Parameters.AddWithValue("@deleted",i);

						inscmd.ExecuteNonQuery();
					}
					connection.Close();
				}

				ExistsInDatabase = true;

			}
		}

		public void Delete()
		{

			Delete(true);
		}


		public void Delete(bool AddRevision)
		{
			// Soft delete: the row stays in the table with deleted = 1, and Load still returns it
			// with Deleted true.
			if (AddRevision) NewDeletedRevision();

			lock (typeof(DatabaseLocker))
			{
				string del = "Update vrcalcs set deleted = 1 WHERE vrcalcid=@vrcalcid";

				using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand delcmd = new SQLiteCommand(del, connection))
					{
						connection.Open();

						delcmd.Parameters.AddWithValue("@vrcalcid",VRCalcID);

						delcmd.ExecuteNonQuery();

						// ClearObject runs after the update, while VRCalcID still fills the WHERE;
						// afterwards VRCalcID is Guid.Empty and only Deleted = true is kept, so a
						// later Save would insert a row under a new ID.
						ClearObject();
					}
					connection.Close();
				}
			}

			Deleted = true;
		}




	}
}
