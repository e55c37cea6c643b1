/*
 * Holds one generalfarmreportpdfs row as plain fields and writes it with a single INSERT OR
 * REPLACE through a shared SQLite command, so a batch of rows can reuse one prepared command. A
 * call with ReuseCommand false replaces the wrapper's Cmd1 and builds its seven parameters, while
 * calls with true only refill the values by position and execute. CompareTo orders rows by their
 * table name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class GeneralFarmReportPDF_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        public Guid GeneralFarmReportPDFID = Guid.Empty;
        public Guid GeneralFarmReportID = Guid.Empty;
        public DateTime ReportDate = DateTime.Now;
        public Guid FileReferenceID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid FarmID = Guid.Empty;

        public string TableName { get; set; } = "generalfarmreportpdfs";

        public Guid UniqueRowID { get {return GeneralFarmReportPDFID; } }

        public bool Deleted;

        /// <summary>
        /// ReuseCommand true requires that an earlier false call on this same wrapper set up Cmd1
        /// for this table, because the values below are assigned by index 0 to 6 into whatever
        /// parameters Cmd1 already holds.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            var cmd = commandWrapperSQLite.Cmd1;
            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before it is replaced, so each wrapper keeps
                    // only one live command.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                cmd = commandWrapperSQLite.Cmd1;

                cmd.Parameters.Clear();

                // INSERT OR REPLACE makes the write an upsert on the primary key: a row with the
                // same generalfarmreportpdfid is replaced, and otherwise a new row is inserted.
                string fastinsertupdate = "INSERT OR REPLACE INTO generalfarmreportpdfs (generalfarmreportpdfid,deleted,generalfarmreportid,reportdate,filereferenceid,farmcontactid,farmid) VALUES (@generalfarmreportpdfid,@deleted,@generalfarmreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";
                cmd.CommandText = fastinsertupdate;
                var par0 = cmd.CreateParameter();
                var par1 = cmd.CreateParameter();
                var par2 = cmd.CreateParameter();
                var par3 = cmd.CreateParameter();
                var par4 = cmd.CreateParameter();
                var par5 = cmd.CreateParameter();
                var par6 = cmd.CreateParameter();
                par0.ParameterName = "@generalfarmreportpdfid";
                par1.ParameterName = "@deleted";
                par2.ParameterName = "@generalfarmreportid";
                par3.ParameterName = "@reportdate";
                par4.ParameterName = "@filereferenceid";
                par5.ParameterName = "@farmcontactid";
                par6.ParameterName = "@farmid";
                cmd.Parameters.Add(par0);
                cmd.Parameters.Add(par1);
                cmd.Parameters.Add(par2);
                cmd.Parameters.Add(par3);
                cmd.Parameters.Add(par4);
                cmd.Parameters.Add(par5);
                cmd.Parameters.Add(par6);
            }

            // The index order here must follow the order in which the parameters were added above:
            // 0 is the PDF ID, 1 is deleted, 2 is the report ID, and so on up to 6 for farmid.
            cmd.Parameters[0].Value = GeneralFarmReportPDFID;
            long deleted = Deleted == true ? 1 : 0;
            cmd.Parameters[1].Value = deleted;
            cmd.Parameters[2].Value = GeneralFarmReportID;
            // Stored as ticks, the same integer form that GeneralFarmReportPDF.Load reads back.
            cmd.Parameters[3].Value = ReportDate.Ticks;
            cmd.Parameters[4].Value = FileReferenceID;
            cmd.Parameters[5].Value = FarmContactID;
            cmd.Parameters[6].Value = FarmID;

            
            cmd.ExecuteNonQuery();
            


        }

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
