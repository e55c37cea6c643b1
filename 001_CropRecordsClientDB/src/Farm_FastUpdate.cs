using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using CropRecordsClientDB.Helper;
using CropRecordsPCL.Helper;
using NLog;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds one farm row as public fields and writes it to the SQLite "farms" table with a single
    /// parameterized INSERT OR REPLACE. Every column except newfarm comes straight from a field of
    /// the same meaning. Ordering against other rows uses only the table name.
    /// </summary>
    public class Farm_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        #region Fields
        /// <summary>
        /// Settable, so a caller can point the row at another table name. CompareTo sorts on this
        /// value. FastInsert2 ignores it and always writes to "farms".
        /// </summary>
        public string TableName { get; set; } = "farms";
        /// <summary>
        /// Exposes FarmID as the row's generic identity, so callers that only see
        /// IBaseRow_FastUpdate can tell rows apart without knowing the farm fields.
        /// </summary>
        public System.Guid UniqueRowID { get { return FarmID; } }

        public string AcresUnit = "";
        public string City = "";
        
        /// <summary>
        /// Stored as 1 or 0 rather than as a bool, so a deleted farm still gets a row, with deleted
        /// = 1.
        /// </summary>
        public bool Deleted;

        public string Country = "";
        public double Acres;
        public System.Guid FarmID = Guid.Empty;
        public string FarmName = "";
        public string FileSyncDirectoryName = "";

        public string GeneralNotes = "";

        public bool ListInDirectory;
        public string Location = "";
        public System.Guid OwnedByCompanyID = Guid.Empty;
        public System.Guid PrimaryServiceProviderID = Guid.Empty;
        public string Province = "";
        public double PolygridSoilTestAreaPerSampleDefault;
        public string PolygridSoilTestSampleLocationSelectionStrategyDefault = string.Empty;
        public string RMName = "";
        public string RMNumber = "";
        public string SoilTestPrefix = "";
        /// <summary>
        /// Both depths are passed to SQLite as 64-bit integers without any range or order check, so
        /// depth0 may exceed depth1.
        /// </summary>
        public long SoilTestSampleDepth0;
        public long SoilTestSampleDepth1;
        public string SoilTestSampleUnit = "";
        public string ShortFarmName = string.Empty;

        public string TimeZone = "";

        public bool TestFarm;

        public string UTMZone = "";
        public string YardLandLocation = "";
        #endregion

        #region Functions

