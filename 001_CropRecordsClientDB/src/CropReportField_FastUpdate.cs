/*
 * Holds one cropreportfields row as plain fields and writes it with INSERT OR REPLACE through a
 * SQLite command stored on a CommandWrapperSQLite. A call with ReuseCommand false builds that
 * command with its eight parameters. Later calls with true only set new values and execute it
 * again. CompareTo orders rows by table name.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CropReportField_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "cropreportfields";
        public Guid CropReportFieldID = Guid.Empty;
        public Guid UniqueRowID => CropReportFieldID;
        public Guid CropReportID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public String Notes = "";
        public String RecroppingRestrictions = "";
        public String Annuals = "";
        public String WinterAnnualsPerennials = "";
        public bool Deleted;

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Throws InvalidCastException for any other ICommandWrapper implementation.
            var cw1 = (CommandWrapperSQLite)commandWrapper;
            var Cmd1 = cw1.Cmd1;
            // When building, any earlier command on the wrapper is disposed and replaced. A
            // command left from another table therefore does not carry over.
            if (!ReuseCommand)
            {
                if (cw1.Cmd1 == null)
                {
                    cw1.Cmd1 = cw1.Connection.CreateCommand();
                }
                else
                {
                    cw1.Cmd1.Dispose();
                    cw1.Cmd1 = cw1.Connection.CreateCommand();
                }
                Cmd1 = cw1.Cmd1;
                Cmd1.Parameters.Clear();
                // SQLite replaces any existing row with the same primary key, so the write
                // succeeds whether or not the row already exists.
                const String SQLStatement = "INSERT OR REPLACE INTO cropreportfields (cropreportfieldid,deleted,fieldid,notes,recroppingrestrictions,annuals,winterannualsperennials,cropreportid) VALUES (@cropreportfieldid,@deleted,@fieldid,@notes,@recroppingrestrictions,@annuals,@winterannualsperennials,@cropreportid);";
                Cmd1.CommandText = SQLStatement;
                var param1 = Cmd1.CreateParameter();
                var param2 = Cmd1.CreateParameter();
                var param3 = Cmd1.CreateParameter();
                var param4 = Cmd1.CreateParameter();
                var param5 = Cmd1.CreateParameter();
                var param6 = Cmd1.CreateParameter();
                var param7 = Cmd1.CreateParameter();
                var param8 = Cmd1.CreateParameter();
                param1.ParameterName = "@cropreportfieldid";
                param2.ParameterName = "@deleted";
                param3.ParameterName = "@fieldid";
                param4.ParameterName = "@notes";
                param5.ParameterName = "@recroppingrestrictions";
                param6.ParameterName = "@annuals";
                param7.ParameterName = "@winterannualsperennials";
                param8.ParameterName = "@cropreportid";
                Cmd1.Parameters.Add(param1);
                Cmd1.Parameters.Add(param2);
                Cmd1.Parameters.Add(param3);
                Cmd1.Parameters.Add(param4);
                Cmd1.Parameters.Add(param5);
                Cmd1.Parameters.Add(param6);
                Cmd1.Parameters.Add(param7);
                Cmd1.Parameters.Add(param8);
            }
            // Values are set by position, so indexes 0 to 7 must stay in the order the parameters
            // were added above. With ReuseCommand true and no command built yet, Cmd1 is null and
            // this throws.
            Cmd1.Parameters[0].Value = CropReportFieldID;
            // Encodes Deleted as an INTEGER 1 or 0.
            Cmd1.Parameters[1].Value = Deleted ? 1L : 0L;
            Cmd1.Parameters[2].Value = FieldID;
            Cmd1.Parameters[3].Value = Notes;
            Cmd1.Parameters[4].Value = RecroppingRestrictions;
            Cmd1.Parameters[5].Value = Annuals;
            Cmd1.Parameters[6].Value = WinterAnnualsPerennials;
            Cmd1.Parameters[7].Value = CropReportID;
            Cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so two rows of the same table compare equal. Sorting
        /// therefore groups rows by table but leaves their order within a table unspecified.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
