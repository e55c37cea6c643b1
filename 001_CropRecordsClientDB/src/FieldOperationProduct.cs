/*
 * Maps one row of the fieldoperationproducts SQLite table to an object that links a field
 * operation to a herbicide, with its rate, quantity, rainfast hours and notes. Load fills the
 * properties from the row with a matching ID and clears them when none is found. Save queries for
 * the ID first and then runs either an UPDATE or an INSERT. Delete sets deleted=1 and leaves the
 * row in the table. Each database step opens its own connection inside a lock on the
 * DatabaseLocker type, and each write reports a Create, Update or Destroy change through
 * DBInfo.CREventSource when one is set.
 */
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class FieldOperationProduct : BaseRow, CropRecordsPCL.Models.IFieldOperationProduct, CropRecordsPCL.Models.Spraying.FieldOperationProduct.IFieldOperationProductProperties
	{
		/// <summary>
		/// Returns FieldOperationProductID as this row's key for the RowID override.
		/// </summary>
		public override Guid RowID()
		{
			return FieldOperationProductID;
		}

		#region Public Properties
		/// <summary>
		/// Stays Guid.Empty until Load finds a row or SaveObject assigns a new Guid on the first
		/// save.
		/// </summary>
		public Guid FieldOperationProductID { get; set; } = Guid.Empty;

		public Guid FieldOperationID { get; set; } = Guid.Empty;

		public Guid HerbicideID { get; set; } = Guid.Empty;

		public string HerbicideName { get; set; } = "";

		/// <summary>
		/// Builds a new Herbicide from DBInfo and HerbicideID on every read, so edits to a returned
		/// instance only count here if it is assigned back. Assigning null leaves HerbicideID
		/// unchanged.
		/// </summary>
		public Herbicide Herbicide
		{
			get
			{
				return new Herbicide(DBInfo, HerbicideID);
			}
			set
			{
				if (value != null)
				{
					HerbicideID = value.HerbicideID;
				}
			}
		}
		/// <summary>
		/// Interface form of Herbicide with the same behaviour: each read returns a fresh object,
		/// and assigning null is ignored.
		/// </summary>
		public CropRecordsPCL.Models.IHerbicide IHerbicide
		{
			get
			{
				return new Herbicide(DBInfo, HerbicideID);
			}
			set
			{
				if (value != null)
				{
					HerbicideID = value.HerbicideID;
				}
			}
		}

		/// <summary>
		/// Rate is kept as free text next to RateType, and no numeric parsing happens in this
		/// class.
		/// </summary>
		public string Rate { get; set; } = "";

		public string RateType { get; set; } = "";

		public string Notes { get; set; } = "";

		/// <summary>
		/// Stored as a REAL, which Load casts straight back to double.
		/// </summary>
		public double TotalQuantityOfProduct { get; set; } = 0;

		public string TotalQuantityUnit { get; set; } = "";

		public double Acres { get; set; } = 0;

		public string HoursRainFast { get; set; } = "";

		public string HerbicideGroup { get; set; } = "";

		public Guid FieldWorkOrderProductID { get; set; } = Guid.Empty;

		/// <summary>
		/// Unlike the herbicide setters, assigning null here resets FieldWorkOrderProductID to
		/// Guid.Empty, which removes the link.
		/// </summary>
		public FieldWorkOrderProduct FieldWorkOrderProduct
		{
			get
			{
				return new FieldWorkOrderProduct(DBInfo, FieldWorkOrderProductID);
			}
			set
			{
				if (value != null)
				{
					FieldWorkOrderProductID = value.FieldWorkOrderProductID;
				}
				else
				{
					FieldWorkOrderProductID = Guid.Empty;
				}
			}
		}

		/// <summary>
		/// Same null handling as FieldWorkOrderProduct: null clears the ID.
		/// </summary>
		public CropRecordsPCL.Models.IFieldWorkOrderProduct IFieldWorkOrderProduct
		{
			get
			{
				return new FieldWorkOrderProduct(DBInfo, FieldWorkOrderProductID);
			}
			set
			{
				if (value != null)
				{
					FieldWorkOrderProductID = value.FieldWorkOrderProductID;
				}
				else
				{
					FieldWorkOrderProductID = Guid.Empty;
				}
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a blank object with an empty ID, and the first Save generates that ID.
		/// </summary>
		public FieldOperationProduct(DBInfo dbinfo)
		{
			init();

			DBInfo = dbinfo;
		}

		/// <summary>
		/// Loads the row with the given ID. If the ID is empty or no row matches, Load clears the
		/// properties and the object ends up blank with an empty ID.
		/// </summary>
		public FieldOperationProduct(DBInfo dbinfo, Guid FieldOperationProductID)
		{
			init();

			DBInfo = dbinfo;

			Load(FieldOperationProductID);
		}

		private void init()
		{
			TableName = "fieldoperationproducts";
			ObjectName = "fieldoperationproduct";
		}
		#endregion

		#region Save
		/// <summary>
		/// Writes the row without calling NewRevision, so this save records no new revision.
		/// </summary>
		public void Save(Revision revision)
		{
			SaveObject(false);
		}

		/// <summary>
		/// Default save path, which calls NewRevision before the write.
		/// </summary>
		public void Save()
		{
			SaveObject(true);
		}

		/// <summary>
		/// Generates the ID on the first save so that the existence check and the following write
		/// use the same key. For example, a new object with an empty ID gets a fresh Guid, the
		/// SELECT returns no rows, and InsertNew runs.
		/// </summary>
		private void SaveObject(bool AddRevision)
		{
			if (FieldOperationProductID == Guid.Empty)
			{
				FieldOperationProductID = Guid.NewGuid();
			}

			//check for existence of row
			bool NewRow = true;

			// Database access in this class locks on the DatabaseLocker type, so it is serialised
			// with any other code that locks on the same type.
			lock (typeof(DatabaseLocker))
			{
				string cmdText = "SELECT fieldoperationproductid FROM fieldoperationproducts WHERE fieldoperationproductid=@fieldoperationproductid";
				using (var DBcon = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var DBcmd = new SQLiteCommand(cmdText, DBcon))
					{
						DBcon.Open();

						DBcmd.Parameters.AddWithValue("@fieldoperationproductid", FieldOperationProductID);

						using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(DBcmd, TimingLogger))
						{
							System.Data.DataTable DT = new System.Data.DataTable();

							adapter.Fill(DT);

							if (DT != null)
							{
								// Any returned row means the ID is already stored, so the save
								// becomes an UPDATE.
								if (DT.Rows.Count > 0)
								{
									NewRow = false;
								}
							}
						}
					}
					DBcon.Close();
				}
			}

			if (NewRow == false)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
		}
		#endregion

		#region Reload
		/// <summary>
		/// Reads the current ID from the database again. If the row is gone, the object is cleared
		/// and false is returned.
		/// </summary>
		public bool Reload()
		{
			return Load(FieldOperationProductID);
		}
		#endregion

		#region Load
		/// <summary>
		/// Load fieldoperationproduct by id
		/// </summary>
		/// <param name="FieldOperationProductIDToLoad"></param>
		public bool Load(Guid FieldOperationProductIDToLoad)
		{
			// Stays false when the ID is empty or no row matches, and that triggers Clear below.
			bool IsLoaded = false;

			//return blank field operation if FieldOperationProductIDToLoad sent in as empty guid
			if (FieldOperationProductIDToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string cmdText = "SELECT * FROM fieldoperationproducts WHERE fieldoperationproductid=@fieldoperationproductid";
					using (var DBcon = new SQLiteConnection(DBInfo.ConnectionString))
					{
						DBcon.Open();

						using (var DBcmd = new SQLiteCommand(cmdText, DBcon))
						{
							DBcmd.Parameters.AddWithValue("@fieldoperationproductid", FieldOperationProductIDToLoad);

							using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(DBcmd, TimingLogger))
							{
								System.Data.DataTable DT = new System.Data.DataTable();

								adapter.Fill(DT);

								if (DT != null)
								{
									if (DT.Rows.Count > 0)
									{
										System.Data.DataRow row = DT.Rows[0];

										FieldOperationProductID = FieldOperationProductIDToLoad;
										// The Guid and double casts require these columns to hold
										// non-null values of those types. A DBNull value here
										// throws InvalidCastException.
										FieldOperationID = (System.Guid)row["fieldoperationid"];
										HerbicideID = (System.Guid)row["herbicideid"];
										HerbicideName = row["herbicide"].ToString();
										Rate = row["rate"].ToString();
										RateType = row["ratetype"].ToString();
										Notes = row["notes"].ToString();
										TotalQuantityOfProduct = (double)row["totalquantityofproduct"];
										TotalQuantityUnit = row["totalquantityunit"].ToString();
										HoursRainFast = row["hoursrainfast"].ToString();
										HerbicideGroup = row["herbicidegroup"].ToString();
										FieldWorkOrderProductID = (System.Guid)row["fieldworkorderproductid"];
										// deleted is read as a 64-bit integer, and any non-zero
										// value means deleted. For example, 1 gives true and 0
										// gives false.
										long Deleted_long = (System.Int64)row["deleted"];
										Deleted = (Deleted_long == 0) ? false : true;

										IsLoaded = true;

										// Marks the object as backed by a stored row.
										ExistsInDatabase = true;
									}
								}
							}
						}
						DBcon.Close();
					}
				}
			}

			if (IsLoaded == false)
			{
				//clear the object
				Clear();
			}

			return IsLoaded;
		}
		#endregion

		#region UpdateSaved
		/// <summary>
		/// Update existing fieldoperationproduct in database
		/// </summary>
		private void UpdateSaved(bool AddRevision)
		{
			// NewRevision is called before the database write, and only for saves that asked for a
			// revision.
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string cmdText = "UPDATE fieldoperationproducts SET fieldoperationid=@fieldoperationid,herbicideid=@herbicideid,herbicide=@herbicide,rate=@rate,ratetype=@ratetype,notes=@notes,totalquantityofproduct=@totalquantityofproduct,totalquantityunit=@totalquantityunit,hoursrainfast=@hoursrainfast,herbicidegroup=@herbicidegroup,fieldworkorderproductid=@fieldworkorderproductid,deleted=@deleted  WHERE fieldoperationproductid=@fieldoperationproductid;";

				using (var DBcon = new SQLiteConnection(DBInfo.ConnectionString))
				{
					DBcon.Open();

					using (var DBcmd = new SQLiteCommand(cmdText, DBcon))
					{
						DBcmd.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
						DBcmd.Parameters.AddWithValue("@herbicideid", HerbicideID);
						DBcmd.Parameters.AddWithValue("@herbicide", HerbicideName);
						DBcmd.Parameters.AddWithValue("@rate", Rate);
						DBcmd.Parameters.AddWithValue("@ratetype", RateType);
						DBcmd.Parameters.AddWithValue("@notes", Notes);
						DBcmd.Parameters.AddWithValue("@totalquantityofproduct", TotalQuantityOfProduct);
						DBcmd.Parameters.AddWithValue("@totalquantityunit", TotalQuantityUnit);
						DBcmd.Parameters.AddWithValue("@hoursrainfast", HoursRainFast);
						DBcmd.Parameters.AddWithValue("@herbicidegroup", HerbicideGroup);
						DBcmd.Parameters.AddWithValue("@fieldworkorderproductid",FieldWorkOrderProductID);
						// Booleans are stored as 0 or 1 integers, which matches how Load reads the
						// deleted column.
						long Deleted_long = (Deleted == true) ? 1 : 0;
						DBcmd.Parameters.AddWithValue("@deleted", Deleted_long);
						DBcmd.Parameters.AddWithValue("@fieldoperationproductid", FieldOperationProductID);

						DBcmd.ExecuteNonQuery();
					}
					DBcon.Close();
				}
				ExistsInDatabase = true;

				// The change event is raised inside the lock after the row is written, so
				// subscribers run while the lock is still held.
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.FieldOperationProduct_Changed(FieldOperationProductID, FieldOperationID, HerbicideID, FieldWorkOrderProductID, CREventTypeVerb.Update);
				}
			}
		}
		#endregion

		#region InsertNew
		/// <summary>
		/// Insert new fieldoperationproduct into database
		/// </summary>
		private void InsertNew(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				// The column list matches the INSERT OR REPLACE used by
				// FieldOperationProduct_FastUpdate.
				string cmdText = "INSERT INTO fieldoperationproducts (fieldoperationproductid,fieldoperationid,herbicideid,herbicide,rate,ratetype,notes,totalquantityofproduct,totalquantityunit,hoursrainfast,herbicidegroup,fieldworkorderproductid,deleted) VALUES (@fieldoperationproductid,@fieldoperationid,@herbicideid,@herbicide,@rate,@ratetype,@notes,@totalquantityofproduct,@totalquantityunit,@hoursrainfast,@herbicidegroup,@fieldworkorderproductid,@deleted);";

				using (var DBcon = new SQLiteConnection(DBInfo.ConnectionString))
				{
					DBcon.Open();

					using (var DBcmd = new SQLiteCommand(cmdText, DBcon))
					{
						DBcmd.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
						DBcmd.Parameters.AddWithValue("@herbicideid",HerbicideID);
						DBcmd.Parameters.AddWithValue("@herbicide", HerbicideName);
						DBcmd.Parameters.AddWithValue("@rate", Rate);
						DBcmd.Parameters.AddWithValue("@ratetype",RateType);
						DBcmd.Parameters.AddWithValue("@notes", Notes);
						DBcmd.Parameters.AddWithValue("@totalquantityofproduct", TotalQuantityOfProduct);
						DBcmd.Parameters.AddWithValue("@totalquantityunit", TotalQuantityUnit);
						DBcmd.Parameters.AddWithValue("@hoursrainfast", HoursRainFast);
						DBcmd.Parameters.AddWithValue("@herbicidegroup", HerbicideGroup);
						DBcmd.Parameters.AddWithValue("@fieldworkorderproductid", FieldWorkOrderProductID);

						long Deleted_long = (Deleted == true) ? 1 : 0;
						DBcmd.Parameters.AddWithValue("@deleted", Deleted_long);
						DBcmd.Parameters.AddWithValue("@fieldoperationproductid", FieldOperationProductID);

						DBcmd.ExecuteNonQuery();
					}
					DBcon.Close();
				}
				ExistsInDatabase = true;

				if (DBInfo.CREventSource != null)
				{
					// Reports Create rather than Update, so listeners can tell a new row from an
					// edited one.
					DBInfo.CREventSource.FieldOperationProduct_Changed(FieldOperationProductID, FieldOperationID, HerbicideID, FieldWorkOrderProductID, CREventTypeVerb.Create);
				}
			}
		}
		#endregion

		#region Clear
		/// <summary>
		/// Clear the fieldoperationproduct
		/// </summary>
		private void Clear()
		{
			// Resets the IDs and most value fields to their defaults. Because the ID becomes
			// Guid.Empty, a later Save would generate a new one.
			FieldOperationProductID = Guid.Empty;
			FieldOperationID = Guid.Empty;
			HerbicideID = Guid.Empty;
			Rate = "";
			RateType = "";
			Notes = "";
			TotalQuantityOfProduct = 0;
			TotalQuantityUnit = "";
			HoursRainFast = "";
			HerbicideGroup = "";
			FieldWorkOrderProductID = Guid.Empty;

			Deleted = false;
		}
		#endregion

		#region Delete
		/// <summary>
		/// Method to delete an fieldoperationproduct
		/// </summary>
		public void Delete()
		{
			// The parameterless delete records a deleted revision.
			Delete(true);
		}

		/// <summary>
		/// Soft-deletes the row by setting deleted=1 while the row stays in the table.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}

			// The IDs are copied first because Clear inside the lock empties them, and the Destroy
			// event still needs the original values.
			Guid FieldOperationProductID_ForEvent = FieldOperationProductID;
			Guid FieldOperationID_ForEvent = FieldOperationID;
			Guid HerbicideID_ForEvent = HerbicideID;
			Guid FieldWorkOrderProductID_ForEvent = FieldWorkOrderProductID;

			lock (typeof(DatabaseLocker))
			{

				string cmdText = "Update fieldoperationproducts set deleted=1 WHERE fieldoperationproductid=@fieldoperationproductid";

				using (var DBcon = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var DBcmd = new SQLiteCommand(cmdText, DBcon))
					{
						DBcon.Open();
						DBcmd.Parameters.AddWithValue("@fieldoperationproductid", FieldOperationProductID);

						DBcmd.ExecuteNonQuery();

						Clear();
					}
					DBcon.Close();
				}
			}

			// Set after Clear, which resets Deleted to false. The object in memory therefore ends
			// up marked deleted but with empty IDs.
			Deleted = true;

			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.FieldOperationProduct_Changed(FieldOperationProductID_ForEvent, FieldOperationID_ForEvent, HerbicideID_ForEvent, FieldWorkOrderProductID_ForEvent, CREventTypeVerb.Destroy);
			}
		}
		#endregion
	}
}
