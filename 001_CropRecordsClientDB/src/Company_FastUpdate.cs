/*
 * Holds one row of the companies table as plain fields and writes it to SQLite with one
 * parameterized INSERT OR REPLACE. When ReuseCommand is false, FastInsert2 builds the command and
 * its 21 named parameters on the wrapper's shared Cmd1. When ReuseCommand is true, it reuses the
 * command that an earlier call prepared and only rebinds the values. A batch therefore makes its
 * first call with false and later calls with true. Values are bound by position, so their order
 * must match the order in which the parameters were added. CompareTo orders rows by table name
 * alone, so mixed row types can be grouped by table.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class Company_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Each public field maps to the lowercase column of the same name. Defaults are empty
        /// strings and Guid.Empty rather than null, so an unfilled row stores empty values instead
        /// of NULLs.
        /// </summary>
        public Guid CompanyID = Guid.Empty;
        public string CompanyName = "";
        public string Description = "";
        public string Website = "";
        public string CompanyType = "";
        public Guid LogoFileReferenceID = Guid.Empty;
        public string FileSyncDirectoryName = "";
        public string FileSyncRootDirectoryName = "";
        public string VRSoilTestFormat = "";
        public int SoilSamplingNotificationDaysThreshold = 6;
        public long SoilTestSampleDepth0;
        public long SoilTestSampleDepth1;
        public string SoilTestSampleUnit = "";
        public string Country = "";
        public string Province = "";
        public string City = "";
        public string DefaultPlantStandUnit = "";
        public string AcresUnit = "";
        public double PolygridSoilTestAreaPerSampleDefault;
        public string PolygridSoilTestSampleLocationSelectionStrategyDefault = String.Empty;

        /// <summary>
        /// Not written as a bool: FastInsert2 turns it into 1 or 0.
        /// </summary>
        public bool Deleted = false;

        /// <summary>
        /// Read only through TableName and CompareTo. The INSERT text names the companies table
        /// directly, so changing this value does not change where FastInsert2 writes.
        /// </summary>
        private string _TableName = "companies";

        /// <summary>
        /// Exposes CompanyID as the row identity that IBaseRow_FastUpdate asks for.
        /// </summary>
        public Guid UniqueRowID
        {
            get { return CompanyID; }
        }

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        /// <summary>
        /// The cast accepts only CommandWrapperSQLite; any other ICommandWrapper throws
        /// InvalidCastException. When ReuseCommand is true, Cmd1 on this wrapper must already hold
        /// this INSERT and its 21 parameters from an earlier call. That branch skips all setup and
        /// goes straight to binding values.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            var DBcmd = commandWrapperSQLite.Cmd1;

            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before it is replaced, so its resources are
                    // released rather than left to the finalizer.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                DBcmd = commandWrapperSQLite.Cmd1;
                // Keeps the parameter list to exactly the 21 added below, which the positional
                // binding relies on.
                DBcmd.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite delete any row that conflicts on a uniqueness
                // constraint and insert this one. Writing the same row twice therefore replaces it
                // instead of failing.
                string sqlStr = "INSERT OR REPLACE INTO companies (companyid,deleted,companyname,description,website,companytype,logofilereferenceid,filesyncdirectoryname,filesyncrootdirectoryname,vrsoiltestformat,soilsamplingnotificationdaysthreshold,soiltestsampledepth0,soiltestsampledepth1,soiltestsampleunit,country,province,city,defaultplantstandunit,acresunit,polygridsoiltestareapersampledefault,polygridsoiltestsamplelocationselectionstrategydefault) VALUES (@companyid,@deleted,@companyname,@description,@website,@companytype,@logofilereferenceid,@filesyncdirectoryname,@filesyncrootdirectoryname,@vrsoiltestformat,@soilsamplingnotificationdaysthreshold,@soiltestsampledepth0,@soiltestsampledepth1,@soiltestsampleunit,@country,@province,@city,@defaultplantstandunit,@acresunit,@polygridsoiltestareapersampledefault,@polygridsoiltestsamplelocationselectionstrategydefault);";
                DBcmd.CommandText = sqlStr;

                var parameter1 = DBcmd.CreateParameter();
                var parameter2 = DBcmd.CreateParameter();
                var parameter3 = DBcmd.CreateParameter();
                var parameter4 = DBcmd.CreateParameter();
                var parameter5 = DBcmd.CreateParameter();
                var parameter6 = DBcmd.CreateParameter();
                var parameter7 = DBcmd.CreateParameter();
                var parameter8 = DBcmd.CreateParameter();
                var parameter9 = DBcmd.CreateParameter();
                var parameter10 = DBcmd.CreateParameter();
                var parameter11 = DBcmd.CreateParameter();
                var parameter12 = DBcmd.CreateParameter();
                var parameter13 = DBcmd.CreateParameter();
                var parameter14 = DBcmd.CreateParameter();
                var parameter15 = DBcmd.CreateParameter();
                var parameter16 = DBcmd.CreateParameter();
                var parameter17 = DBcmd.CreateParameter();
                var parameter18 = DBcmd.CreateParameter();
                var parameter19 = DBcmd.CreateParameter();
                var parameter20 = DBcmd.CreateParameter();
                var parameter21 = DBcmd.CreateParameter();



                parameter1.ParameterName = "@companyid";
                parameter2.ParameterName = "@deleted";
                parameter3.ParameterName = "@companyname";
                parameter4.ParameterName = "@description";
                parameter5.ParameterName = "@website";
                parameter6.ParameterName = "@companytype";
                parameter7.ParameterName = "@logofilereferenceid";
                parameter8.ParameterName = "@filesyncdirectoryname";
                parameter9.ParameterName = "@filesyncrootdirectoryname";
                parameter10.ParameterName = "@vrsoiltestformat";
                parameter11.ParameterName = "@soilsamplingnotificationdaysthreshold";
                parameter12.ParameterName = "@soiltestsampledepth0";
                parameter13.ParameterName = "@soiltestsampledepth1";
                parameter14.ParameterName = "@soiltestsampleunit";
                parameter15.ParameterName = "@country";
                parameter16.ParameterName = "@province";
                parameter17.ParameterName = "@city";
                parameter18.ParameterName = "@defaultplantstandunit";
                parameter19.ParameterName = "@acresunit";
                parameter20.ParameterName = "@polygridsoiltestareapersampledefault";
                parameter21.ParameterName = "@polygridsoiltestsamplelocationselectionstrategydefault";

                // The order of adding fixes the indexes used below: parameterN lands at
                // Parameters[N-1]. For example, parameter11
                // (@soilsamplingnotificationdaysthreshold) becomes Parameters[10]. Adding a column
                // in the middle shifts every later index.
                DBcmd.Parameters.Add(parameter1);
                DBcmd.Parameters.Add(parameter2);
                DBcmd.Parameters.Add(parameter3);
                DBcmd.Parameters.Add(parameter4);
                DBcmd.Parameters.Add(parameter5);
                DBcmd.Parameters.Add(parameter6);
                DBcmd.Parameters.Add(parameter7);
                DBcmd.Parameters.Add(parameter8);
                DBcmd.Parameters.Add(parameter9);
                DBcmd.Parameters.Add(parameter10);
                DBcmd.Parameters.Add(parameter11);
                DBcmd.Parameters.Add(parameter12);
                DBcmd.Parameters.Add(parameter13);
                DBcmd.Parameters.Add(parameter14);
                DBcmd.Parameters.Add(parameter15);
                DBcmd.Parameters.Add(parameter16);
                DBcmd.Parameters.Add(parameter17);
                DBcmd.Parameters.Add(parameter18);
                DBcmd.Parameters.Add(parameter19);
                DBcmd.Parameters.Add(parameter20);
                DBcmd.Parameters.Add(parameter21);


            }


            // Runs on both paths; only the values change between executions, so one prepared
            // command serves a whole batch.
            DBcmd.Parameters[0].Value = CompanyID;
            // True becomes 1 and false becomes 0, because SQLite has no separate boolean storage
            // class.
            long DeletedFlag = Deleted == true ? 1 : 0;
            DBcmd.Parameters[1].Value = DeletedFlag;
            DBcmd.Parameters[2].Value = CompanyName;
            DBcmd.Parameters[3].Value = Description;
            DBcmd.Parameters[4].Value = Website;
            DBcmd.Parameters[5].Value = CompanyType;
            DBcmd.Parameters[6].Value = LogoFileReferenceID;
            DBcmd.Parameters[7].Value = FileSyncDirectoryName;
            DBcmd.Parameters[8].Value = FileSyncRootDirectoryName;
            DBcmd.Parameters[9].Value = VRSoilTestFormat;
            DBcmd.Parameters[10].Value = SoilSamplingNotificationDaysThreshold;
            DBcmd.Parameters[11].Value = SoilTestSampleDepth0;
            DBcmd.Parameters[12].Value = SoilTestSampleDepth1;
            DBcmd.Parameters[13].Value = SoilTestSampleUnit;
            DBcmd.Parameters[14].Value = Country;
            DBcmd.Parameters[15].Value = Province;
            DBcmd.Parameters[16].Value = City;
            DBcmd.Parameters[17].Value = DefaultPlantStandUnit;
            DBcmd.Parameters[18].Value = AcresUnit;
            DBcmd.Parameters[19].Value = PolygridSoilTestAreaPerSampleDefault;
            DBcmd.Parameters[20].Value = PolygridSoilTestSampleLocationSelectionStrategyDefault;
            // Writes one row per call; no transaction is opened here, so any batching transaction
            // must come from the caller.
            DBcmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so two company rows compare as 0 whatever their CompanyID.
        /// Sorting with this groups rows by table, not by id.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
