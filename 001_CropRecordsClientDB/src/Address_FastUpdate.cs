/*
 * Holds one address row's column values in public fields and writes them to the SQLite addresses
 * table through a shared command wrapper. FastInsert2 prepares a parameterized INSERT OR REPLACE
 * on the wrapper's Cmd1 when asked not to reuse it, then binds this object's values by position
 * and executes. A caller can therefore write many address rows through one prepared command by
 * passing true after the first call. CompareTo orders rows by table name, so sorting a mixed list
 * groups rows of the same table.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB;
public class Address_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
    public Guid AddressID = Guid.Empty;
    public bool Deleted = false;
    public string Country = "";
    public string State = "";
    public string City = "";
    public string Street = "";
    public string PostalCode = "";
    public string Attn = "";
    /// <summary>
    /// Used by CompareTo and passed on as the table name of the matching revision record; the
    /// INSERT text below names the addresses table directly.
    /// </summary>
    private string _TableName = "addresses";

    public Guid UniqueRowID { get { return AddressID; } }

    public string TableName { get { return _TableName; } set { _TableName = value; } }

    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
        SQLiteCommand command = commandWrapperSQLite.Cmd1;
        // With ReuseCommand true, Cmd1 is used as it stands, so it must already hold this
        // statement with its eight parameters; the positional assignments below rely on that
        // layout.
        if (!ReuseCommand)
        {
            if (commandWrapperSQLite.Cmd1 == null)
            {
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            }
            else
            {
                // The previous command is disposed before a new one is created on the same
                // connection.
                commandWrapperSQLite.Cmd1.Dispose();
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            }
            command = commandWrapperSQLite.Cmd1;
            command.Parameters.Clear();

            string sql = $"INSERT OR REPLACE INTO addresses (addressid,deleted,country,state,city,street,postalcode,attn) VALUES (@addressid,@deleted,@country,@state,@city,@street,@postalcode,@attn);";
            command.CommandText = sql;

            SQLiteParameter p0 = command.CreateParameter();
            SQLiteParameter p1 = command.CreateParameter();
            SQLiteParameter p2 = command.CreateParameter();
            SQLiteParameter p3 = command.CreateParameter();
            SQLiteParameter p4 = command.CreateParameter();
            SQLiteParameter p5 = command.CreateParameter();
            SQLiteParameter p6 = command.CreateParameter();
            SQLiteParameter p7 = command.CreateParameter();

            p0.ParameterName = "@addressid";
            p1.ParameterName = "@deleted";
            p2.ParameterName = "@country";
            p3.ParameterName = "@state";
            p4.ParameterName = "@city";
            p5.ParameterName = "@street";
            p6.ParameterName = "@postalcode";
            p7.ParameterName = "@attn";

            // The order of adding fixes positions 0 to 7, which the value assignments below use
            // instead of names.
            command.Parameters.Add(p0);
            command.Parameters.Add(p1);
            command.Parameters.Add(p2);
            command.Parameters.Add(p3);
            command.Parameters.Add(p4);
            command.Parameters.Add(p5);
            command.Parameters.Add(p6);
            command.Parameters.Add(p7);
        }

        command.Parameters[0].Value = AddressID;
        // The flag is stored as the integer 0 or 1, the form BayMapReportField.Load reads back as
        // a long.
        long deleted = Deleted ? 1 : 0;
        command.Parameters[1].Value = deleted;
        command.Parameters[2].Value = Country;
        command.Parameters[3].Value = State;
        command.Parameters[4].Value = City;
        command.Parameters[5].Value = Street;
        command.Parameters[6].Value = PostalCode;
        command.Parameters[7].Value = Attn;

        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Only table names are compared, using a logical string order, so two address rows compare as
    /// equal.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate? baserow2)
    {
        return StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }
}
