/*
 * Writes one filereferences row through a command shared on the wrapper, so many rows can be
 * written without rebuilding the SQL each time. When FastInsert2 is called with ReuseCommand
 * false, it replaces the wrapper's Cmd1 with a new command that carries the INSERT OR REPLACE text
 * and nine named parameters. Later calls with ReuseCommand true only set the parameter values and
 * execute. Values are assigned by position, so the order in which parameters are added must match
 * the indexes used to fill them. CompareTo orders rows by table name.
 */
using System;
using System.Data.SQLite;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using NLog;
using CropRecordsPCL.Helper;
using CropRecordsPCL;
using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
    public class FileReference_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Public fields that mirror the filereferences columns written below, including a Deleted
        /// flag.
        /// </summary>
        public Guid FileReferenceID = Guid.Empty;
        public string FileName = "";
        public long FileDateChangedTicks = 0;
        public long FileDateCreatedTicks = 0;
        public String MD5checksum = "";
        public String SHA1checksum = "";
        public long FileSize = 0;
        public Boolean Obsolete = false;
        public Boolean Deleted = false;

        /// <summary>
        /// The row's identity is its FileReferenceID.
        /// </summary>
        public Guid UniqueRowID { get { return this.FileReferenceID; } }
        public string TableName { get; set; } = "filereferences";
		public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, Boolean ReuseCommand)
		{
			// The cast throws InvalidCastException when the wrapper is not a CommandWrapperSQLite.
			var connectWrapper = (CommandWrapperSQLite)commandWrapper;

			// With ReuseCommand true, cmd is the command left by an earlier setup call on the same
			// wrapper.
			SQLiteCommand cmd = connectWrapper.Cmd1;

			// If we are not reusing the command then create a new one
			// and add the parameters
			if (ReuseCommand == false)
			{
				// Dispose of the old command if it already exists
				if (connectWrapper.Cmd1 == null)
				{
					connectWrapper.Cmd1 = connectWrapper.Connection.CreateCommand();
				}
				else
				{
					// The previous command is disposed before it is replaced, so the wrapper holds
					// only the new one.
					connectWrapper.Cmd1.Dispose();
					connectWrapper.Cmd1 = connectWrapper.Connection.CreateCommand();
				}

				// Setup a shorter name for the Command object
				cmd = connectWrapper.Cmd1;

				cmd.Parameters.Clear();

				// INSERT OR REPLACE overwrites an existing row when a unique key conflicts, so the
				// same call both inserts and updates.
				string query = "INSERT OR REPLACE INTO filereferences (filereferenceid,filedatechangedticks,filedatecreatedticks,md5checksum,sha1checksum,filesize,filename,obsolete,deleted)" +
					" VALUES (@filereferenceid,@filedatechangedticks,@filedatecreatedticks,@md5checksum,@sha1checksum,@filesize,@filename,@obsolete,@deleted);";

				cmd.CommandText = query;
				

				// Create all the parameters we plan on using
				// ***NOTE*** commandText has to be created 1 line before
				// this below code
				SQLiteParameter param0 = cmd.CreateParameter();
				SQLiteParameter param1 = cmd.CreateParameter();
				SQLiteParameter param2 = cmd.CreateParameter();
				SQLiteParameter param3 = cmd.CreateParameter();
				SQLiteParameter param4 = cmd.CreateParameter();
				SQLiteParameter param5 = cmd.CreateParameter();
				SQLiteParameter param6 = cmd.CreateParameter();
				SQLiteParameter param7 = cmd.CreateParameter();
				SQLiteParameter param8 = cmd.CreateParameter();

				param0.ParameterName = "@filereferenceid";
				param1.ParameterName = "@filedatechangedticks";
				param2.ParameterName = "@filedatecreatedticks";
				param3.ParameterName = "@md5checksum";
				param4.ParameterName = "@sha1checksum";
				param5.ParameterName = "@filesize";
				param6.ParameterName = "@filename";
				param7.ParameterName = "@obsolete";
				param8.ParameterName = "@deleted";
				
				// The Add order here fixes indexes 0 to 8, which the value assignments below rely
				// on.
				cmd.Parameters.Add(param0);
				cmd.Parameters.Add(param1);
				cmd.Parameters.Add(param2);
				cmd.Parameters.Add(param3);
				cmd.Parameters.Add(param4);
				cmd.Parameters.Add(param5);
				cmd.Parameters.Add(param6);
				cmd.Parameters.Add(param7);
				cmd.Parameters.Add(param8);
			}

			// Make sure that we have enough parameters to setup
			// there will be an exception thrown if we don't
			cmd.Parameters[0].Value = this.FileReferenceID;
			cmd.Parameters[1].Value = this.FileDateChangedTicks;
			cmd.Parameters[2].Value = this.FileDateCreatedTicks;
			cmd.Parameters[3].Value = this.MD5checksum;
			cmd.Parameters[4].Value = this.SHA1checksum;
			cmd.Parameters[5].Value = this.FileSize;
			cmd.Parameters[6].Value = this.FileName;
			// Booleans are written as Int64 values 1 or 0.
			Int64 obsolete = (this.Obsolete == true) ? 1 : 0; cmd.Parameters[7].Value = obsolete;
			Int64 deleted = (this.Deleted == true) ? 1 : 0; cmd.Parameters[8].Value = deleted;

			// And execute
			cmd.ExecuteNonQuery();
		}

		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			// The comparison uses only TableName, so sorting groups rows by table and ignores row
			// content.
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
	}
}
