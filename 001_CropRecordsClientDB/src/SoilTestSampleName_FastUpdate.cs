/*
 * Writes one soiltestsamplenames row during a bulk write through a command held by a shared
 * wrapper. FastInsert2 recreates that command only when the caller does not ask to reuse it, then
 * rebinds every column from the fields. Flags are stored as 1/0, and null strings are stored as
 * empty strings.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL.GIS;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A soiltestsamplenames row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id. The locations are stored as WKT multipoint text, as the row itself stores them.
    /// </summary>
    public class SoilTestSampleName_FastUpdate : IBaseRow_FastUpdate
    {
        internal const string InsertSQL = "INSERT OR REPLACE INTO soiltestsamplenames (soiltestsamplenameid,samplename,fieldid,soiltestfieldareaid,deleted,obsolete,sortorder,locations,samplingmethod) VALUES (@soiltestsamplenameid,@samplename,@fieldid,@soiltestfieldareaid,@deleted,@obsolete,@sortorder,@locations,@samplingmethod);";

        public string TableName { get; set; } = "soiltestsamplenames";
        public Guid UniqueRowID { get { return SoilTestSampleNameID; } }
        public Guid SoilTestSampleNameID = Guid.Empty;
        public string SampleName = "";
        public Guid FieldID = Guid.Empty;
        public Guid SoilTestFieldAreaID = Guid.Empty;
        public bool Deleted;
        public bool Obsolete;
        public long SortOrder;
        /// <summary>
        /// Converted to WKT multipoint text by WktHelper only at write time.
        /// </summary>
        public List<CRPointD2> Locations = new List<CRPointD2>();
        public string SamplingMethod = "";

        /// <summary>
        /// With ReuseCommand false, it disposes the previous Cmd1 and builds a new one holding
        /// InsertSQL. With true, it relies on Cmd1 already holding this statement, so the first row
        /// of a run must pass false.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            if (!ReuseCommand)
            {
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                wrapper.Cmd1.CommandText = InsertSQL;
            }
            SQLiteCommand cmd = wrapper.Cmd1;
            // Clears the previous row's values before binding, so a reused command sends only this
            // row's values.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@soiltestsamplenameid", SoilTestSampleNameID);
            cmd.Parameters.AddWithValue("@samplename", SampleName ?? "");
            cmd.Parameters.AddWithValue("@fieldid", FieldID);
            cmd.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);
            cmd.Parameters.AddWithValue("@deleted", Deleted ? 1L : 0L);
            cmd.Parameters.AddWithValue("@obsolete", Obsolete ? 1L : 0L);
            cmd.Parameters.AddWithValue("@sortorder", SortOrder);
            cmd.Parameters.AddWithValue("@locations", CropRecordsPCL.Helper.WktHelper.CreateWKTMultiPoint(Locations));
            cmd.Parameters.AddWithValue("@samplingmethod", SamplingMethod ?? "");
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only TableName, so every sample name row gives the same comparison key.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
