/*
 * Writes seed-rate calculation rows in bulk through a command object that the caller shares across
 * rows. Field values arrive already set on this plain-field object. FastInsert2 either builds a
 * fresh INSERT OR REPLACE command with 17 parameters or reuses the one already on the wrapper,
 * then binds values by position and executes it. CompareTo orders these objects by table name, so
 * a sorted list of mixed fast updates groups rows of the same table together.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Concurrent;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
	public class FarmSeedRateCalc_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
	{
		/// <summary>
		/// UniqueRowID reports FarmSeedRateCalcID as this object's key.
		/// </summary>
		public  Guid UniqueRowID { get { return FarmSeedRateCalcID; } }
			
		public System.Guid FarmSeedRateCalcID = System.Guid.Empty;
		public System.Guid FarmID = System.Guid.Empty;
		public int CropYear;
		public	System.Guid CropVarietyID = System.Guid.Empty;
		public	string CropVarietyName = "";
		public	string SeedLot = "";
		public	double TKW;
		public	string TKW_Unit = "grams";
		public	double DesiredPlantStand;
		public	string DesiredPlantStandUnit = "";
		public string TableName { get; set; } = "farmseedratecalcs";
		public	double GerminationPct;
		public	double MortalityPct;
		public	double SeedingRate;
		public	string SeedingRateUnit = "lbs/acre";
		public	double AltSeedingRate;
		public	string AltSeedingRateUnit = "";
		public	bool Deleted;
		public bool Obsolete;

		/// <summary>
		/// When ReuseCommand is true, Cmd1 must already hold this same INSERT with its 17
		/// parameters in this order, left by an earlier call with ReuseCommand false. Otherwise the
		/// positional assignments below target the wrong or missing parameters. The connection and
		/// any transaction belong to the wrapper's owner.
		/// </summary>
		public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			// Only a CommandWrapperSQLite is accepted; any other ICommandWrapper throws
			// InvalidCastException here.
			CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
			var cmd = commandWrapperSQLite.Cmd1;

			if (!ReuseCommand)
			{
				if (commandWrapperSQLite.Cmd1 == null)
				{
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				else
				{
					// The previous command is disposed before a new one is created on the same
					// connection, so only one command per wrapper stays alive.
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}

				cmd = commandWrapperSQLite.Cmd1;
				cmd.Parameters.Clear();

				// INSERT OR REPLACE lets a row that conflicts on a unique key, such as an ID
				// already present, be overwritten instead of failing. This lets the same method
				// handle both new and changed rows.
				const string strcmd = "INSERT OR REPLACE INTO farmseedratecalcs (farmseedratecalcid,deleted,farmid,cropyear,cropvarietyid,cropvarietyname,seedlot,tkw,tkw_unit,desiredplantstand,desiredplantstandunit,germinationpct,mortalitypct,seedingrate,seedingrateunit,altseedingrate,altseedingrateunit) VALUES (@farmseedratecalcid,@deleted,@farmid,@cropyear,@cropvarietyid,@cropvarietyname,@seedlot,@tkw,@tkw_unit,@desiredplantstand,@desiredplantstandunit,@germinationpct,@mortalitypct,@seedingrate,@seedingrateunit,@altseedingrate,@altseedingrateunit);";
				cmd.CommandText = strcmd;

				IDataParameter  parameter1 = cmd.CreateParameter();
				IDataParameter  parameter2 = cmd.CreateParameter();
				IDataParameter  parameter3 = cmd.CreateParameter();
				IDataParameter  parameter4 = cmd.CreateParameter();
				IDataParameter  parameter5 = cmd.CreateParameter();
				IDataParameter  parameter6 = cmd.CreateParameter();
				IDataParameter  parameter7 = cmd.CreateParameter();
				IDataParameter  parameter8 = cmd.CreateParameter();
				IDataParameter  parameter9 = cmd.CreateParameter();
				IDataParameter  parameter10 = cmd.CreateParameter();
				IDataParameter  parameter11 = cmd.CreateParameter();
				IDataParameter  parameter12 = cmd.CreateParameter();
				IDataParameter  parameter13 = cmd.CreateParameter();
				IDataParameter  parameter14 = cmd.CreateParameter();
				IDataParameter  parameter15 = cmd.CreateParameter();
				IDataParameter  parameter16 = cmd.CreateParameter();
				IDataParameter  parameter17 = cmd.CreateParameter();

				parameter1.ParameterName = "@farmseedratecalcid";
				parameter2.ParameterName = "@deleted";
				parameter3.ParameterName = "@farmid";
				parameter4.ParameterName = "@cropyear";
				parameter5.ParameterName = "@cropvarietyid";
				parameter6.ParameterName = "@cropvarietyname";
				parameter7.ParameterName = "@seedlot";
				parameter8.ParameterName = "@tkw";
				parameter9.ParameterName = "@tkw_unit";
				parameter10.ParameterName = "@desiredplantstand";
				parameter11.ParameterName = "@desiredplantstandunit";
				parameter12.ParameterName = "@germinationpct";
				parameter13.ParameterName = "@mortalitypct";
				parameter14.ParameterName = "@seedingrate";
				parameter15.ParameterName = "@seedingrateunit";
				parameter16.ParameterName = "@altseedingrate";
				parameter17.ParameterName = "@altseedingrateunit";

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
				cmd.Parameters.Add(parameter13);
				cmd.Parameters.Add(parameter14);
				cmd.Parameters.Add(parameter15);
				cmd.Parameters.Add(parameter16);
				cmd.Parameters.Add(parameter17);
			}
			// Values are assigned by index, so these positions must follow the order in which
			// parameter1 to parameter17 were added above.
			cmd.Parameters[0].Value = FarmSeedRateCalcID;
			// The Deleted flag is stored as 1 or 0, the same encoding FarmSeedRateCalc.Load reads.
			var deleted = Deleted ? 1L : 0L;
			cmd.Parameters[1].Value = deleted;
			  cmd.Parameters[2].Value = FarmID;
			  cmd.Parameters[3].Value = CropYear;
			  cmd.Parameters[4].Value = CropVarietyID;
			  cmd.Parameters[5].Value = CropVarietyName;
			  cmd.Parameters[6].Value = SeedLot;
			  cmd.Parameters[7].Value = TKW;
			  cmd.Parameters[8].Value = TKW_Unit;
			  cmd.Parameters[9].Value = DesiredPlantStand;
			  cmd.Parameters[10].Value = DesiredPlantStandUnit;
			  cmd.Parameters[11].Value = GerminationPct;
			  cmd.Parameters[12].Value = MortalityPct;
			  cmd.Parameters[13].Value = SeedingRate;
			  cmd.Parameters[14].Value = SeedingRateUnit;
			  cmd.Parameters[15].Value = AltSeedingRate;
			  cmd.Parameters[16].Value = AltSeedingRateUnit;
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Compares only TableName with a logical string comparer; two rows of the same table
		/// compare as equal regardless of ID.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
