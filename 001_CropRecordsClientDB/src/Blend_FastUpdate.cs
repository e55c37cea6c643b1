/*
 * Holds one blends row as plain fields and writes it to SQLite through a command kept on a shared
 * CommandWrapperSQLite, so a bulk sync can push many rows through one prepared INSERT OR REPLACE.
 * FastInsert2 either rebuilds that command or reuses it, then binds every field and executes it.
 * CompareTo orders rows only by table name, which lets a caller group rows of the same table
 * together before writing them.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A blends row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// The percentages are the stored (unscaled) integers.
    /// </summary>
    public class Blend_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// The column list and the parameter names must stay in step with the AddWithValue calls in
        /// FastInsert2.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO blends (blendid,deleted,farmid,description,fertilizerid1,fertilizerid2,fertilizerid3,fertilizerid4,fertilizerid5,fertilizerid6,fertilizerpct1,fertilizerpct2,fertilizerpct3,fertilizerpct4,fertilizerpct5,fertilizerpct6,fertilizerpctscale,coldescline1,coldescline2,defaultunits,applicationperiod,obsolete,vrshortname,liquid) VALUES (@blendid,@deleted,@farmid,@description,@fertilizerid1,@fertilizerid2,@fertilizerid3,@fertilizerid4,@fertilizerid5,@fertilizerid6,@fertilizerpct1,@fertilizerpct2,@fertilizerpct3,@fertilizerpct4,@fertilizerpct5,@fertilizerpct6,@fertilizerpctscale,@coldescline1,@coldescline2,@defaultunits,@applicationperiod,@obsolete,@vrshortname,@liquid);";

        public string TableName { get; set; } = "blends";
        /// <summary>
        /// The sync code identifies the row by this value. It is BlendID, so a blend left at
        /// Guid.Empty is written with the empty key.
        /// </summary>
        public Guid UniqueRowID { get { return BlendID; } }
        public Guid BlendID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public string Description = "";
        public Guid FertilizerID1 = Guid.Empty;
        public Guid FertilizerID2 = Guid.Empty;
        public Guid FertilizerID3 = Guid.Empty;
        public Guid FertilizerID4 = Guid.Empty;
        public Guid FertilizerID5 = Guid.Empty;
        public Guid FertilizerID6 = Guid.Empty;
        public int FertilizerPct1;
        public int FertilizerPct2;
        public int FertilizerPct3;
        public int FertilizerPct4;
        public int FertilizerPct5;
        public int FertilizerPct6;
        public int FertilizerPctScale;
        public string ColDescLine1 = "";
        public string ColDescLine2 = "";
        public string DefaultUnits = "";
        public string ApplicationPeriod = "";
        public bool Obsolete;
        public bool Deleted;
        public string VRShortName = "";
        public bool Liquid;

        /// <summary>
        /// ReuseCommand true expects wrapper.Cmd1 to already hold this InsertSQL from an earlier
        /// call with false on the same wrapper. Passing true first, or after another table's row
        /// has set Cmd1, runs a null command or another table's SQL.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any other ICommandWrapper.
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            if (!ReuseCommand)
            {
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                wrapper.Cmd1.CommandText = InsertSQL;
            }
            SQLiteCommand cmd = wrapper.Cmd1;
            // A reused command still holds the previous row's parameters. Without Clear, each
            // AddWithValue would add a second parameter of the same name.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@blendid", BlendID);
            // Booleans are stored as the integers 1 or 0.
            cmd.Parameters.AddWithValue("@deleted", Deleted ? 1L : 0L);
            cmd.Parameters.AddWithValue("@farmid", FarmID);
            // Null strings are written as empty text rather than NULL, here and for the other text
            // columns.
            cmd.Parameters.AddWithValue("@description", Description ?? "");
            cmd.Parameters.AddWithValue("@fertilizerid1", FertilizerID1);
            cmd.Parameters.AddWithValue("@fertilizerid2", FertilizerID2);
            cmd.Parameters.AddWithValue("@fertilizerid3", FertilizerID3);
            cmd.Parameters.AddWithValue("@fertilizerid4", FertilizerID4);
            cmd.Parameters.AddWithValue("@fertilizerid5", FertilizerID5);
            cmd.Parameters.AddWithValue("@fertilizerid6", FertilizerID6);
            cmd.Parameters.AddWithValue("@fertilizerpct1", FertilizerPct1);
            cmd.Parameters.AddWithValue("@fertilizerpct2", FertilizerPct2);
            cmd.Parameters.AddWithValue("@fertilizerpct3", FertilizerPct3);
            cmd.Parameters.AddWithValue("@fertilizerpct4", FertilizerPct4);
            cmd.Parameters.AddWithValue("@fertilizerpct5", FertilizerPct5);
            cmd.Parameters.AddWithValue("@fertilizerpct6", FertilizerPct6);
            cmd.Parameters.AddWithValue("@fertilizerpctscale", FertilizerPctScale);
            cmd.Parameters.AddWithValue("@coldescline1", ColDescLine1 ?? "");
            cmd.Parameters.AddWithValue("@coldescline2", ColDescLine2 ?? "");
            cmd.Parameters.AddWithValue("@defaultunits", DefaultUnits ?? "");
            cmd.Parameters.AddWithValue("@applicationperiod", ApplicationPeriod ?? "");
            cmd.Parameters.AddWithValue("@obsolete", Obsolete ? 1L : 0L);
            cmd.Parameters.AddWithValue("@vrshortname", VRShortName ?? "");
            cmd.Parameters.AddWithValue("@liquid", Liquid ? 1L : 0L);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Only table names are compared, so any two blends rows return 0. The result groups rows
        /// by table and says nothing about their ids.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
