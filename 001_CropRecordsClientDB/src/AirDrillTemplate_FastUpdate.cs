/*
 * Holds one air drill template row received during sync and writes it into the airdrilltemplates
 * table through a command shared across a batch. The first row of a batch, called with
 * ReuseCommand false, builds the INSERT OR REPLACE command with its eleven parameters on the
 * wrapper's connection. Later rows of the same table only set values by index and execute.
 * CompareTo orders rows by table name so that such batches can be formed.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
	public class AirDrillTemplate_FastUpdate : IBaseRow_FastUpdate
	{
		/// <summary>
		/// The key the batch uses for this row, which is the template ID.
		/// </summary>
		public Guid UniqueRowID
		{
			get {return AirDrillTemplateID;}
		}
		public Guid AirDrillTemplateID = Guid.Empty;
		public string Manufacturer = "";
		public string Model = "";
		public string DrillType = "";
		public string DrillWidths = "";
		public string DrillWidthUnit = "";
		public string RowSpacings = "";
		public string RowSpacingUnit = "";
		/// <summary>
		/// Stored exactly as given; this class neither parses nor checks the JSON.
		/// </summary>
		public string PackerTypesJSON = "";
        public bool Obsolete = default(bool);
        public bool Deleted = default(bool);
		/// <summary>
		/// The table name is settable, and CompareTo sorts on it, so changing it moves this row
		/// into a different group.
		/// </summary>
		private string _TableName = "airdrilltemplates";
		public string TableName { get { return _TableName; } set { _TableName = value; } }
		/// <summary>
		/// Casts the wrapper to its SQLite form. ReuseCommand false disposes any previous Cmd1 and
		/// builds a fresh one. ReuseCommand true assumes Cmd1 already holds this exact statement
		/// from an earlier call, because another table's command would have different parameters.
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
				// stored one, so applying the same change twice does not fail.
				var sql = "INSERT OR REPLACE INTO airdrilltemplates (airdrilltemplateid,obsolete,manufacturer,model,drilltype,drillwidths,drillwidthunit,rowspacings,rowspacingunit,packertypesjson,deleted) " +
				 "VALUES (@airdrilltemplateid,@obsolete,@manufacturer,@model,@drilltype,@drillwidths,@drillwidthunit,@rowspacings,@rowspacingunit,@packertypesjson,@deleted);";
				cmd1.CommandText = sql;

				var airdrilltemplateidParameter = cmd1.CreateParameter();
				var obsoleteParameter = cmd1.CreateParameter();
				var manufacturerParameter = cmd1.CreateParameter();
				var modelParameter = cmd1.CreateParameter();
				var drilltypeParameter = cmd1.CreateParameter();
				var drillwidthsParameter = cmd1.CreateParameter();
				var drillwidthunitParameter = cmd1.CreateParameter();
				var rowspacingsParameter = cmd1.CreateParameter();
				var rowspacingunitParameter = cmd1.CreateParameter();
				var packertypesjsonParameter = cmd1.CreateParameter();
				var deletedParameter = cmd1.CreateParameter();

				airdrilltemplateidParameter.ParameterName = "@airdrilltemplateid";
				obsoleteParameter.ParameterName = "@obsolete";
				manufacturerParameter.ParameterName = "@manufacturer";
				modelParameter.ParameterName = "@model";
				drilltypeParameter.ParameterName = "@drilltype";
				drillwidthsParameter.ParameterName = "@drillwidths";
				drillwidthunitParameter.ParameterName = "@drillwidthunit";
				rowspacingsParameter.ParameterName = "@rowspacings";
				rowspacingunitParameter.ParameterName = "@rowspacingunit";
				packertypesjsonParameter.ParameterName = "@packertypesjson";
				deletedParameter.ParameterName = "@deleted";
	
				// The Add order sets the indexes used below: 0 id, 1 obsolete, 2 manufacturer, 3
				// model, 4 drilltype, 5 drillwidths, 6 drillwidthunit, 7 rowspacings, 8
				// rowspacingunit, 9 packertypesjson, 10 deleted. Only this order matters, not the
				// column order in the SQL.
				cmd1.Parameters.Add(airdrilltemplateidParameter);
				cmd1.Parameters.Add(obsoleteParameter);
				cmd1.Parameters.Add(manufacturerParameter);
				cmd1.Parameters.Add(modelParameter);
				cmd1.Parameters.Add(drilltypeParameter);
				cmd1.Parameters.Add(drillwidthsParameter);
				cmd1.Parameters.Add(drillwidthunitParameter);
				cmd1.Parameters.Add(rowspacingsParameter);
				cmd1.Parameters.Add(rowspacingunitParameter);
				cmd1.Parameters.Add(packertypesjsonParameter);
				cmd1.Parameters.Add(deletedParameter);
			}
			
			// Set the values for the new object
			cmd1.Parameters[0].Value = AirDrillTemplateID;
			// Booleans are written as integers, so true becomes 1 and false becomes 0.
			long Obsolete2 = Obsolete == true ? 1 : 0;
			cmd1.Parameters[1].Value = Obsolete2;
			cmd1.Parameters[2].Value = Manufacturer;
			cmd1.Parameters[3].Value = Model;
			cmd1.Parameters[4].Value = DrillType;
			cmd1.Parameters[5].Value = DrillWidths;
			cmd1.Parameters[6].Value = DrillWidthUnit;
			cmd1.Parameters[7].Value = RowSpacings;
			cmd1.Parameters[8].Value = RowSpacingUnit;
			cmd1.Parameters[9].Value = PackerTypesJSON;
			long Deleted2 = Deleted == true ? 1 : 0;
			cmd1.Parameters[10].Value = Deleted2;
			cmd1.ExecuteNonQuery();
		}
		/// <summary>
		/// Compares only table names, so two rows with the default table name compare equal, and
		/// rows of different tables sort by logical name order.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
	}
}
