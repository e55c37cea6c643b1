/*
 * Holds one swatmaps row in plain fields and writes it with INSERT OR REPLACE on the command the
 * wrapper keeps, so a batch of rows can share one command. Unlike the other row types here, it
 * binds its parameters inline in FastInsert2 and has no shared helper.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A swatmaps row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class SwatMaps_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Columns and values must stay in the same order as the fourteen parameters bound in
        /// FastInsert2.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO swatmaps (swatmapid,fieldid,farmcontactid,filereferenceid1,filereferenceid2,filereferenceid3,cropplantingid,notes,mapcaption1,mapcaption2,mapcaption3,datecreatedticks,complete,deleted) VALUES (@swatmapid,@fieldid,@farmcontactid,@filereferenceid1,@filereferenceid2,@filereferenceid3,@cropplantingid,@notes,@mapcaption1,@mapcaption2,@mapcaption3,@datecreatedticks,@complete,@deleted);";

        public string TableName { get; set; } = "swatmaps";
        public Guid UniqueRowID { get { return SwatMapID; } }
        public Guid SwatMapID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid FileReferenceID1 = Guid.Empty;
        public Guid FileReferenceID2 = Guid.Empty;
        public Guid FileReferenceID3 = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public string Notes = "";
        public string MapCaption1 = "";
        public string MapCaption2 = "";
        public string MapCaption3 = "";
        /// <summary>
        /// Stored as a raw tick count, passed through unchanged.
        /// </summary>
        public long DateCreatedTicks;
        public bool Complete;
        public bool Deleted;

        /// <summary>
        /// ReuseCommand true needs Cmd1 already set up with this InsertSQL, so the first row of a
        /// run must pass false.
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
            // Cleared because the command is reused, so each row rebinds all fourteen parameters.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@swatmapid", SwatMapID);
            cmd.Parameters.AddWithValue("@fieldid", FieldID);
            cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
            cmd.Parameters.AddWithValue("@filereferenceid1", FileReferenceID1);
            cmd.Parameters.AddWithValue("@filereferenceid2", FileReferenceID2);
            cmd.Parameters.AddWithValue("@filereferenceid3", FileReferenceID3);
            cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
            cmd.Parameters.AddWithValue("@notes", Notes ?? "");
            cmd.Parameters.AddWithValue("@mapcaption1", MapCaption1 ?? "");
            cmd.Parameters.AddWithValue("@mapcaption2", MapCaption2 ?? "");
            cmd.Parameters.AddWithValue("@mapcaption3", MapCaption3 ?? "");
            cmd.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
            // Bools are stored as the integers 1 or 0.
            cmd.Parameters.AddWithValue("@complete", Complete ? 1L : 0L);
            cmd.Parameters.AddWithValue("@deleted", Deleted ? 1L : 0L);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so rows of the same table compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
