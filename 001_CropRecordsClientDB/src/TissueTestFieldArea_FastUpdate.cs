/*
 * Writes field-area rows to SQLite in bulk with INSERT OR REPLACE, using one command that the
 * caller's wrapper keeps between calls. FastInsert2 builds the command and its five parameters
 * when ReuseCommand is false and stores it in the wrapper's Cmd1. Later calls with ReuseCommand
 * true only rebind the values by position and execute. Unlike TissueTestFieldArea.Save, this path
 * records no revision and raises no event. CompareTo orders rows by TableName alone.
 */
using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class TissueTestFieldArea_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Exposes the primary key as the row's unique ID.
        /// </summary>
        public Guid UniqueRowID { get { return TissueTestFieldAreaID; } }

        /// <summary>
        /// Gets or sets the TissueTestFieldArea identifier. (Primary key.)
        /// </summary>
        public Guid TissueTestFieldAreaID = Guid.Empty;
        public string FieldArea = "";
        public bool Obsolete;
        public bool Deleted;

        /// <summary>
        /// Defaults to the UTC tick count at construction, as TissueTestFieldArea does.
        /// </summary>
        public long SortOrder = DateTime.UtcNow.Ticks;

        /// <summary>
        /// CompareTo reads this value.
        /// </summary>
        public string TableName { get; set; } = "tissuetestfieldareas"; //Always tissuetestfieldareas

        //Needs a public default constructor for XML Serialization.
        public TissueTestFieldArea_FastUpdate()
        {
        }

        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // A wrapper of any other type makes this cast throw InvalidCastException.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;

            // With ReuseCommand true the existing Cmd1 is used as-is, so an earlier call with
            // false must already have built it on the same wrapper.
            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // Any previous command is disposed before it is replaced, so rebuilding does
                    // not leave it undisposed.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                cmd = commandWrapperSQLite.Cmd1;

                cmd.Parameters.Clear();


                // INSERT OR REPLACE overwrites a row with the same primary key, so one statement
                // serves both for new and for existing areas.
                string strSQLInsert = "INSERT OR REPLACE INTO tissuetestfieldareas " +
                    " (tissuetestfieldareaid,fieldarea,deleted,obsolete,sortorder) " +
                    " VALUES (@tissuetestfieldareaid,@fieldarea,@deleted,@obsolete,@sortorder);";

                cmd.CommandText = strSQLInsert;
                var tissuetestfieldarea_tissuetestfieldareaid_param = cmd.CreateParameter();
                var tissuetestfieldarea_fieldarea_param = cmd.CreateParameter();
                var tissuetestfieldarea_deleted_param = cmd.CreateParameter();
                var tissuetestfieldarea_obsolete_param = cmd.CreateParameter();
                var tissuetestfieldarea_sortorder_param = cmd.CreateParameter();

                tissuetestfieldarea_tissuetestfieldareaid_param.ParameterName = "@tissuetestfieldareaid";
                tissuetestfieldarea_fieldarea_param.ParameterName = "@fieldarea";
                tissuetestfieldarea_deleted_param.ParameterName = "@deleted";
                tissuetestfieldarea_obsolete_param.ParameterName = "@obsolete";
                tissuetestfieldarea_sortorder_param.ParameterName = "@sortorder";

                // The order in which parameters are added matters, because the values below are
                // bound by index 0 to 4.
                cmd.Parameters.Add(tissuetestfieldarea_tissuetestfieldareaid_param);
                cmd.Parameters.Add(tissuetestfieldarea_fieldarea_param);
                cmd.Parameters.Add(tissuetestfieldarea_deleted_param);
                cmd.Parameters.Add(tissuetestfieldarea_obsolete_param);
                cmd.Parameters.Add(tissuetestfieldarea_sortorder_param);
            }

            // Binds values by position: ID, name, deleted, obsolete, then sort order.
            cmd.Parameters[0].Value = TissueTestFieldAreaID;
            cmd.Parameters[1].Value = FieldArea;
            long deleted = Deleted ? 1 : 0;
            cmd.Parameters[2].Value = deleted;

            long obsolete = Obsolete ? 1 : 0;
            cmd.Parameters[3].Value = obsolete;
            cmd.Parameters[4].Value = SortOrder;
            cmd.ExecuteNonQuery();

        }


        /// <summary>
        /// CompareTo
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Compares only TableName, using a logical string comparison.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
