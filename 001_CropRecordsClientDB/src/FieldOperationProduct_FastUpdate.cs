/*
 * Holds one field operation product row in plain fields and writes it with a single INSERT OR
 * REPLACE through a shared SQLite command, so one prepared command can serve many rows. When reuse
 * is off, FastInsert2 builds the command and its thirteen parameters. It then sets the values by
 * position and executes the command. CompareTo orders instances by table name only.
 */
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	//fastupdate supplementary object
	public class FieldOperationProduct_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
	{
		/// <summary>
		/// Also serves as the sort key for CompareTo.
		/// </summary>
		public String TableName { get; set; } = "fieldoperationproducts";

		/// <summary>
		/// Row key for the IBaseRow_FastUpdate interface, taken from FieldOperationProductID.
		/// </summary>
		public Guid UniqueRowID
		{
			get
			{
				return FieldOperationProductID;
			}
		}

		public Guid FieldOperationProductID = Guid.Empty;
		public Guid FieldOperationID = Guid.Empty;
		public Guid HerbicideID = Guid.Empty;

		/// <summary>
		/// Written to the herbicide column, which FieldOperationProduct exposes as HerbicideName.
		/// </summary>
		public string Herbicide = "";
		public string Rate = "";
		public string RateType = "";
		public string Notes = "";
		public double TotalQuantityOfProduct = 0;
		public string TotalQuantityUnit = "";
		public string HoursRainFast = "";
		public string HerbicideGroup = "";
		public Guid FieldWorkOrderProductID = Guid.Empty;

		/// <summary>
		/// Written to the database as 1 or 0.
		/// </summary>
		public bool Deleted = false;

		public FieldOperationProduct_FastUpdate()
		{
		}

		/// <summary>
		/// ReuseCommand true relies on cw.Cmd1 having been set up by an earlier call here with
		/// false. In that case the command text and parameter list are kept and only the values
		/// change.
		/// </summary>
		public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			// Throws InvalidCastException unless the wrapper is a CommandWrapperSQLite.
			CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand DBcmd = cw.Cmd1;

			if (ReuseCommand == false)
			{
				//create command object
				if (cw.Cmd1 == null)
				{
					cw.Cmd1 = cw.Connection.CreateCommand();
				}
				else
				{
					// The old command is disposed before it is replaced, so the wrapper holds one
					// live command at a time.
					cw.Cmd1.Dispose();//throw away old one
					cw.Cmd1 = cw.Connection.CreateCommand();
				}

				DBcmd = cw.Cmd1;

				DBcmd.Parameters.Clear();

				// INSERT OR REPLACE lets one call either create or overwrite a row. When the new
				// row conflicts on a unique key, SQLite removes the old row and inserts this one.
				string cmdText = "INSERT OR REPLACE INTO fieldoperationproducts (fieldoperationproductid,fieldoperationid,herbicideid,herbicide,rate,ratetype,notes,totalquantityofproduct,totalquantityunit,hoursrainfast,herbicidegroup,fieldworkorderproductid,deleted) VALUES (@fieldoperationproductid,@fieldoperationid,@herbicideid,@herbicide,@rate,@ratetype,@notes,@totalquantityofproduct,@totalquantityunit,@hoursrainfast,@herbicidegroup,@fieldworkorderproductid,@deleted);";
				DBcmd.CommandText = cmdText;

				SQLiteParameter par1 = DBcmd.CreateParameter();
				SQLiteParameter par2 = DBcmd.CreateParameter();
				SQLiteParameter par3 = DBcmd.CreateParameter();
				SQLiteParameter par4 = DBcmd.CreateParameter();
				SQLiteParameter par5 = DBcmd.CreateParameter();
				SQLiteParameter par6 = DBcmd.CreateParameter();
				SQLiteParameter par7 = DBcmd.CreateParameter();
				SQLiteParameter par8 = DBcmd.CreateParameter();
				SQLiteParameter par9 = DBcmd.CreateParameter();
				SQLiteParameter par10 = DBcmd.CreateParameter();
				SQLiteParameter par11 = DBcmd.CreateParameter();
				SQLiteParameter par12 = DBcmd.CreateParameter();
				SQLiteParameter par13 = DBcmd.CreateParameter();

				// These names must match the placeholders in cmdText.
				par1.ParameterName = "@fieldoperationproductid";
				par2.ParameterName = "@fieldoperationid";
				par3.ParameterName = "@herbicideid";
				par4.ParameterName = "@herbicide";
				par5.ParameterName = "@rate";
				par6.ParameterName = "@ratetype";
				par7.ParameterName = "@notes";
				par8.ParameterName = "@totalquantityofproduct";
				par9.ParameterName = "@totalquantityunit";
				par10.ParameterName = "@hoursrainfast";
				par11.ParameterName = "@herbicidegroup";
				par12.ParameterName = "@fieldworkorderproductid";
				par13.ParameterName = "@deleted";

				// The order of these Add calls fixes positions 0 to 12 used below. Reordering them
				// would send values to the wrong columns.
				DBcmd.Parameters.Add(par1);
				DBcmd.Parameters.Add(par2);
				DBcmd.Parameters.Add(par3);
				DBcmd.Parameters.Add(par4);
				DBcmd.Parameters.Add(par5);
				DBcmd.Parameters.Add(par6);
				DBcmd.Parameters.Add(par7);
				DBcmd.Parameters.Add(par8);
				DBcmd.Parameters.Add(par9);
				DBcmd.Parameters.Add(par10);
				DBcmd.Parameters.Add(par11);
				DBcmd.Parameters.Add(par12);
				DBcmd.Parameters.Add(par13);
			}

			// Values are set by index, not by name; for example, index 7 is
			// @totalquantityofproduct.
			DBcmd.Parameters[0].Value = FieldOperationProductID;
			DBcmd.Parameters[1].Value = FieldOperationID;
			DBcmd.Parameters[2].Value = HerbicideID;
			DBcmd.Parameters[3].Value = Herbicide;
			DBcmd.Parameters[4].Value = Rate;
			DBcmd.Parameters[5].Value = RateType;
			DBcmd.Parameters[6].Value = Notes;
			DBcmd.Parameters[7].Value = TotalQuantityOfProduct;
			DBcmd.Parameters[8].Value = TotalQuantityUnit;
			DBcmd.Parameters[9].Value = HoursRainFast;
			DBcmd.Parameters[10].Value = HerbicideGroup;
			DBcmd.Parameters[11].Value = FieldWorkOrderProductID;

			long Deleted_long = (Deleted == true) ? 1 : 0;
			DBcmd.Parameters[12].Value = Deleted_long;

			DBcmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Compares only TableName with a logical string comparer, so instances of this class
		/// compare equal to each other and sorting puts rows of one table next to each other.
		/// </summary>
		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
	}
}
