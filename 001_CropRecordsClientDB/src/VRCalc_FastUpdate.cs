/*
 * Carries one vrcalcs row as plain fields for bulk writing over a shared connection. FastInsert2
 * writes it with INSERT OR REPLACE, so the same statement adds a new row or overwrites one that
 * conflicts on a unique key; the SQLite command and its twelve parameters live in the wrapper's
 * Cmd1 and can be reused for later rows. CompareTo orders instances by table name, so a sorted
 * list keeps the rows of each table together.
 */
using CropRecordsClientDB;
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public class VRCalc_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{

		public string TableName { get; set; } = "vrcalcs";
		public bool Deleted;
		public Guid VRCalcID = Guid.Empty;
		public Guid VariableRatePrescriptionID = Guid.Empty;
		public Guid FarmContactID = Guid.Empty;
		public long DateCreatedTicks = DateTime.UtcNow.Ticks;
		public string VRCalcJson = "";
		public string VRCalcJsonVersion = "";
		public Guid FarmID = Guid.Empty;
		public Guid FieldID = Guid.Empty;
		public Guid CropPlantingID = Guid.Empty;
		public string Description = "";
		public Guid VRCalcBatchID = Guid.Empty;

		public Guid UniqueRowID
		{
			get { return VRCalcID; }
		}





		/// <summary>
		/// Call first with ReuseCommand false to build Cmd1, then with true for further rows; a
		/// first call with true finds Cmd1 null and throws. A wrapper of any other type makes the
		/// cast below throw InvalidCastException.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper,bool ReuseCommand)
		{
			CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

			SQLiteCommand cmd = commandWrapperSQLite.Cmd1;

			if (!ReuseCommand)
			{
				// create and prepare SQLiteCommand
				// It takes longer to create the command and parameters than it does to run the query on clients database

				// figure out which cmd command we want to use
				if (commandWrapperSQLite.Cmd1==null)
				{
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				} else
				{
					// Whatever Cmd1 held before is disposed and replaced, so its text and
					// parameters cannot carry over.
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}


				cmd=commandWrapperSQLite.Cmd1;
				cmd.Parameters.Clear();

				commandWrapperSQLite.Cmd1.CommandText = "INSERT OR REPLACE INTO vrcalcs (vrcalcid,variablerateprescriptionid,farmcontactid,datecreatedticks,vrcalcjson,vrcalcjsonversion,farmid,fieldid,cropplantingid,description,vrcalcbatchid,deleted) VALUES (@vrcalcid,@variablerateprescriptionid,@farmcontactid,@datecreatedticks,@vrcalcjson,@vrcalcjsonversion,@farmid,@fieldid,@cropplantingid,@description,@vrcalcbatchid,@deleted);";


				var parameter1 = cmd.CreateParameter();
				var parameter2 = cmd.CreateParameter();
				var parameter3 = cmd.CreateParameter();
				var parameter4 = cmd.CreateParameter();
				var parameter5 = cmd.CreateParameter();
				var parameter6 = cmd.CreateParameter();
				var parameter7 = cmd.CreateParameter();
				var parameter8 = cmd.CreateParameter();
				var parameter9 = cmd.CreateParameter();
				var parameter10 = cmd.CreateParameter();
				var parameter11 = cmd.CreateParameter();
				var parameter12 = cmd.CreateParameter();


				// Values are assigned by position below, so this order must match the index
				// assignments; the names only bind the parameters to the SQL.
				parameter1.ParameterName = "@vrcalcid";
				parameter2.ParameterName = "@variablerateprescriptionid";
				parameter3.ParameterName = "@farmcontactid";
				parameter4.ParameterName = "@datecreatedticks";
				parameter5.ParameterName = "@vrcalcjson";
				parameter6.ParameterName = "@vrcalcjsonversion";
				parameter7.ParameterName = "@farmid";
				parameter8.ParameterName = "@fieldid";
				parameter9.ParameterName = "@cropplantingid";
				parameter10.ParameterName = "@description";
				parameter11.ParameterName = "@vrcalcbatchid";
				parameter12.ParameterName = "@deleted";

				cmd.Parameters.Add(parameter1);
				cmd.Parameters.Add(parameter2);
				cmd.Parameters.Add(parameter3);
				cmd.Parameters.Add(parameter4);
				cmd.Parameters.Add(parameter5);
				cmd.Parameters.Add(parameter6);
				cmd.Parameters.Add(parameter7);
				cmd.Parameters.Add(parameter8);
				cmd.Parameters.Add(parameter9);
				cmd.Parameters.Add(parameter10);
				cmd.Parameters.Add(parameter11);
				cmd.Parameters.Add(parameter12);

			}

			cmd.Parameters[0].Value = VRCalcID;
			cmd.Parameters[1].Value = VariableRatePrescriptionID;
			cmd.Parameters[2].Value = FarmContactID;
			cmd.Parameters[3].Value = DateCreatedTicks;
			cmd.Parameters[4].Value = VRCalcJson;
			cmd.Parameters[5].Value = VRCalcJsonVersion;
			cmd.Parameters[6].Value = FarmID;
			cmd.Parameters[7].Value = FieldID;
			cmd.Parameters[8].Value = CropPlantingID;
			cmd.Parameters[9].Value = Description;
			cmd.Parameters[10].Value = VRCalcBatchID;




			// Stored as 0 or 1, the same encoding VRCalc uses for deleted.
			long tempx = (Deleted == false ? 0 : 1);
			cmd.Parameters[11].Value = tempx;

			cmd.ExecuteNonQuery();
		}


		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			// Only table names are compared; two rows of the same table compare as 0, so sorting
			// does not keep their relative order within a table.
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
