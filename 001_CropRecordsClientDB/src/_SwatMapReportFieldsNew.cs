/*
 * Supplies bulk-write and query helpers for swat map report fields. SwatMapReportFields_FastUpdate
 * holds one row's values and writes them with an INSERT OR REPLACE command kept on a shared SQLite
 * command wrapper, so a batch can reuse one command across rows of the same table.
 * SwatMapReportField_EventArgs carries the three IDs of a change. SwatMapReportField_Manager loads
 * the swat maps that a field row points at.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System;

namespace CropRecordsClientDB
{

    /// <summary>
    /// The public fields hold values copied in by the caller. TableName is what CompareTo orders
    /// on.
    /// </summary>
    public class SwatMapReportFields_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid SwatMapReportFieldID = Guid.Empty;
        public bool Deleted = false;
        public Guid SwatMapID = Guid.Empty;
        public Guid SwatMapReportID = Guid.Empty;

        public string TableName { get; set; } = "swatmapreportfields";

        public Guid UniqueRowID
        {
            get
            {
                return SwatMapReportFieldID;
            }
        }


        /// <summary>
        /// With ReuseCommand false, any earlier Cmd1 is disposed and a new command is built with
        /// its four parameters. With true, the existing Cmd1 is reused, so the caller must have
        /// built it with a prior call for this table. Values are then set by position: 0 is the
        /// field ID, 1 the report ID, 2 the map ID and 3 the deleted flag.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cws = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand tempcmd = cws.Cmd1;
            if (!ReuseCommand)
            {//construct command first time
                if (cws.Cmd1 == null)
                {
                    cws.Cmd1 = cws.Connection.CreateCommand();
                }
                else
                {
                    cws.Cmd1.Dispose();
                    cws.Cmd1 = cws.Connection.CreateCommand();
                }
                tempcmd = cws.Cmd1;
                tempcmd.Parameters.Clear();
                // INSERT OR REPLACE makes a repeat of the same field ID overwrite the existing row
                // instead of failing.
                string sqlcmd = @"INSERT OR REPLACE INTO swatmapreportfields (swatmapreportfieldid,swatmapreportid,swatmapid,deleted)"
                           + @" VALUES (@swatmapreportfieldid,@swatmapreportid,@swatmapid,@deleted);";
                tempcmd.CommandText = sqlcmd;
                SQLiteParameter swatmapreportfieldidP = tempcmd.CreateParameter();
                SQLiteParameter swatmapreportidP = tempcmd.CreateParameter();
                SQLiteParameter swatmapidP = tempcmd.CreateParameter();
                SQLiteParameter deletedP = tempcmd.CreateParameter();
                swatmapreportfieldidP.ParameterName = "@swatmapreportfieldid";
                swatmapreportidP.ParameterName = "@swatmapreportid";
                swatmapidP.ParameterName = "@swatmapid";
                deletedP.ParameterName = "@deleted";
                tempcmd.Parameters.Add(swatmapreportfieldidP);
                tempcmd.Parameters.Add(swatmapreportidP);
                tempcmd.Parameters.Add(swatmapidP);
                tempcmd.Parameters.Add(deletedP);
            }
            tempcmd.Parameters[0].Value = SwatMapReportFieldID;
            tempcmd.Parameters[1].Value = SwatMapReportID;
            tempcmd.Parameters[2].Value = SwatMapID;
            // Deleted goes in as 1 or 0, as in the other writes to this table.
            long l = (Deleted == true) ? 1 : 0;
            tempcmd.Parameters[3].Value = l;
            tempcmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders fast updates by table name using a logical string comparison. Sorting a mixed
        /// list therefore puts rows of the same table next to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Holds the field, report and map IDs of a change, all defaulting to Guid.Empty.
    /// </summary>
    public class SwatMapReportField_EventArgs : CR_EventArgs
    {
        public Guid SwatMapReportFieldID = Guid.Empty;
        public Guid SwatMapReportID = Guid.Empty;
        public Guid SwatMapID = Guid.Empty;
        public SwatMapReportField_EventArgs() { }
    }

    public static class SwatMapReportField_Manager
    {
        /// <summary>
        /// Returns the non-deleted swat maps whose ID equals the field's SwatMapID, each loaded
        /// through its own SwatMap constructor. With no match the list is empty. On any exception
        /// the exception is dropped and the list is returned as built so far.
        /// </summary>
        public static List<SwatMap> GetSwatMapDetails(SwatMapReportField swatMapReportField)
        {
            List<SwatMap> swatMaps = new List<SwatMap>();
            try
            {
                string sqlcmd = "SELECT * FROM swatmaps WHERE ((swatmapid=@swatmapid) and (deleted=0));";
                using (SQLiteConnection dbcon = new SQLiteConnection(swatMapReportField.DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                    {
                        dbcmd.Parameters.AddWithValue("@swatmapid", swatMapReportField.SwatMapID);
                        using (DataTable dataTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(dbcmd, swatMapReportField.TimingLogger))
                            {
                                dataAdapter.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dataTable.Rows)
                                    {
                                        // The ID is parsed from the column's string form.
                                        Guid swatMapID = new Guid(row["swatmapid"].ToString());
                                        swatMaps.Add(new SwatMap(swatMapReportField.DBInfo, swatMapID));
                                    }
                                }
                            }
                        }
                    }
                    dbcon.Close();
                }
            }
            catch (Exception) { }
            return swatMaps;
        }
    }
}
