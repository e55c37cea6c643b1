/*
 * Holds one controller row's values as public fields for bulk writes, where the caller supplies a
 * shared SQLite command wrapper. FastInsert2 either builds a fresh INSERT OR REPLACE command with
 * five positional parameters or, when ReuseCommand is true, reuses the command already held in
 * Cmd1 and only rebinds the values before executing it. CompareTo orders instances by table name.
 */
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;

namespace CropRecordsClientDB
{
    public class FertilizingUnitTemplateMachineController_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID
        {
            get { return FertilizingUnitTemplateMachineControllerID; }
        }

        /// <summary>
        /// Default table name, used by CompareTo and passed by the sync factory into the fast
        /// revision.
        /// </summary>
        private string _TableName = "fertilizingunittemplatemachinecontrollers";
        public string TableName
        {
            get
            {
                return _TableName;
            }

            set
            {
                _TableName = value;
            }
        }

        public Guid FertilizingUnitTemplateMachineControllerID = System.Guid.Empty;
        public Guid FertilizingUnitTemplateID = System.Guid.Empty;
        public string Description = "";
        public Guid MachineControllerTypeID = System.Guid.Empty;
        public bool Deleted = false;
        
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Fast
            CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = cw.Cmd1;

            // When ReuseCommand is true, Cmd1 must already hold this same five-parameter INSERT
            // from an earlier call, because the indexed assignments below write straight into
            // whatever command is there.
            if (ReuseCommand == false)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    // A previous command is disposed before a new one takes its place in the
                    // wrapper.
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;

                cmd.Parameters.Clear();

                // INSERT OR REPLACE turns the write into an upsert: a row that conflicts on a
                // unique or primary key is replaced rather than raising an error.
                string sqlQuery = "INSERT OR REPLACE INTO fertilizingunittemplatemachinecontrollers (fertilizingunittemplatemachinecontrollerid,fertilizingunittemplateid,description,machinecontrollertypeid,deleted) VALUES (@fertilizingunittemplatemachinecontrollerid,@fertilizingunittemplateid,@description,@machinecontrollertypeid,@deleted);";

                // Prepared
                cmd.CommandText = sqlQuery;

                SQLiteParameter parameter1 = cmd.CreateParameter();
                SQLiteParameter parameter2 = cmd.CreateParameter();
                SQLiteParameter parameter3 = cmd.CreateParameter();
                SQLiteParameter parameter4 = cmd.CreateParameter();
                SQLiteParameter parameter5 = cmd.CreateParameter();

                parameter1.ParameterName = "@fertilizingunittemplatemachinecontrollerid";
                parameter2.ParameterName = "@fertilizingunittemplateid";
                parameter3.ParameterName = "@description";
                parameter4.ParameterName = "@machinecontrollertypeid";
                parameter5.ParameterName = "@deleted";

                // add the parameters too that
                // order is important
                cmd.Parameters.Add(parameter1);
                cmd.Parameters.Add(parameter2);
                cmd.Parameters.Add(parameter3);
                cmd.Parameters.Add(parameter4);
                cmd.Parameters.Add(parameter5);
            }

            // Values are set by index, so positions 0 to 4 must match the Add order above.
            cmd.Parameters[0].Value = this.FertilizingUnitTemplateMachineControllerID;
            cmd.Parameters[1].Value = this.FertilizingUnitTemplateID;
            cmd.Parameters[2].Value = this.Description;
            cmd.Parameters[3].Value = this.MachineControllerTypeID;

            // Deleted is stored as 1 or 0, the same encoding the row class uses.
            long DBDeleted = this.Deleted == false ? 0 : 1;
            cmd.Parameters[4].Value = DBDeleted;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names with a logical string comparer, so sorting a mixed list places all
        /// entries of one table next to each other.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
            {
                return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
            }
    }
}
