/*
 * Holds one farm map row as plain fields and writes it into farmmaps with INSERT OR REPLACE, so
 * any row with the same ID is overwritten. The write goes through the shared SQLite command on a
 * command wrapper. Pass ReuseCommand false on the first call of a batch to build the statement and
 * its eight parameters; later calls with true only change the values. CompareTo orders rows by
 * table name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;

using System.Data.SQLite;

namespace CropRecordsClientDB;
    public class FarmMap_FastUpdate: IBaseRow_FastUpdate
    {
        public Guid FarmMapID = Guid.Empty;

        public Guid FarmID = Guid.Empty;

        public Guid FileReferenceID = Guid.Empty;

        public String FarmMapNotes = "";

        /// <summary>
        /// Written as ticks, the same form FarmMap reads back as a UTC time.
        /// </summary>
        public DateTime DateCreated = DateTime.UtcNow;

        public double AcresNominal = 0;
        public double AcresGPS = 0;
        public Boolean Deleted = false;
        public Guid UniqueRowID
        {
			get { return FarmMapID; }
        }
        
        /// <summary>
        /// CompareTo and callers read this name; the insert statement below names its table
        /// directly.
        /// </summary>
        public string TableName { get; set; } = "farmmaps";

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand Cmd1 = commandWrapperSQLite.Cmd1;
            // With false, any earlier command is disposed and replaced by one holding this
            // statement and parameter list. With true, the existing command must already hold
            // them, since only values are set below.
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

                String SQL1 = "INSERT OR REPLACE INTO farmmaps (farmmapid,deleted,farmid,filereferenceid,farmmapnotes,acresnominal,acresgps,datecreated) VALUES (@farmmapid,@deleted,@farmid,@filereferenceid,@farmmapnotes,@acresnominal,@acresgps,@datecreated);";
                Cmd1.CommandText = SQL1;

				SQLiteParameter farmmapidParameter = Cmd1.CreateParameter();
				SQLiteParameter deletedParameter = Cmd1.CreateParameter();
				SQLiteParameter farmidParameter = Cmd1.CreateParameter();
				SQLiteParameter filereferenceidParameter = Cmd1.CreateParameter();
				SQLiteParameter farmmapnotesParameter = Cmd1.CreateParameter();
				SQLiteParameter acresnominalParameter=Cmd1.CreateParameter();
				SQLiteParameter acresgpsParameter = Cmd1.CreateParameter();
				SQLiteParameter datecreatedParameter = Cmd1.CreateParameter();

				farmmapidParameter.ParameterName = "@farmmapid";
				deletedParameter.ParameterName = "@deleted";
				farmidParameter.ParameterName = "@farmid";
				filereferenceidParameter.ParameterName = "@filereferenceid";
				farmmapnotesParameter.ParameterName = "@farmmapnotes";
				acresnominalParameter.ParameterName = "@acresnominal";
				acresgpsParameter.ParameterName = "@acresgps";
				datecreatedParameter.ParameterName = "@datecreated";

				Cmd1.Parameters.Add(farmmapidParameter);
				Cmd1.Parameters.Add(deletedParameter);
                Cmd1.Parameters.Add(farmidParameter);
				Cmd1.Parameters.Add(filereferenceidParameter);
				Cmd1.Parameters.Add(farmmapnotesParameter);
				Cmd1.Parameters.Add(acresnominalParameter);
				Cmd1.Parameters.Add(acresgpsParameter);
				Cmd1.Parameters.Add(datecreatedParameter);
			}

            
            // Values go in by index, so positions must follow the Add order above: ID, deleted,
            // farm, file reference, notes, nominal acres, GPS acres, creation ticks.
            Cmd1.Parameters[0].Value = FarmMapID;

			// For example, Deleted true is written as 1, and false as 0.
			long d = (Deleted == true) ? 1 : 0;
			Cmd1.Parameters[1].Value = d;

			Cmd1.Parameters[2].Value = FarmID;

			Cmd1.Parameters[3].Value = FileReferenceID;

			Cmd1.Parameters[4].Value = FarmMapNotes;

			Cmd1.Parameters[5].Value = AcresNominal;

			Cmd1.Parameters[6].Value = AcresGPS;

			Cmd1.Parameters[7].Value = DateCreated.Ticks;


			Cmd1.ExecuteNonQuery();
        }
		public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
	}
