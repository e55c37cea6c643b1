/*
 * Holds one farm-field setting row as plain fields and writes it into the farmfieldsettings table
 * with INSERT OR REPLACE, so any row with the same ID is overwritten. The write goes through the
 * shared SQLite command on a command wrapper. The first call of a batch must pass ReuseCommand
 * false so the statement and its six parameters get built; later calls can pass true and only
 * refill the values. CompareTo orders such rows by table name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB;
    public class FarmFieldSetting_FastUpdate: IBaseRow_FastUpdate
    {
        public Guid FarmFieldSettingID = Guid.Empty;
		public Guid FarmID = Guid.Empty;

		public Guid FieldID = Guid.Empty;

		public Boolean Active = true;

		public Boolean AutoGenerateWaterMaps = true;
		public Boolean Deleted = false;
        /// <summary>
        /// Key that identifies this row among fast updates; it is the setting's own ID.
        /// </summary>
        public Guid UniqueRowID
        {
			get { return FarmFieldSettingID; }
        }
        string _TableName = "farmfieldsettings";
        public string TableName { get
            { 
				return _TableName;
			}
            set { 
				_TableName = value; 
			}
        }

		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

			SQLiteCommand Cmd1 = commandWrapperSQLite.Cmd1;
			// With false, any earlier command on the wrapper is disposed and replaced by a fresh
			// one carrying this insert text and parameter list. With true, the wrapper's existing
			// command is used as is, so it must already hold this table's statement.
			if (!ReuseCommand)
			{
				if (commandWrapperSQLite.Cmd1 == null)
				{
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				else
				{
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}

				Cmd1 = commandWrapperSQLite.Cmd1;

				Cmd1.Parameters.Clear();

				String SQL1 = "INSERT OR REPLACE INTO farmfieldsettings (farmfieldsettingid,deleted,farmid,fieldid,active,autogeneratewatermaps) VALUES (@farmfieldsettingid,@deleted,@farmid,@fieldid,@active,@autogeneratewatermaps);";
				Cmd1.CommandText = SQL1;

				SQLiteParameter farmfieldsettingidParameter = Cmd1.CreateParameter();
				SQLiteParameter deletedParameter = Cmd1.CreateParameter();
				SQLiteParameter farmidParameter = Cmd1.CreateParameter();
				SQLiteParameter fieldidParameter = Cmd1.CreateParameter();
				SQLiteParameter activeParameter = Cmd1.CreateParameter();
				SQLiteParameter autogeneratewatermapsParameter = Cmd1.CreateParameter();

				farmfieldsettingidParameter.ParameterName = "@farmfieldsettingid";
				deletedParameter.ParameterName = "@deleted";
				farmidParameter.ParameterName = "@farmid";
				fieldidParameter.ParameterName = "@fieldid";
				activeParameter.ParameterName = "@active";
				autogeneratewatermapsParameter.ParameterName = "@autogeneratewatermaps";

				Cmd1.Parameters.Add(farmfieldsettingidParameter);
				Cmd1.Parameters.Add(deletedParameter);
				Cmd1.Parameters.Add(farmidParameter);
				Cmd1.Parameters.Add(fieldidParameter);
				Cmd1.Parameters.Add(activeParameter);
				Cmd1.Parameters.Add(autogeneratewatermapsParameter);

			}

			
			// Values are bound by index, so these positions must follow the Add order above: ID,
			// deleted, farm, field, active, water maps.
			Cmd1.Parameters[0].Value = FarmFieldSettingID;

			// Deleted is stored as an integer: true is written as 1, false as 0.
			long d = (Deleted == true) ? 1 : 0;
			Cmd1.Parameters[1].Value = d;

			Cmd1.Parameters[2].Value = FarmID;

			Cmd1.Parameters[3].Value = FieldID;

			Cmd1.Parameters[4].Value = Active;

			Cmd1.Parameters[5].Value = AutoGenerateWaterMaps;


			Cmd1.ExecuteNonQuery();
		}
		/// <summary>
		/// Orders rows by their table names through StringLogicalComparer.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
