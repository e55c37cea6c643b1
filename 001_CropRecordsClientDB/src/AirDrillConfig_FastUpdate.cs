/*
 * Holds one air drill config row as plain public fields and writes it with INSERT OR REPLACE
 * through a command kept on a shared wrapper. Obj_AirDrillConfig_V1_Factory collects these objects
 * in a FastUpdates list. A caller passes ReuseCommand false to build the command and its nine
 * parameters on wrapper.Cmd1, then true for later rows. Those later rows only overwrite parameter
 * values by position and execute. CompareTo orders instances by table name alone.
 */
using System;

namespace CropRecordsClientDB;

using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

using System.Data.SQLite;
public class AirDrillConfig_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
    /// <summary>
    /// The config ID serves as the row key for the fast-update interface.
    /// </summary>
    public Guid UniqueRowID { get { return AirDrillConfigID; } }
    /// <summary>
    /// Defaults to airdrillconfigs; the factory passes it to ToDatabaseRevisionFast, and CompareTo
    /// sorts on it.
    /// </summary>
    private string _TableName = "airdrillconfigs";
    public string TableName { get { return _TableName; } set { _TableName = value; } }


    public Guid AirDrillConfigID = Guid.Empty;
    public Guid AirDrillID = Guid.Empty;
    public string Description = "";
    public string FertPlacement = "";
    public string OpenerType = "";
    public double OpenerWidth = 0.0;
    public string OpenerWidthUnit = "";
    public string Packer = "";
    public bool Deleted = false;


    /// <summary>
    /// With ReuseCommand true, wrapper.Cmd1 must already have been built by this method. If Cmd1 is
    /// null, cmd is null and the indexed parameter writes below throw.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        // Throws InvalidCastException when the wrapper is not a CommandWrapperSQLite.
        CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
        SQLiteCommand cmd = wrapper.Cmd1;
        Int64 intParam;

        if (!ReuseCommand)
        {
            if (wrapper.Cmd1 == null)
            {
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
            }
            else
            {
                // The previous command is disposed before a fresh one replaces it on the same
                // connection.
                wrapper.Cmd1.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
            }

            cmd = wrapper.Cmd1;
            cmd.Parameters.Clear();

            // INSERT OR REPLACE makes SQLite replace a row that hits a uniqueness conflict instead
            // of failing, so the same config can be written repeatedly.
            string SqlString = "INSERT OR REPLACE INTO airdrillconfigs (airdrillconfigid,airdrillid,description,fertplacement,openertype,openerwidthunit,openerwidth,packer,deleted) " +
                "VALUES (@airdrillconfigid,@airdrillid,@description,@fertplacement,@openertype,@openerwidthunit,@openerwidth,@packer,@deleted);";

            cmd.CommandText = SqlString;

            SQLiteParameter p_airdrillconfigid = cmd.CreateParameter();
            SQLiteParameter p_airdrillid = cmd.CreateParameter();
            SQLiteParameter p_description = cmd.CreateParameter();
            SQLiteParameter p_fertplacement = cmd.CreateParameter();
            SQLiteParameter p_openertype = cmd.CreateParameter();
            SQLiteParameter p_openerwidthunit = cmd.CreateParameter();
            SQLiteParameter p_openerwidth = cmd.CreateParameter();
            SQLiteParameter p_packer= cmd.CreateParameter();
            SQLiteParameter p_deleted = cmd.CreateParameter();

            p_airdrillconfigid.ParameterName = "@airdrillconfigid";
            p_airdrillid.ParameterName = "@airdrillid";
            p_description.ParameterName = "@description";
            p_fertplacement.ParameterName = "@fertplacement";
            p_openertype.ParameterName = "@openertype";
            p_openerwidthunit.ParameterName = "@openerwidthunit";
            p_openerwidth.ParameterName = "@openerwidth";
            p_packer.ParameterName = "@packer";
            p_deleted.ParameterName = "@deleted";

            // The order of these Add calls fixes indexes 0 to 8, which the positional assignments
            // below depend on. Reordering one without the other writes values into the wrong
            // columns.
            cmd.Parameters.Add(p_airdrillconfigid);
            cmd.Parameters.Add(p_airdrillid);
            cmd.Parameters.Add(p_description);
            cmd.Parameters.Add(p_fertplacement);
            cmd.Parameters.Add(p_openertype);
            cmd.Parameters.Add(p_openerwidthunit);
            cmd.Parameters.Add(p_openerwidth);
            cmd.Parameters.Add(p_packer);
            cmd.Parameters.Add(p_deleted);
        }
        // load parameters
        cmd.Parameters[0].Value = AirDrillConfigID;
        cmd.Parameters[1].Value = AirDrillID;
        cmd.Parameters[2].Value = Description;
        cmd.Parameters[3].Value = FertPlacement;
        cmd.Parameters[4].Value = OpenerType;
        cmd.Parameters[5].Value = OpenerWidthUnit;
        cmd.Parameters[6].Value = OpenerWidth;
        cmd.Parameters[7].Value = Packer;
        // Deleted is written as 1 or 0 because SQLite stores no booleans.
        intParam = (Deleted ? 1 : 0);
        cmd.Parameters[8].Value = intParam;

        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Compares table names only, using a logical string order. Two rows of the same table compare
    /// as 0 whatever their IDs, so sorting groups rows by table without ordering within a table.
    /// </summary>
    public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
    {
        int c = StringLogicalComparer.Compare(TableName, baserow2.TableName);
            return c;
        
    }
}
