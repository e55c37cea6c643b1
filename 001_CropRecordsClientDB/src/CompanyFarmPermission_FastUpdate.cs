/*
 * Holds one companyfarmpermissions row as plain fields and writes it through a shared SQLite
 * command for bulk updates. FastInsert2 either builds a new INSERT OR REPLACE command with its
 * seventeen parameters on the wrapper's Cmd1 or reuses the one already there. It then fills the
 * parameter values by position and runs the command. Callers therefore need a call with
 * ReuseCommand false on a wrapper before any call with it true. CompareTo orders rows by table
 * name, and the event-args class alongside carries the IDs and the Active flag for change
 * notifications.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Helper;
using System.Linq.Expressions;


namespace CropRecordsClientDB
{
[Serializable]
public class CompanyFarmPermission_FastUpdate : IBaseRow_FastUpdate
{
	/// <summary>
	/// UniqueRowID returns the permission's ID, so it stays Empty until a caller sets
	/// CompanyFarmPermissionID.
	/// </summary>
	public Guid UniqueRowID { get { return CompanyFarmPermissionID; } }
	public Guid CompanyFarmPermissionID = Guid.Empty;
	public Guid CompanyID = Guid.Empty;
	
	public Guid FarmID = Guid.Empty;
	
	public bool IsConsultant;
	public bool IsFarmer;
	public bool IsSprayOperator;
	public bool IsHarvester;
	public bool IsVariableRateOperator;
	public bool IsSeederOperator;
	public bool IsSoilTestOperator;
	public bool IsFieldOperator;
	public bool IsFertilizerOperator;
	public bool IsFieldScoutingOperator;
	public bool IsOwner;
	public bool WholeFarmPermission;
	public bool Deleted;
	public bool Active;
	private string _TableName = "companyfarmpermissions";
	public string TableName { get => _TableName; set => _TableName = value; }
	public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
	{
		
		// The cast throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
		var cmd = (CommandWrapperSQLite) commandWrapper;
		var Cmd1 = cmd.Cmd1;

		// With ReuseCommand false, any earlier Cmd1 is disposed and replaced, so the SQL text and
		// parameter list are rebuilt on the wrapper's connection.
		if (!ReuseCommand)
		{			
			if (cmd.Cmd1 == null)
				cmd.Cmd1 = cmd.Connection.CreateCommand();
			else
			{
				cmd.Cmd1.Dispose();
				cmd.Cmd1 = cmd.Connection.CreateCommand();
			}

			Cmd1 = cmd.Cmd1;
			Cmd1.Parameters.Clear();

			// INSERT OR REPLACE lets one statement write new rows and overwrite rows that conflict
			// on a unique key, so no existence check is needed.
			string sql = "INSERT OR REPLACE INTO companyfarmpermissions (companyfarmpermissionid,companyid,farmid,isconsultant,isfarmer,issprayoperator,isharvester,isvariablerateoperator,isseederoperator,issoiltestoperator,isfieldoperator,isfertilizeroperator,isfieldscoutingoperator,isowner,wholefarmpermission,deleted,active) " +
				"VALUES (@companyfarmpermissionid,@companyid,@farmid,@isconsultant,@isfarmer,@issprayoperator,@isharvester,@isvariablerateoperator,@isseederoperator,@issoiltestoperator,@isfieldoperator,@isfertilizeroperator,@isfieldscoutingoperator,@isowner,@wholefarmpermission,@deleted,@active);";

			Cmd1.CommandText = sql;
			SQLiteParameter P1 = Cmd1.CreateParameter();
			SQLiteParameter P2 = Cmd1.CreateParameter();
			SQLiteParameter P3 = Cmd1.CreateParameter();
			SQLiteParameter P4 = Cmd1.CreateParameter();
			SQLiteParameter P5 = Cmd1.CreateParameter();
			SQLiteParameter P6 = Cmd1.CreateParameter();
			SQLiteParameter P7 = Cmd1.CreateParameter();
			SQLiteParameter P8 = Cmd1.CreateParameter();
			SQLiteParameter P9 = Cmd1.CreateParameter();
			SQLiteParameter P10 = Cmd1.CreateParameter();
			SQLiteParameter P11 = Cmd1.CreateParameter();
			SQLiteParameter P12 = Cmd1.CreateParameter();
			SQLiteParameter P13 = Cmd1.CreateParameter();
			SQLiteParameter P14 = Cmd1.CreateParameter();
			SQLiteParameter P15 = Cmd1.CreateParameter();
			SQLiteParameter P16 = Cmd1.CreateParameter();
			SQLiteParameter P17 = Cmd1.CreateParameter();			

			// Positions follow the order of the Add calls below, not the column order in the SQL:
			// P17, added last, is @isowner at index 16, so indexes 13 to 15 are
			// wholefarmpermission, deleted and active.
			P1.ParameterName = "@companyfarmpermissionid";
			P2.ParameterName = "@companyid";
			P3.ParameterName = "@farmid";
			P4.ParameterName = "@isconsultant";
			P5.ParameterName = "@isfarmer";
			P6.ParameterName = "@issprayoperator";
			P7.ParameterName = "@isharvester";
			P8.ParameterName = "@isvariablerateoperator";
			P9.ParameterName = "@isseederoperator";
			P10.ParameterName = "@issoiltestoperator";
			P11.ParameterName = "@isfieldoperator";
			P12.ParameterName = "@isfertilizeroperator";
			P13.ParameterName = "@isfieldscoutingoperator";
			P14.ParameterName = "@wholefarmpermission";
			P15.ParameterName = "@deleted";
			P16.ParameterName = "@active";	
			P17.ParameterName = "@isowner";	
			Cmd1.Parameters.Add(P1);
			Cmd1.Parameters.Add(P2);
			Cmd1.Parameters.Add(P3);
			Cmd1.Parameters.Add(P4);
			Cmd1.Parameters.Add(P5);
			Cmd1.Parameters.Add(P6);
			Cmd1.Parameters.Add(P7);
			Cmd1.Parameters.Add(P8);
			Cmd1.Parameters.Add(P9);
			Cmd1.Parameters.Add(P10);
			Cmd1.Parameters.Add(P11);
			Cmd1.Parameters.Add(P12);
			Cmd1.Parameters.Add(P13);
			Cmd1.Parameters.Add(P14);
			Cmd1.Parameters.Add(P15);
			Cmd1.Parameters.Add(P16);
			Cmd1.Parameters.Add(P17);
		}


		// Values are set by index, not by name, so these positions must match the Add order above;
		// when reusing, they rely on Cmd1 having been built by this same method.
		Cmd1.Parameters[0].Value = CompanyFarmPermissionID;
		Cmd1.Parameters[1].Value = CompanyID;
		Cmd1.Parameters[2].Value = FarmID;
		Cmd1.Parameters[3].Value = IsConsultant ? 1 : 0;
		Cmd1.Parameters[4].Value = IsFarmer ? 1 : 0;
		Cmd1.Parameters[5].Value = IsSprayOperator ? 1 : 0;
		Cmd1.Parameters[6].Value = IsHarvester ? 1 : 0;
		Cmd1.Parameters[7].Value = IsVariableRateOperator ? 1 : 0;
		Cmd1.Parameters[8].Value = IsSeederOperator ? 1 : 0;
		Cmd1.Parameters[9].Value = IsSoilTestOperator ? 1 : 0;
		Cmd1.Parameters[10].Value = IsFieldOperator ? 1 : 0;
		Cmd1.Parameters[11].Value = IsFertilizerOperator ? 1 : 0;
		Cmd1.Parameters[12].Value = IsFieldScoutingOperator ? 1 : 0;
		Cmd1.Parameters[16].Value = IsOwner ? 1 : 0;
		Cmd1.Parameters[13].Value = WholeFarmPermission ? 1 : 0;
		Cmd1.Parameters[14].Value = Deleted ? 1 : 0;
		Cmd1.Parameters[15].Value = Active ? 1 : 0;
		
		// Runs once per call, one row at a time.
		Cmd1.ExecuteNonQuery();
		
	}



	/// <summary>
	/// Compares only table names through StringLogicalComparer, so rows of the same table compare
	/// as equal and sort together.
	/// </summary>
	public int CompareTo(IBaseRow_FastUpdate baserow2)
	{
		return StringLogicalComparer.Compare(TableName, baserow2.TableName);
	}
}
	/// <summary>
	/// CompanyFarmPermission EventArgs
	/// </summary>
	public class CompanyFarmPermission_EventArgs : CR_EventArgs
	{
		/// <summary>The CompanyFarmPermissionID</summary>
		public Guid CompanyFarmPermissionID = Guid.Empty;
		/// <summary>The CompanyID</summary>
		public Guid CompanyID = Guid.Empty;
		/// <summary>The FarmID</summary>
		public Guid FarmID = Guid.Empty;
		/// <summary>Whether this changed to Active or Inactive</summary>
		public bool Active;
	}

}
