/*
 * Holds one fertilizer applicator type row as plain fields and writes it with INSERT OR REPLACE
 * through a shared SQLite command wrapper. FastInsert2 either builds a command with four
 * parameters on the wrapper's Cmd1 or reuses the command already there. It then fills the
 * parameter values by position and executes the statement. CompareTo orders rows by table name, so
 * rows can be grouped per table.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Concurrent;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    public class FertilizerApplicatorType_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid FertilizerApplicatorTypeID = Guid.Empty;
        public string ApplicatorType = "";
        public bool Obsolete = false;
        /// <summary>
        /// Written as 1 or 0; true keeps the row in the table but with its deleted column set.
        /// </summary>
        public bool Deleted = false;

        #region AE_FastUpdateWithLogging methods
        public Guid UniqueRowID { get { return FertilizerApplicatorTypeID; } }

        string _TableName = "fertilizerapplicatortypes";
        public string TableName { get => _TableName; set => _TableName = value; }


        /// <summary>
        /// Passing ReuseCommand true relies on Cmd1 having been prepared by an earlier call with
        /// false on the same wrapper; if Cmd1 is still null, the call throws
        /// NullReferenceException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = ((CommandWrapperSQLite)commandWrapper);

            SQLiteCommand sc = commandWrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The earlier command is disposed before a new one takes its place in Cmd1.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                sc = commandWrapperSQLite.Cmd1;

                sc.Parameters.Clear();
                // INSERT OR REPLACE lets one statement create the row or overwrite a row that
                // conflicts on a unique constraint, with no separate lookup as in
                // FertilizerApplicatorType.SaveObject.
                string SQL = "INSERT OR REPLACE INTO fertilizerapplicatortypes (fertilizerapplicatortypeid,obsolete,applicatortype,deleted) " +
                        "VALUES (@fertilizerapplicatortypeid,@obsolete,@applicatortype,@deleted);";

                sc.CommandText = SQL;
                SQLiteParameter FertilizerApplicatorTypeIDParam = sc.CreateParameter();
                SQLiteParameter ObsoleteParam = sc.CreateParameter();
                SQLiteParameter ApplicatortypeParam = sc.CreateParameter();
                SQLiteParameter DeletedParam = sc.CreateParameter();

                FertilizerApplicatorTypeIDParam.ParameterName = "@fertilizerapplicatortypeid";
                ObsoleteParam.ParameterName = "@obsolete";
                ApplicatortypeParam.ParameterName = "@applicatortype";
                DeletedParam.ParameterName = "@deleted";

                // The order of these Add calls fixes the indexes 0 to 3 used below; changing one
                // order means changing the other.
                sc.Parameters.Add(FertilizerApplicatorTypeIDParam);
                sc.Parameters.Add(ObsoleteParam);
                sc.Parameters.Add(ApplicatortypeParam);
                sc.Parameters.Add(DeletedParam);
            }

            // On a reused command only these values change, so the command text and parameter
            // objects are kept across calls.
            sc.Parameters[0].Value = FertilizerApplicatorTypeID;
            long iobsolete = Obsolete == true ? 1 : 0;
            sc.Parameters[1].Value = iobsolete;
            sc.Parameters[2].Value = ApplicatorType;
            long ideleted = Deleted == true ? 1 : 0;
            sc.Parameters[3].Value = ideleted;

            sc.ExecuteNonQuery();
        }

        /// <summary>
        /// Rows of the same table compare equal; for example, two rows of this class return 0, so a
        /// sort only groups rows by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

        #endregion
    }
}
