/*
 * Writes one fieldscoutingreportfields row straight to SQLite during a bulk sync. FastInsert2
 * either prepares or reuses a parameterised INSERT OR REPLACE on the wrapper's shared Cmd1, binds
 * this object's fields by position and executes it. Because of the REPLACE, a row whose ID already
 * exists overwrites the stored one. CompareTo orders rows by TableName, so sorting a mixed list of
 * fast-update rows puts the rows for the same table together.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldScoutingReportField_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public bool Deleted = false;

        public Guid FieldScoutingReportFieldID = Guid.Empty;
        public Guid UniqueRowID
        { get { return FieldScoutingReportFieldID; } }
        public Guid FieldID = Guid.Empty;
        public Guid FieldScoutingReportID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid WeedObservationID = Guid.Empty;

        public string TableName { get; set; } = "fieldscoutingreportfields";

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {

            {
                CommandWrapperSQLite _commandWrapper = (CommandWrapperSQLite)commandWrapper;
                SQLiteCommand _cmd = _commandWrapper.Cmd1;
                // When ReuseCommand is true, the command, SQL and parameters prepared by an
                // earlier call on the same wrapper are kept and only the values are rebound. That
                // earlier call must have passed false, so that Cmd1 exists and has its six
                // parameters.
                if (!ReuseCommand)
                {
                    if (_commandWrapper.Cmd1 == null)
                    {
                        _commandWrapper.Cmd1 = _commandWrapper.Connection.CreateCommand();
                    }
                    else
                    {
                        // The old command is disposed before it is replaced, so the wrapper holds
                        // only one live command in this slot.
                        _commandWrapper.Cmd1.Dispose();
                        _commandWrapper.Cmd1 = _commandWrapper.Connection.CreateCommand();
                    }
                    _cmd = _commandWrapper.Cmd1;
                    _cmd.Parameters.Clear();
                    string sql = "INSERT OR REPLACE INTO fieldscoutingreportfields (fieldscoutingreportfieldid,deleted,fieldid,fieldscoutingreportid,cropplantingid,weedobservationid) VALUES (@fieldscoutingreportfieldid,@deleted,@fieldid,@fieldscoutingreportid,@cropplantingid,@weedobservationid);";
                    _cmd.CommandText = sql;
                    var par_fieldscoutingreportfieldid = _cmd.CreateParameter();
                    var par_deleted = _cmd.CreateParameter();
                    var par_fieldid = _cmd.CreateParameter();
                    var par_fieldscoutingreportid = _cmd.CreateParameter();
                    var par_cropplantingid = _cmd.CreateParameter();
                    var par_weedobservationid = _cmd.CreateParameter();
                    par_fieldscoutingreportfieldid.ParameterName = "@fieldscoutingreportfieldid";
                    par_deleted.ParameterName = "@deleted";
                    par_fieldid.ParameterName = "@fieldid";
                    par_fieldscoutingreportid.ParameterName = "@fieldscoutingreportid";
                    par_cropplantingid.ParameterName = "@cropplantingid";
                    par_weedobservationid.ParameterName = "@weedobservationid";
                    // The order of these adds fixes the positional indexes used below: 0 row ID, 1
                    // deleted, 2 field, 3 report, 4 crop planting, 5 weed observation. If one side
                    // changes without the other, values are bound to the wrong columns.
                    _cmd.Parameters.Add(par_fieldscoutingreportfieldid);
                    _cmd.Parameters.Add(par_deleted);
                    _cmd.Parameters.Add(par_fieldid);
                    _cmd.Parameters.Add(par_fieldscoutingreportid);
                    _cmd.Parameters.Add(par_cropplantingid);
                    _cmd.Parameters.Add(par_weedobservationid);
                }

                _cmd.Parameters[0].Value = FieldScoutingReportFieldID;
                // The flag is stored as an integer: true becomes 1 and false becomes 0, which
                // matches the deleted=0 filters used in the queries.
                long m_Deleted = Deleted ? 1 : 0;
                _cmd.Parameters[1].Value = m_Deleted;
                _cmd.Parameters[2].Value = FieldID;
                _cmd.Parameters[3].Value = FieldScoutingReportID;
                _cmd.Parameters[4].Value = CropPlantingID;
                _cmd.Parameters[5].Value = WeedObservationID;

                _cmd.ExecuteNonQuery();
            }
        }
        public int CompareTo(IBaseRow_FastUpdate? baserow2)
        {
            // Rows compare only by their table name, so two rows from the same table compare as
            // equal whatever their IDs.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
