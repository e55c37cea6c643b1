/*
 * Holds one fertilizing unit template row received during sync and writes it with a single INSERT
 * OR REPLACE on a command shared through a CommandWrapperSQLite. A call with ReuseCommand false
 * builds the command and its five parameters. Later calls with ReuseCommand true only set the
 * values and execute, so the statement is not rebuilt for every row. CompareTo sorts by table
 * name, so rows for the same table end up next to each other.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FertilizingUnitTemplate_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// The template ID serves as this row's key for IBaseRow_FastUpdate.
        /// </summary>
        public Guid UniqueRowID => FertilizingUnitTemplateID;

        public bool Deleted;

        public Guid FertilizingUnitTemplateID = Guid.Empty;
        public string Manufacturer = "";
        public string Model = "";
        public string MeterType = "";

        /// <summary>
        /// This is also the value that CompareTo sorts on.
        /// </summary>
        private string _TableName = "fertilizingunittemplates";
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException unless the wrapper passed in is the SQLite one.
            CommandWrapperSQLite cmdWrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cmdWrapper.Cmd1;


            // With ReuseCommand true, Cmd1 must already hold this insert from an earlier call,
            // because only the parameter values are set below.
            if (!ReuseCommand)
            {

                if (cmdWrapper.Cmd1 == null)
                {
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                }
                else
                {
                    // Any earlier command is disposed before a new one replaces it on the wrapper.
                    cmdWrapper.Cmd1.Dispose();
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                }
                cmd = cmdWrapper.Cmd1;


                cmd.Parameters.Clear();



                // INSERT OR REPLACE replaces an existing row that conflicts on a unique key
                // instead of failing, so resending a template overwrites it.
                string CommandText = "INSERT OR REPLACE INTO fertilizingunittemplates (fertilizingunittemplateid,manufacturer,model,metertype,deleted) VALUES (@fertilizingunittemplateid,@manufacturer,@model,@metertype,@deleted);";
                cmd.CommandText = CommandText;

                var par1 = cmd.CreateParameter();
                var par2 = cmd.CreateParameter();
                var par3 = cmd.CreateParameter();
                var par4 = cmd.CreateParameter();
                var par5 = cmd.CreateParameter();
                par1.ParameterName = "@fertilizingunittemplateid";
                par2.ParameterName = "@manufacturer";
                par3.ParameterName = "@model";
                par4.ParameterName = "@metertype";
                par5.ParameterName = "@deleted";
                cmd.Parameters.Add(par1);
                cmd.Parameters.Add(par2);
                cmd.Parameters.Add(par3);
                cmd.Parameters.Add(par4);
                cmd.Parameters.Add(par5);
            }


            
            // The indexes follow the Add order above: 0 is the id, 1 manufacturer, 2 model, 3
            // meter type and 4 deleted.
            cmd.Parameters[0].Value = FertilizingUnitTemplateID;
            cmd.Parameters[1].Value = Manufacturer;
            cmd.Parameters[2].Value = Model;
            cmd.Parameters[3].Value = MeterType;


            // Deleted is written as 1 or 0.
            long n = Deleted ? 1 : 0;
            cmd.Parameters[4].Value = n;

            cmd.ExecuteNonQuery();
        }

        public int CompareTo(IBaseRow_FastUpdate? baserow2)
        {

            // Orders objects by table name using StringLogicalComparer. Two rows of this table
            // compare equal.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);

        }
    }
}
