/*
 * Holds one air drill packer type row received during sync and writes it into the
 * airdrillpackertypes table through a command shared across a batch. The first row of a batch,
 * called with ReuseCommand false, builds the INSERT OR REPLACE command and its parameters on the
 * wrapper's connection. Later rows of the same table only set values and execute. CompareTo orders
 * rows by table name so that rows of one table can be grouped into such a batch.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
	public class AirDrillPackerType_FastUpdate : IBaseRow_FastUpdate
	{
		/// <summary>
		/// The key the batch uses for this row, which is the packer type ID.
		/// </summary>
		public Guid UniqueRowID
		{
			get {return AirDrillPackerTypeID;}
		}
		public Guid AirDrillPackerTypeID = Guid.Empty;
		public string PackerType = "";
		public string Description = "";
		public long SortOrder = 0;
        public bool Obsolete = default(bool);
        public bool Deleted = default(bool);
		private string _TableName = "airdrillpackertypes";
		public string TableName { get { return _TableName; } set { _TableName = value; } }
		/// <summary>
		/// ReuseCommand false disposes any previous Cmd1 and builds a fresh one. ReuseCommand true
		/// assumes Cmd1 already holds this exact statement from an earlier call on this table.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
			System.Data.SQLite.SQLiteCommand cmd1 = commandWrapperSQLite.Cmd1;

			if (ReuseCommand == false)
			{
				// Create new command if getting ready to process new list
				if (commandWrapperSQLite.Cmd1 == null)
				{
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				else
				{
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				cmd1 = commandWrapperSQLite.Cmd1;
				cmd1.Parameters.Clear();

				// INSERT OR REPLACE makes a row that conflicts on a unique key overwrite the
				// stored one instead of failing.
				var sql = "INSERT OR REPLACE INTO airdrillpackertypes (airdrillpackertypeid,obsolete,packertype,description,sortorder,deleted) " +
				 "VALUES (@airdrillpackertypeid,@obsolete,@packertype,@description,@sortorder,@deleted);";
				cmd1.CommandText = sql;

				var airdrillpackertypeidParameter = cmd1.CreateParameter();
				var obsoleteParameter = cmd1.CreateParameter();
				var packertypeParameter = cmd1.CreateParameter();
				var descriptionParameter = cmd1.CreateParameter();
				var sortorderParameter = cmd1.CreateParameter();
				var deletedParameter = cmd1.CreateParameter();

				airdrillpackertypeidParameter.ParameterName = "@airdrillpackertypeid";
				obsoleteParameter.ParameterName = "@obsolete";
				packertypeParameter.ParameterName = "@packertype";
				descriptionParameter.ParameterName = "@description";
				sortorderParameter.ParameterName = "@sortorder";
				deletedParameter.ParameterName = "@deleted";
	
				// The Add order fixes the indexes that the value assignments below rely on: 0 id,
				// 1 obsolete, 2 packertype, 3 description, 4 sortorder, 5 deleted.
				cmd1.Parameters.Add(airdrillpackertypeidParameter);
				cmd1.Parameters.Add(obsoleteParameter);
				cmd1.Parameters.Add(packertypeParameter);
				cmd1.Parameters.Add(descriptionParameter);
				cmd1.Parameters.Add(sortorderParameter);
				cmd1.Parameters.Add(deletedParameter);
			}
			
			// Set the values for the new object
			cmd1.Parameters[0].Value = AirDrillPackerTypeID;
			// Booleans are written as integers, so true becomes 1 and false becomes 0.
			long Obsolete2 = Obsolete == true ? 1 : 0;
			cmd1.Parameters[1].Value = Obsolete2;
			cmd1.Parameters[2].Value = PackerType;
			cmd1.Parameters[3].Value = Description;
			cmd1.Parameters[4].Value = SortOrder;
			long Deleted2 = Deleted == true ? 1 : 0;
			cmd1.Parameters[5].Value = Deleted2;
			cmd1.ExecuteNonQuery();
		}
		/// <summary>
		/// Compares only table names with a logical string comparison, so rows of one table sort
		/// together whatever their IDs.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
	}
}
