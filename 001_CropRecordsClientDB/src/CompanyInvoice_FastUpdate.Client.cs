/*
 * Holds one company invoice row received during sync and writes it to SQLite through a shared
 * command wrapper. FastInsert2 either creates a fresh command with a ten-parameter INSERT OR
 * REPLACE, disposing any earlier one, or, when ReuseCommand is true, only rebinds values on the
 * command already in the wrapper's Cmd1. CompareTo orders rows by table name so a caller can group
 * rows of one table together.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
namespace CropRecordsClientDB
{
	public class CompanyInvoice_FastUpdate : IBaseRow_FastUpdate
	{
		//'''PrimaryKey
		public System.Guid CompanyInvoiceID = System.Guid.Empty;
		public System.Guid CompanyID = System.Guid.Empty;
		public System.Guid GrowerID = System.Guid.Empty;
		public string InvoiceJson = "";
		/// <summary>
		/// Defaults to 0 here, whereas CompanyInvoice starts from the current UTC ticks.
		/// </summary>
		public long InvoiceDateTicks = 0;
		public string InvoiceDescription = "";
		public bool Released = false;
		public string InvoiceType = "";
		public string Season = "";
		public bool Deleted = false;
		
		public System.Guid UniqueRowID {
			get {
				return CompanyInvoiceID;
			}
		}
		/// <summary>
		/// Matches the table in the SQL below; changing it affects CompareTo ordering only.
		/// </summary>
		private string _TableName = "companyinvoices";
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
			
			// Rebuilding is needed whenever the previous command was for another table; with
			// ReuseCommand true, Cmd1 must already hold this exact statement and its ten
			// parameters.
			if ((!ReuseCommand)) {
				if (cw.Cmd1 == null) {
					cw.Cmd1 = cw.Connection.CreateCommand();
				} else {
					cw.Cmd1.Dispose();
					cw.Cmd1 = cw.Connection.CreateCommand();
				}
				cmd = cw.Cmd1;
				
				cmd.Parameters.Clear();
				
				// INSERT OR REPLACE overwrites a row with the same key, so replaying a revision
				// updates rather than duplicates the invoice.
				string sqlstatement = "INSERT OR REPLACE INTO companyinvoices (companyinvoiceid,deleted,companyid,growerid,invoicejson,invoicedateticks,invoicedescription,released,invoicetype,season) VALUES (@companyinvoiceid,@deleted,@companyid,@growerid,@invoicejson,@invoicedateticks,@invoicedescription,@released,@invoicetype,@season);";
				
				cmd.CommandText = sqlstatement;
				
				var prm1 = cmd.CreateParameter();
				var prm2 = cmd.CreateParameter();
				var prm3 = cmd.CreateParameter();
				var prm4 = cmd.CreateParameter();
				var prm5 = cmd.CreateParameter();
				var prm6 = cmd.CreateParameter();
				var prm7 = cmd.CreateParameter();
				var prm8 = cmd.CreateParameter();
				var prm9 = cmd.CreateParameter();
				var prm10 = cmd.CreateParameter();
				
				// The order of names here fixes the indexes used when values are bound below.
				prm1.ParameterName = "@companyinvoiceid";
				prm2.ParameterName = "@deleted";
				prm3.ParameterName = "@companyid";
				prm4.ParameterName = "@growerid";
				prm5.ParameterName = "@invoicejson";
				prm6.ParameterName = "@invoicedateticks";
				prm7.ParameterName = "@invoicedescription";
				prm8.ParameterName = "@released";
				prm9.ParameterName = "@invoicetype";
				prm10.ParameterName = "@season";
				
				cmd.Parameters.Add(prm1);
				cmd.Parameters.Add(prm2);
				cmd.Parameters.Add(prm3);
				cmd.Parameters.Add(prm4);
				cmd.Parameters.Add(prm5);
				cmd.Parameters.Add(prm6);
				cmd.Parameters.Add(prm7);
				cmd.Parameters.Add(prm8);
				cmd.Parameters.Add(prm9);
				cmd.Parameters.Add(prm10);
				
			}
			
			// Indexes 0 to 9 follow the order the parameters were added: id, deleted, company,
			// grower, json, ticks, description, released, type, season.
			cmd.Parameters[0].Value = CompanyInvoiceID;
			// Deleted is stored as 1 for true and 0 for false.
			long dval = (Deleted ? 1 : 0);
			cmd.Parameters[1].Value = dval;
			
			cmd.Parameters[2].Value = CompanyID;
			cmd.Parameters[3].Value = GrowerID;
			cmd.Parameters[4].Value = InvoiceJson;
			cmd.Parameters[5].Value = InvoiceDateTicks;
			cmd.Parameters[6].Value = InvoiceDescription;
			// Released is bound as a bool value, not converted to a long like Deleted above.
			cmd.Parameters[7].Value = Released;
			cmd.Parameters[8].Value = InvoiceType;
			cmd.Parameters[9].Value = Season;
			
			cmd.ExecuteNonQuery();
			
		}
		

		//'''********************************************************************************************
		//'''CompareTo -- attach the CompareTo method to handled sorting by TableName - used for Fast Update
		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			// Compares only TableName with a logical string comparison, so rows of the same table
			// compare as equal.
			return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
		
	}
}
