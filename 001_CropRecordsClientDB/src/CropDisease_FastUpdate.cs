/*
 * Holds one crop-disease row received during sync and writes it straight into the cropdiseases
 * table without loading the object first. FastInsert builds a fresh parameterized command on each
 * call. FastInsert2 prepares a command on a shared wrapper once and, when ReuseCommand is true,
 * only rebinds the values. Both use INSERT OR REPLACE, so a row with an existing cropdiseaseid is
 * overwritten rather than rejected. CompareTo orders rows by TableName alone, so sorting a list of
 * them groups rows of one table together.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Data.SQLite;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Models;
    using CropRecordsClientDB;

    public class CropDisease_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid CropDiseaseID = Guid.Empty;
        public Guid CropID = Guid.Empty;
        public string DiseaseName = "";
        /// <summary>
        /// Defaults to the table both insert statements write to; the SQL text names cropdiseases
        /// directly, so changing this value does not change where the insert goes.
        /// </summary>
        private string _TableName = "cropdiseases";
        public bool Obsolete = false;
        public bool Deleted = false;

        public Guid UniqueRowID
        {
            get { return CropDiseaseID; }
        }

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public void FastInsert(SQLiteConnection connection)
        {
            string qry = "INSERT OR REPLACE INTO cropdiseases (cropdiseaseid,diseasename,cropid,obsolete,deleted) VALUES (@cropdiseaseid,@diseasename,@cropid,@obsolete,@deleted);";
            SQLiteCommand cmd = connection.CreateCommand();
            cmd.CommandText = qry;

            cmd.Parameters.AddWithValue("@cropdiseaseid", CropDiseaseID);
            // SQLite stores the flags as INTEGER, so true becomes 1 and false becomes 0.
            long val2 = (Deleted ? 1 : 0);
            cmd.Parameters.AddWithValue("@deleted", val2);
            long val3 = (Obsolete ? 1 : 0);
            cmd.Parameters.AddWithValue("@obsolete", val3);
            cmd.Parameters.AddWithValue("@diseasename", DiseaseName);
            cmd.Parameters.AddWithValue("@cropid", CropID);

            cmd.ExecuteNonQuery();
        }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = wrapper.Cmd1;
            // With ReuseCommand false, any earlier Cmd1 is disposed and replaced, and the five
            // parameters are created in the order the values below index them. Pass false whenever
            // Cmd1 was last prepared for a different table, since reuse keeps that command's SQL
            // and parameters.
            if (!ReuseCommand)
            {
                if (wrapper.Cmd1 == null)
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                else
                {
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                cmd = wrapper.Cmd1;
                cmd.Parameters.Clear();

                string qry = "INSERT OR REPLACE INTO cropdiseases (cropdiseaseid,diseasename,cropid,obsolete,deleted) VALUES (@cropdiseaseid,@diseasename,@cropid,@obsolete,@deleted);";
                cmd.CommandText = qry;

                SQLiteParameter par1 = cmd.CreateParameter();
                SQLiteParameter par2 = cmd.CreateParameter();
                SQLiteParameter par3 = cmd.CreateParameter();
                SQLiteParameter par4 = cmd.CreateParameter();
                SQLiteParameter par5 = cmd.CreateParameter();

                par1.ParameterName = "@cropdiseaseid";
                par2.ParameterName = "@diseasename";
                par3.ParameterName = "@cropid";
                par4.ParameterName = "@obsolete";
                par5.ParameterName = "@deleted";

                cmd.Parameters.Add(par1);
                cmd.Parameters.Add(par2);
                cmd.Parameters.Add(par3);
                cmd.Parameters.Add(par4);
                cmd.Parameters.Add(par5);
            }
            // Values are bound by position: 0 cropdiseaseid, 1 diseasename, 2 cropid, 3 obsolete,
            // 4 deleted, matching the Add order above.
            cmd.Parameters[0].Value = CropDiseaseID;
            cmd.Parameters[1].Value = DiseaseName;
            cmd.Parameters[2].Value = CropID;
            long val4 = (Obsolete ? 1 : 0);
            cmd.Parameters[3].Value = val4;
            long val5 = (Deleted ? 1 : 0);
            cmd.Parameters[4].Value = val5;

            cmd.ExecuteNonQuery();
        }

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
