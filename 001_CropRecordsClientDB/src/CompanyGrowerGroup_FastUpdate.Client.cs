/*
 * Holds one company grower group row received during sync and writes it to SQLite through a shared
 * command wrapper. FastInsert2 either builds a fresh parameterized INSERT OR REPLACE on the
 * wrapper's connection, or, when ReuseCommand is true, only rebinds values on the command already
 * held in the wrapper's Cmd1. CompareTo orders rows by table name, so a caller can sort mixed rows
 * and keep those for one table together.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
namespace CropRecordsClientDB
{
	public class CompanyGrowerGroup_FastUpdate : IBaseRow_FastUpdate
	{
		//'''PrimaryKey
		public System.Guid CompanyGrowerGroupID = System.Guid.Empty;
		public System.Guid CompanyID = System.Guid.Empty;
		public string GrowerGroupName = "";
		public string FileSyncDirectoryName = "";
		public bool Deleted = false;
		
		public System.Guid UniqueRowID {
			get {
				return CompanyGrowerGroupID;
			}
		}
		/// <summary>
		/// Matches the table FastInsert2 writes to; changing it alters CompareTo ordering but not
		/// the SQL text below.
		/// </summary>
		private string _TableName = "companygrowergroups";
		public string TableName {
			get {
				return _TableName;
			}
			set {
				this._TableName = value;
			}
		}
		
		//'''Insert Command

		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand cmd = cw.Cmd1;
			
			// With ReuseCommand false, any earlier command is disposed and replaced, and the
			// statement and its five parameters are rebuilt; with true, Cmd1 must already hold
			// this same statement and parameter layout.
			if ((!ReuseCommand)) {
				if (cw.Cmd1 == null) {
					cw.Cmd1 = cw.Connection.CreateCommand();
				} else {
					cw.Cmd1.Dispose();
					cw.Cmd1 = cw.Connection.CreateCommand();
				}
				cmd = cw.Cmd1;
				
				cmd.Parameters.Clear();
				
				// INSERT OR REPLACE overwrites an existing row with the same key instead of
				// failing, so applying the same revision twice leaves one row.
				string sqlstatement = "INSERT OR REPLACE INTO companygrowergroups (companygrowergroupid,deleted,companyid,growergroupname,filesyncdirectoryname) VALUES (@companygrowergroupid,@deleted,@companyid,@growergroupname,@filesyncdirectoryname);";
				
				cmd.CommandText = sqlstatement;
				
				var prm1 = cmd.CreateParameter();
				var prm2 = cmd.CreateParameter();
				var prm3 = cmd.CreateParameter();
				var prm4 = cmd.CreateParameter();
				var prm5 = cmd.CreateParameter();
				
				prm1.ParameterName = "@companygrowergroupid";
				prm2.ParameterName = "@deleted";
				prm3.ParameterName = "@companyid";
				prm4.ParameterName = "@growergroupname";
				prm5.ParameterName = "@filesyncdirectoryname";
				
				cmd.Parameters.Add(prm1);
				cmd.Parameters.Add(prm2);
				cmd.Parameters.Add(prm3);
				cmd.Parameters.Add(prm4);
				cmd.Parameters.Add(prm5);
				
			}
			
			// Values are bound by position, so indexes 0 to 4 must follow the order the parameters
			// were added: id, deleted, company, name, directory.
			cmd.Parameters[0].Value = CompanyGrowerGroupID;
			// Deleted is stored as an integer, 1 for true and 0 for false.
			long dval = (Deleted ? 1 : 0);
			cmd.Parameters[1].Value = dval;
			
			cmd.Parameters[2].Value = CompanyID;
			cmd.Parameters[3].Value = GrowerGroupName;
			cmd.Parameters[4].Value = FileSyncDirectoryName;
			
			cmd.ExecuteNonQuery();
			
		}
		

		//'''********************************************************************************************
		//'''CompareTo -- attach the CompareTo method to handled sorting by TableName - used for Fast Update
		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			// Compares only TableName with a logical string comparison, so two rows of the same
			// table compare as equal whatever their IDs.
			return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
		
	}
}
