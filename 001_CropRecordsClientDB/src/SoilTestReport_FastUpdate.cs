/*
 * Carries one soil test report row as plain public fields for batched writes, outside the
 * SoilTestReport object. FastInsert2 writes the row with INSERT OR REPLACE, either building a
 * fresh command with nine named parameters or reusing the existing one and only replacing the
 * values by position. CompareTo orders rows by TableName with StringLogicalComparer, so a batch
 * can be sorted into groups of rows for the same table.
 */
namespace CropRecordsClientDB
{
	using System;
	using CropRecordsPCL.Models;
	using System.Data.SQLite;
    using CropRecordsPCL.Helper;
    public class SoilTestReport_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
       public Guid UniqueRowID { get { return SoilTestReportID; } }
       public Guid SoilTestReportID = Guid.Empty;
       public Guid FarmID = Guid.Empty;
       public Guid FarmContactID = Guid.Empty;
       public string Description = "";
       public string Format = "";
       public string ReportDataVersion = "";
       public string ReportDataJSON = "";
	    /// <summary>
	    /// Defaults to the moment of construction, so an unset date is never the zero DateTime.
	    /// </summary>
	    public DateTime ReportDate = DateTime.UtcNow;
       public bool Deleted;
       /// <summary>
       /// Also used as the grouping key in CompareTo and passed to the revision builder in the
       /// factories.
       /// </summary>
       public string TableName { get; set; } = "soiltestreports";
       
       /// <summary>
       /// With ReuseCommand true, Cmd1 must already hold this class's nine parameters from an
       /// earlier call made with ReuseCommand false, because values are assigned by index 0 to 8.
       /// </summary>
       public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
       {
		CommandWrapperSQLite commandSQLite = ((CommandWrapperSQLite)commandWrapper);
        SQLiteCommand cmd = commandSQLite.Cmd1;
        
        if (!ReuseCommand)
        {
            // Any previous command on the wrapper, which may be set up for another table, is
            // disposed and replaced before this table's command is built.
            if (commandSQLite.Cmd1 == null) commandSQLite.Cmd1 = commandSQLite.Connection.CreateCommand();
            else 
            {
                commandSQLite.Cmd1.Dispose();
                commandSQLite.Cmd1 = commandSQLite.Connection.CreateCommand(); 
            }
            cmd = commandSQLite.Cmd1;
            cmd.Parameters.Clear();
            // On a conflict with a unique key, SQLite deletes the existing row and inserts this
            // one, so the same statement covers both new and changed reports.
            string sqlStatement = "INSERT OR REPLACE INTO soiltestreports (soiltestreportid,deleted,farmid,farmcontactid,description,format,reportdataversion,reportdatajson,reportdate) VALUES (@soiltestreportid,@deleted,@farmid,@farmcontactid,@description,@format,@reportdataversion,@reportdatajson,@reportdate);";
            cmd.CommandText = sqlStatement;
            
		    SQLiteParameter p_soiltestreportid = cmd.CreateParameter();
			 SQLiteParameter p_deleted = cmd.CreateParameter();
		    SQLiteParameter p_farmid = cmd.CreateParameter();
		    SQLiteParameter p_farmcontactid = cmd.CreateParameter();
		    SQLiteParameter p_description = cmd.CreateParameter();
		    SQLiteParameter p_format = cmd.CreateParameter();
		    SQLiteParameter p_reportdataversion = cmd.CreateParameter();
		    SQLiteParameter p_reportdatajson = cmd.CreateParameter();
		    SQLiteParameter p_reportdate = cmd.CreateParameter();
			 
            p_soiltestreportid.ParameterName = "@soiltestreportid";
             p_deleted.ParameterName = "@deleted";
            p_farmid.ParameterName = "@farmid";
            p_farmcontactid.ParameterName = "@farmcontactid";
            p_description.ParameterName = "@description";
            p_format.ParameterName = "@format";
            p_reportdataversion.ParameterName = "@reportdataversion";
            p_reportdatajson.ParameterName = "@reportdatajson";
            p_reportdate.ParameterName = "@reportdate";
            cmd.Parameters.Add(p_soiltestreportid);
            cmd.Parameters.Add(p_deleted);
            cmd.Parameters.Add(p_farmid);
            cmd.Parameters.Add(p_farmcontactid);
            cmd.Parameters.Add(p_description);
            cmd.Parameters.Add(p_format);
            cmd.Parameters.Add(p_reportdataversion);
            cmd.Parameters.Add(p_reportdatajson);
            cmd.Parameters.Add(p_reportdate);
            
        }
        
        // The indices follow the order in which the parameters were added above, with
        // soiltestreportid at 0 and reportdate at 8.
        cmd.Parameters[0].Value = SoilTestReportID;
        long  DeletedL =  Deleted == false ? 0 : 1;
        cmd.Parameters[1].Value = DeletedL;
        cmd.Parameters[2].Value = FarmID;
        cmd.Parameters[3].Value = FarmContactID;
        cmd.Parameters[4].Value = Description;
        cmd.Parameters[5].Value = Format;
        cmd.Parameters[6].Value = ReportDataVersion;
        cmd.Parameters[7].Value = ReportDataJSON;
        // Stored as a tick count, matching how SoilTestReport writes and reads reportdate.
        cmd.Parameters[8].Value = ReportDate.Ticks;
        cmd.ExecuteNonQuery();
       }
       
	    /// <summary>
	    /// Only TableName is compared, so any two rows for the same table compare equal.
	    /// </summary>
	    public int CompareTo(IBaseRow_FastUpdate baserow2)
	    {
		return StringLogicalComparer.Compare(TableName, baserow2.TableName);
	    }
    }
}
