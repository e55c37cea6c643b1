/*
 * A plain data record for batched writes of one soiltestreportpdfs row. FastInsert2 writes it with
 * INSERT OR REPLACE through a command held on the shared CommandWrapperSQLite. It either builds
 * that command fresh or reuses the existing one and only sets the parameter values. CompareTo
 * orders records by table name, so a sorted batch places rows of the same table next to each
 * other.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class SoilTestReportPDF_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// The batch identity of this record is the PDF row's ID.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return SoilTestReportPDFID;
            }
        }

        public String TableName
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
        public Guid SoilTestReportPDFID = System.Guid.Empty;
        public Guid SoilTestReportID = System.Guid.Empty;
        public DateTime ReportDate = DateTime.UtcNow;
        public Guid FileReferenceID = System.Guid.Empty;
        public Guid FarmContactID = System.Guid.Empty;
        public Guid FarmID = System.Guid.Empty;
        public bool Deleted;

        private string _TableName = "soiltestreportpdfs";



        /// <summary>
        /// ReuseCommand=true assumes an earlier call already built Cmd1 for this same statement
        /// with its seven parameters in this order, because the values are then set by position
        /// only. commandWrapper must be a CommandWrapperSQLite, or the cast throws.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cws = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand Command = cws.Cmd1;
            Int64 deleted;

            if (!ReuseCommand)
            {
                if (cws.Cmd1 == null)
                {
                    cws.Cmd1 = cws.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one replaces it, so a replaced
                    // command is released.
                    cws.Cmd1.Dispose();
                    cws.Cmd1 = cws.Connection.CreateCommand();
                }
                Command = cws.Cmd1;
                Command.Parameters.Clear();
                // INSERT OR REPLACE on the primary key soiltestreportpdfid overwrites any existing
                // row with the same ID, so writing the same record twice causes no conflict.
                string sqlquery = "INSERT OR REPLACE INTO soiltestreportpdfs (soiltestreportpdfid,deleted,soiltestreportid,reportdate,filereferenceid,farmcontactid,farmid) " +
                                    "VALUES (@soiltestreportpdfid,@deleted,@soiltestreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";


                Command.CommandText = sqlquery;

                SQLiteParameter prm1 = Command.CreateParameter();
                SQLiteParameter prm2 = Command.CreateParameter();
                SQLiteParameter prm3 = Command.CreateParameter();
                SQLiteParameter prm4 = Command.CreateParameter();
                SQLiteParameter prm5 = Command.CreateParameter();
                SQLiteParameter prm6 = Command.CreateParameter();
                SQLiteParameter prm7 = Command.CreateParameter();

                prm1.ParameterName = "@soiltestreportpdfid";
                prm2.ParameterName = "@deleted";
                prm3.ParameterName = "@soiltestreportid";
                prm4.ParameterName = "@reportdate";
                prm5.ParameterName = "@filereferenceid";
                prm6.ParameterName = "@farmcontactid";
                prm7.ParameterName = "@farmid";

                Command.Parameters.Add(prm1);
                Command.Parameters.Add(prm2);
                Command.Parameters.Add(prm3);
                Command.Parameters.Add(prm4);
                Command.Parameters.Add(prm5);
                Command.Parameters.Add(prm6);
                Command.Parameters.Add(prm7);
            }


            // Indexes 0 to 6 follow the order in which the parameters were added above.
            Command.Parameters[0].Value = this.SoilTestReportPDFID;
            deleted = Deleted ? 1 : 0;
            Command.Parameters[1].Value = deleted;
            Command.Parameters[2].Value = this.SoilTestReportID;
            // Ticks keep the same INTEGER encoding that SoilTestReportPDF uses.
            Command.Parameters[3].Value = this.ReportDate.Ticks;
            Command.Parameters[4].Value = this.FileReferenceID;
            Command.Parameters[5].Value = this.FarmContactID;
            Command.Parameters[6].Value = this.FarmID;


            Command.ExecuteNonQuery();
        }


        /// <summary>
        /// Only TableName is compared, so two records for the same table compare as equal whatever
        /// their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
