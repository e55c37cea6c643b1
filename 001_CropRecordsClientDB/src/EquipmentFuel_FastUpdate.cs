/*
 * Carries one equipment-fuel row for batched writes that bypass the EquipmentFuel object: its
 * fields are public, and FastInsert2 upserts them through a command held by the caller's
 * ICommandWrapper. A call with ReuseCommand false builds and parameterises the INSERT OR REPLACE
 * command on the wrapper's connection. Later calls with ReuseCommand true only refill the
 * parameter values and run the command again. CompareTo orders instances by TableName, so a sorted
 * batch keeps rows of one table together.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using System;
using CropRecordsPCL;
using CropRecordsClientDB;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
namespace CropRecordsClientDB

{
	public class EquipmentFuel_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{
		public Guid EquipmentFuelID = Guid.Empty;
		/// <summary>
		/// Read-only view of EquipmentFuelID for the IBaseRow_FastUpdate interface.
		/// </summary>
		public Guid UniqueRowID {
			get
			{
				return this.EquipmentFuelID;
			}
		}
		public Guid EquipmentID = Guid.Empty;
		/// <summary>
		/// Defaults to the time the object is created; it is written as Ticks, matching the form
		/// EquipmentFuel.Load reads.
		/// </summary>
		public DateTime FuelTimeStamp = DateTime.UtcNow;
		public double Quantity = 0;
		public string QuantityUnit = "";
		public double Price = 0;
		public string PriceUnit = "";
		public double MachineHours = 0;
		public string Vendor = "";
		public string FilledBy = "";
		public Guid FarmContactID = Guid.Empty;
		public string FuelType = "";
		public string Notes = "";
		public string Description = "";
		public string TransactionNumber = "";
		public double TotalCost;
		public double Tax1;
		public double Tax2;
		public bool Deleted;
		/// <summary>
		/// Used by CompareTo; the fixed INSERT text targets equipmentfuel whatever this holds.
		/// </summary>
		private string _TableName = "equipmentfuel";
		public string TableName {
			get
			{
				return this._TableName;
			}
			set
			{
				this._TableName = value;
			}
		}
		/// <summary>
		/// Requires commandWrapper to be a CommandWrapperSQLite, or the cast throws
		/// InvalidCastException. With ReuseCommand true, Cmd1 must already be the command built by
		/// an earlier call for this table, since only values are assigned here; a null Cmd1 then
		/// fails with NullReferenceException.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand command = commandWrapperSQLite.Cmd1;
			if (!ReuseCommand)
			{
				if (commandWrapperSQLite.Cmd1 == null)
				{
            		commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				else
				{
					// The previous command is disposed before it is replaced, so each rebuild
					// keeps only one live command on the wrapper.
					commandWrapperSQLite.Cmd1.Dispose();
            		commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				command = commandWrapperSQLite.Cmd1;
				command.Parameters.Clear();

				// INSERT OR REPLACE lets one statement handle both new rows and rows already
				// present, because SQLite replaces a row whose unique key conflicts.
				string insertStatement = "INSERT OR REPLACE INTO equipmentfuel (equipmentfuelid,deleted,equipmentid,fueltimestamp,quantity,quantityunit,price,priceunit,machinehours,vendor,filledby,farmcontactid,fueltype,notes,description,transactionnumber,totalcost,tax1,tax2) VALUES (@equipmentfuelid,@deleted,@equipmentid,@fueltimestamp,@quantity,@quantityunit,@price,@priceunit,@machinehours,@vendor,@filledby,@farmcontactid,@fueltype,@notes,@description,@transactionnumber,@totalcost,@tax1,@tax2);";
				command.CommandText = insertStatement;

				SQLiteParameter param1 = command.CreateParameter();
				SQLiteParameter param2 = command.CreateParameter();
				SQLiteParameter param3 = command.CreateParameter();
				SQLiteParameter param4 = command.CreateParameter();
				SQLiteParameter param5 = command.CreateParameter();
				SQLiteParameter param6 = command.CreateParameter();
				SQLiteParameter param7 = command.CreateParameter();
				SQLiteParameter param8 = command.CreateParameter();
				SQLiteParameter param9 = command.CreateParameter();
				SQLiteParameter param10 = command.CreateParameter();
				SQLiteParameter param11 = command.CreateParameter();
				SQLiteParameter param12 = command.CreateParameter();
				SQLiteParameter param13 = command.CreateParameter();
				SQLiteParameter param14 = command.CreateParameter();
				SQLiteParameter param15 = command.CreateParameter();
				SQLiteParameter param16 = command.CreateParameter();
				SQLiteParameter param17 = command.CreateParameter();
				SQLiteParameter param18 = command.CreateParameter();
				SQLiteParameter param19 = command.CreateParameter();
				// Parameters are added in this order because the value assignments below address
				// them by index, from 0 for @equipmentfuelid up to 18 for @tax2; reordering one
				// list without the other binds values to the wrong columns.
				param1.ParameterName = "@equipmentfuelid";
				param2.ParameterName = "@deleted";
				param3.ParameterName = "@equipmentid";
				param4.ParameterName = "@fueltimestamp";
				param5.ParameterName = "@quantity";
				param6.ParameterName = "@quantityunit";
				param7.ParameterName = "@price";
				param8.ParameterName = "@priceunit";
				param9.ParameterName = "@machinehours";
				param10.ParameterName = "@vendor";
				param11.ParameterName = "@filledby";
				param12.ParameterName = "@farmcontactid";
				param13.ParameterName = "@fueltype";
				param14.ParameterName = "@notes";
				param15.ParameterName = "@description";
				param16.ParameterName = "@transactionnumber";
				param17.ParameterName = "@totalcost";
				param18.ParameterName = "@tax1";
				param19.ParameterName = "@tax2";
				command.Parameters.Add(param1);
				command.Parameters.Add(param2);
				command.Parameters.Add(param3);
				command.Parameters.Add(param4);
				command.Parameters.Add(param5);
				command.Parameters.Add(param6);
				command.Parameters.Add(param7);
				command.Parameters.Add(param8);
				command.Parameters.Add(param9);
				command.Parameters.Add(param10);
				command.Parameters.Add(param11);
				command.Parameters.Add(param12);
				command.Parameters.Add(param13);
				command.Parameters.Add(param14);
				command.Parameters.Add(param15);
				command.Parameters.Add(param16);
				command.Parameters.Add(param17);
				command.Parameters.Add(param18);
				command.Parameters.Add(param19);
			}
			command.Parameters[0].Value = this.EquipmentFuelID;
			long tempDeleted = this.Deleted ? 1 : 0;
			command.Parameters[1].Value = tempDeleted;
			command.Parameters[2].Value = this.EquipmentID;
			// Stored as long ticks, so the DateTimeKind is not kept.
			command.Parameters[3].Value = this.FuelTimeStamp.Ticks;
			command.Parameters[4].Value = this.Quantity;
			command.Parameters[5].Value = this.QuantityUnit;
			command.Parameters[6].Value = this.Price;
			command.Parameters[7].Value = this.PriceUnit;
			command.Parameters[8].Value = this.MachineHours;
			command.Parameters[9].Value = this.Vendor;
			command.Parameters[10].Value = this.FilledBy;
			command.Parameters[11].Value = this.FarmContactID;
			command.Parameters[12].Value = this.FuelType;
			command.Parameters[13].Value = this.Notes;
			command.Parameters[14].Value = this.Description;
			command.Parameters[15].Value = this.TransactionNumber;
			command.Parameters[16].Value = this.TotalCost;
			command.Parameters[17].Value = this.Tax1;
			command.Parameters[18].Value = this.Tax2;
			
			// The connection is not opened or closed here, so it must already be open.
			command.ExecuteNonQuery(); 
		}
		/// <summary>
		/// Uses StringLogicalComparer on TableName, so two rows with equal table names compare as 0
		/// whatever their row IDs; sorting a batch this way groups rows by table.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