/// <summary>
/// Writes this row with the wrapper's Cmd1. With ReuseCommand false, it builds a fresh command, its
/// SQL and its 28 parameters. With ReuseCommand true, it only rebinds values on the existing Cmd1.
/// So a reuse call needs an earlier non-reuse call from this class on the same wrapper; otherwise
/// cmd is null or has the wrong parameters.
/// </summary>
public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // A wrapper that is not a CommandWrapperSQLite throws InvalidCastException here,
            // before anything is written.
            CommandWrapperSQLite sqliteWrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = sqliteWrapper.Cmd1;
            if (!ReuseCommand)
            {
                // A leftover Cmd1 is disposed before it is replaced, so its parameters and
                // statement are not carried into the new command.
                if (sqliteWrapper.Cmd1 == null)
                    sqliteWrapper.Cmd1 = sqliteWrapper.Connection.CreateCommand();
                else
                {
                    sqliteWrapper.Cmd1.Dispose();
                    sqliteWrapper.Cmd1 = sqliteWrapper.Connection.CreateCommand();
                }
                cmd = sqliteWrapper.Cmd1;
                cmd.Parameters.Clear();
                
                // The column list, the placeholder list and the parameter order below must stay
                // aligned. newfarm has no matching field and is filled with a constant further
                // down.
                cmd.CommandText = "INSERT OR REPLACE INTO farms (farmid,deleted,farmname,location,acres,ownedbycompanyid,timezone,newfarm,filesyncdirectoryname,testfarm,country,province,city,listindirectory,utmzone,yardlandlocation,rmname,rmnumber,generalnotes,primaryserviceproviderid,soiltestprefix,soiltestsampledepth0,soiltestsampledepth1,soiltestsampleunit,acresunit,polygridsoiltestareapersampledefault,polygridsoiltestsamplelocationselectionstrategydefault,shortfarmname) VALUES (@farmid,@deleted,@farmname,@location,@acres,@ownedbycompanyid,@timezone,@newfarm,@filesyncdirectoryname,@testfarm,@country,@province,@city,@listindirectory,@utmzone,@yardlandlocation,@rmname,@rmnumber,@generalnotes,@primaryserviceproviderid,@soiltestprefix,@soiltestsampledepth0,@soiltestsampledepth1,@soiltestsampleunit,@acresunit,@polygridsoiltestareapersampledefault,@polygridsoiltestsamplelocationselectionstrategydefault,@shortfarmname);";
                var par1 = cmd.CreateParameter();
                var par2 = cmd.CreateParameter();
                var par3 = cmd.CreateParameter();
                var par4 = cmd.CreateParameter();
                var par5 = cmd.CreateParameter();
                var par6 = cmd.CreateParameter();
                var par7 = cmd.CreateParameter();
                var par8 = cmd.CreateParameter();
                var par9 = cmd.CreateParameter();
                var par10 = cmd.CreateParameter();
                var par11 = cmd.CreateParameter();
                var par12 = cmd.CreateParameter();
                var par13 = cmd.CreateParameter();
                var par14 = cmd.CreateParameter();
                var par15 = cmd.CreateParameter();
                var par16 = cmd.CreateParameter();
                var par17 = cmd.CreateParameter();
                var par18 = cmd.CreateParameter();
                var par19 = cmd.CreateParameter();
                var par20 = cmd.CreateParameter();
                var par21 = cmd.CreateParameter();
                var par22 = cmd.CreateParameter();
                var par23 = cmd.CreateParameter();
                var par24 = cmd.CreateParameter();
                var par25 = cmd.CreateParameter();
                var par26 = cmd.CreateParameter();
                var par27 = cmd.CreateParameter();
                var par28 = cmd.CreateParameter();
            
                // Each name must match a placeholder in the SQL exactly, or SQLite reports a
                // missing parameter when the statement runs.
                par1.ParameterName = "@farmid";
                par2.ParameterName = "@deleted";
                par3.ParameterName = "@farmname";
                par4.ParameterName = "@location";
                par5.ParameterName = "@acres";
                par6.ParameterName = "@ownedbycompanyid";
                par7.ParameterName = "@timezone";
                par8.ParameterName = "@newfarm";
                par9.ParameterName = "@filesyncdirectoryname";
                par10.ParameterName = "@testfarm";
                par11.ParameterName = "@country";
                par12.ParameterName = "@province";
                par13.ParameterName = "@city";
                par14.ParameterName = "@listindirectory";
                par15.ParameterName = "@utmzone";
                par16.ParameterName = "@yardlandlocation";
                par17.ParameterName = "@rmname";
                par18.ParameterName = "@rmnumber";
                par19.ParameterName = "@generalnotes";
                par20.ParameterName = "@primaryserviceproviderid";
                par21.ParameterName = "@soiltestprefix";
                par22.ParameterName = "@soiltestsampledepth0";
                par23.ParameterName = "@soiltestsampledepth1";
                par24.ParameterName = "@soiltestsampleunit";
                par25.ParameterName = "@acresunit";
                par26.ParameterName = "@polygridsoiltestareapersampledefault";
                par27.ParameterName = "@polygridsoiltestsamplelocationselectionstrategydefault";
                par28.ParameterName = "@shortfarmname";
                
                // The order of these Add calls sets the indexes used when values are bound. For
                // example, par1 (@farmid) is index 0 and par28 (@shortfarmname) is index 27.
                // Adding a column means adding its parameter at the same position.
                cmd.Parameters.Add(par1);
                cmd.Parameters.Add(par2);
                cmd.Parameters.Add(par3);
                cmd.Parameters.Add(par4);
                cmd.Parameters.Add(par5);
                cmd.Parameters.Add(par6);
                cmd.Parameters.Add(par7);
                cmd.Parameters.Add(par8);
                cmd.Parameters.Add(par9);
                cmd.Parameters.Add(par10);
                cmd.Parameters.Add(par11);
                cmd.Parameters.Add(par12);
                cmd.Parameters.Add(par13);
                cmd.Parameters.Add(par14);
                cmd.Parameters.Add(par15);
                cmd.Parameters.Add(par16);
                cmd.Parameters.Add(par17);
                cmd.Parameters.Add(par18);
                cmd.Parameters.Add(par19);
                cmd.Parameters.Add(par20);
                cmd.Parameters.Add(par21);
                cmd.Parameters.Add(par22);
                cmd.Parameters.Add(par23);
                cmd.Parameters.Add(par24);
                cmd.Parameters.Add(par25);
                cmd.Parameters.Add(par26);
                cmd.Parameters.Add(par27);
                cmd.Parameters.Add(par28);
            }
            
            // Values are bound by index, not by name, which is what lets a reused command skip the
            // name lookup. A slip in the index puts a value into the wrong column without any
            // error.
            cmd.Parameters[0].Value = FarmID;
                // Booleans are written as 1L or 0L. For example, TestFarm = true binds 1 to
                // @testfarm.
                cmd.Parameters[1].Value = Deleted ? 1L : 0L;
                cmd.Parameters[2].Value = FarmName;
                cmd.Parameters[3].Value = Location;
                cmd.Parameters[4].Value = Acres;
                cmd.Parameters[5].Value = OwnedByCompanyID;
                cmd.Parameters[6].Value = TimeZone;
                // newfarm is written as false on every insert, whatever state the object is in.
                cmd.Parameters[7].Value = false;
                cmd.Parameters[8].Value = FileSyncDirectoryName;
                cmd.Parameters[9].Value = TestFarm ? 1L : 0L;
                cmd.Parameters[10].Value = Country;
                cmd.Parameters[11].Value = Province;
                cmd.Parameters[12].Value = City;
                cmd.Parameters[13].Value = ListInDirectory ? 1L : 0L;
                cmd.Parameters[14].Value = UTMZone;
                cmd.Parameters[15].Value = YardLandLocation;
                cmd.Parameters[16].Value = RMName;
                cmd.Parameters[17].Value = RMNumber;
                cmd.Parameters[18].Value = GeneralNotes;
                cmd.Parameters[19].Value = PrimaryServiceProviderID;
                cmd.Parameters[20].Value = SoilTestPrefix;
                cmd.Parameters[21].Value = SoilTestSampleDepth0;
                cmd.Parameters[22].Value = SoilTestSampleDepth1;
                cmd.Parameters[23].Value = SoilTestSampleUnit;
                cmd.Parameters[24].Value = AcresUnit;
                cmd.Parameters[25].Value = PolygridSoilTestAreaPerSampleDefault;
                cmd.Parameters[26].Value = PolygridSoilTestSampleLocationSelectionStrategyDefault;
                cmd.Parameters[27].Value = ShortFarmName;
            
            // Runs the one statement. The affected-row count it returns is discarded, so an insert
            // and a replace look the same to the caller.
            cmd.ExecuteNonQuery();
        }
        
    /// <summary>
    /// Orders rows only by TableName, through the logical string comparer. Two farm rows that both
    /// keep the default "farms" therefore compare as equal, whatever their FarmID. A null baserow2
    /// throws NullReferenceException when its TableName is read.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }
        #endregion
    }
}
