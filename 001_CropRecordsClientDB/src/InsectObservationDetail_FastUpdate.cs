/*
 * A lightweight copy of an insect observation detail row, used to write synced rows in bulk
 * through a shared command wrapper. FastInsert2 writes with INSERT OR REPLACE. When ReuseCommand
 * is false, it builds a fresh command with seven parameters. When it is true, it only refills the
 * values of the wrapper's existing Cmd1, so an earlier call must have prepared this same statement
 * on it. CompareTo orders rows by table name only.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB {
  public class InsectObservationDetail_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate> {
    public bool Deleted = false;
    public string TableName { get; set;} = "insectobservationdetails";
    public Guid InsectObservationDetailID = Guid.Empty;
    public Guid WeedObservationID = Guid.Empty;
    public DateTime DateCreated = DateTime.UtcNow;
    public string Severity = "";
    public string Distribution = "";
    public string InsectName = "";
    /// <summary>
    /// Exposes the primary key so that callers can identify this row without knowing the concrete
    /// type.
    /// </summary>
    public Guid UniqueRowID {
      get { return InsectObservationDetailID; }
    }
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand) {
      SQLiteCommand cmd = ((CommandWrapperSQLite) commandWrapper).Cmd1;
      // When not reusing, any existing Cmd1 is disposed and replaced, so the new statement and
      // parameters start clean.
      if(!ReuseCommand) {
        if(((CommandWrapperSQLite) commandWrapper).Cmd1 is null) {
          ((CommandWrapperSQLite) commandWrapper).Cmd1 = ((CommandWrapperSQLite) commandWrapper).Connection.CreateCommand();
        }
        else {
          ((CommandWrapperSQLite) commandWrapper).Cmd1!.Dispose();
          ((CommandWrapperSQLite) commandWrapper).Cmd1 = ((CommandWrapperSQLite) commandWrapper).Connection.CreateCommand();
        }
        cmd = ((CommandWrapperSQLite) commandWrapper).Cmd1!;
        cmd.Parameters.Clear();
        // INSERT OR REPLACE overwrites any row with the same primary key, so applying the same
        // revision twice still leaves a single row.
        string insertSQL = $"INSERT OR REPLACE INTO insectobservationdetails (insectobservationdetailid,deleted,weedobservationid,datecreated,severity,distribution,insectname) "+
                                    $"VALUES (@insectobservationdetailid,@deleted,@weedobservationid,@datecreated,@severity,@distribution,@insectname);";
        cmd.CommandText = insertSQL;
        var param_insectobservationdetailid = cmd.CreateParameter();
        var param_deleted = cmd.CreateParameter();
        var param_weedobservationid = cmd.CreateParameter();
        var param_datecreated = cmd.CreateParameter();
        var param_severity = cmd.CreateParameter();
        var param_distribution = cmd.CreateParameter();
        var param_insectname = cmd.CreateParameter();
        param_insectobservationdetailid.ParameterName = "@insectobservationdetailid";
        param_deleted.ParameterName = "@deleted";
        param_weedobservationid.ParameterName = "@weedobservationid";
        param_datecreated.ParameterName = "@datecreated";
        param_severity.ParameterName = "@severity";
        param_distribution.ParameterName = "@distribution";
        param_insectname.ParameterName = "@insectname";
        cmd.Parameters.Add(param_insectobservationdetailid);
        cmd.Parameters.Add(param_deleted);
        cmd.Parameters.Add(param_weedobservationid);
        cmd.Parameters.Add(param_datecreated);
        cmd.Parameters.Add(param_severity);
        cmd.Parameters.Add(param_distribution);
        cmd.Parameters.Add(param_insectname);
      }
      // The values are set by index, so positions 0 to 6 must stay in the order the parameters
      // were added above.
      cmd.Parameters[0].Value = InsectObservationDetailID;
      long lDeleted = (Deleted? 1 : 0);
      cmd.Parameters[1].Value = lDeleted;
      cmd.Parameters[2].Value = WeedObservationID;
      // Ticks are stored as a long to match the format that InsectObservationDetail.Load reads.
      cmd.Parameters[3].Value = DateCreated.Ticks;
      cmd.Parameters[4].Value = Severity;
      cmd.Parameters[5].Value = Distribution;
      cmd.Parameters[6].Value = InsectName;
      cmd.ExecuteNonQuery();
    }
    public int CompareTo(IBaseRow_FastUpdate? baserow2) {
      // Compares only table names, so any two rows of the same table compare as equal.
      return StringLogicalComparer.Compare(this.TableName, baserow2!.TableName);
    }
  }
}
