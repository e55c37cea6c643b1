/*
 * Carries one farmsummaryimages row as plain values and writes it with a single INSERT OR REPLACE
 * through a caller-supplied SQLite command wrapper. With ReuseCommand false, FastInsert2 builds a
 * new command and its twelve parameters on the wrapper; with ReuseCommand true it only refills the
 * values of the command already there, by position. A run of calls therefore needs a first call
 * with ReuseCommand false on the same wrapper, for this same table, before any reuse. CompareTo
 * orders by table name alone, placing rows of one table side by side.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages
{
    public class FarmSummaryImage_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid FarmSummaryImageId { get; set; } = Guid.Empty;
        public bool Deleted { get; set; } = false;
        public Guid FarmId { get; set; } = Guid.Empty;
        public int CropYear { get; set; } = 0;
        public string SummaryImageType { get; set; } = "";
        public string SummaryImageName { get; set; } = "";
        public string SourceDataHash { get; set; } = "";
        public string SourceDataHashMethod { get; set; } = "";
        public Guid SummaryImageFileReferenceId { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to the UTC time the object was built.
        /// </summary>
        public long ImageDateTicks { get; set; } = DateTime.UtcNow.Ticks;
        public bool ShowOnReport { get; set; }
        public string Description { get; set; } = "";
        /// <summary>
        /// The only value CompareTo looks at.
        /// </summary>
        public string TableName { get; set; } = "farmsummaryimages";
        public Guid UniqueRowID => FarmSummaryImageId;

        public int CompareTo(IBaseRow_FastUpdate other)
        {
            // Rows of the same table compare equal whatever their contents.
            return StringLogicalComparer.Compare(this.TableName, other.TableName);
        }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Throws InvalidCastException for any wrapper that is not a CommandWrapperSQLite.
            CommandWrapperSQLite commandWrapper2 = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = commandWrapper2.Cmd1;
            if (!ReuseCommand)
            {
                if (commandWrapper2.Cmd1 == null)
                {
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before it is replaced, so its resources are
                    // released.
                    commandWrapper2.Cmd1.Dispose();
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                cmd = commandWrapper2.Cmd1;

                cmd.Parameters.Clear();
                // INSERT OR REPLACE overwrites any row with the same primary key, so one statement
                // serves new and changed rows and writes the deleted flag from data. showOnReport
                // differs in case from the schema's showonreport, which SQLite accepts since
                // column names are case-insensitive.
                string saveCmd = "INSERT OR REPLACE INTO farmsummaryimages (farmsummaryimageid,deleted,farmid,cropyear,summaryimagetype,summaryimagename,sourcedatahash,sourcedatahashmethod,summaryimagefilereferenceid,imagedateticks,showOnReport,description) VALUES (@farmsummaryimageid,@deleted,@farmid,@cropyear,@summaryimagetype,@summaryimagename,@sourcedatahash,@sourcedatahashmethod,@summaryimagefilereferenceid,@imagedateticks,@showOnReport,@description)";

                cmd.CommandText = saveCmd;
                var farmsummaryimageidParameter = cmd.CreateParameter();
                var deletedParameter = cmd.CreateParameter();
                var farmIdParameter = cmd.CreateParameter();
                var cropyearParameter = cmd.CreateParameter();
                var summaryImageTypeParameter = cmd.CreateParameter();
                var summaryImageNameParameter = cmd.CreateParameter();
                var sourceDataHashParameter = cmd.CreateParameter();
                var sourceDataHashMethodParameter = cmd.CreateParameter();
                var summaryImageFileReferenceIdParameter = cmd.CreateParameter();
                var imageDateTicksParameter = cmd.CreateParameter();
                var showOnReportParameter = cmd.CreateParameter();
                var descriptionParameter = cmd.CreateParameter();

                farmsummaryimageidParameter.ParameterName = "@farmsummaryimageid";
                deletedParameter.ParameterName = "@deleted";
                farmIdParameter.ParameterName = "@farmid";
                cropyearParameter.ParameterName = "@cropyear";
                summaryImageTypeParameter.ParameterName = "@summaryimagetype";
                summaryImageNameParameter.ParameterName = "@summaryimagename";
                sourceDataHashParameter.ParameterName = "@sourcedatahash";
                sourceDataHashMethodParameter.ParameterName = "@sourcedatahashmethod";
                summaryImageFileReferenceIdParameter.ParameterName = "@summaryimagefilereferenceid";
                imageDateTicksParameter.ParameterName = "@imagedateticks";
                showOnReportParameter.ParameterName = "@showOnReport";
                descriptionParameter.ParameterName = "@description";

                cmd.Parameters.Add(farmsummaryimageidParameter);
                cmd.Parameters.Add(deletedParameter);
                cmd.Parameters.Add(farmIdParameter);
                cmd.Parameters.Add(cropyearParameter);
                cmd.Parameters.Add(summaryImageTypeParameter);
                cmd.Parameters.Add(summaryImageNameParameter);
                cmd.Parameters.Add(sourceDataHashParameter);
                cmd.Parameters.Add(sourceDataHashMethodParameter);
                cmd.Parameters.Add(summaryImageFileReferenceIdParameter);
                cmd.Parameters.Add(imageDateTicksParameter);
                cmd.Parameters.Add(showOnReportParameter);
                cmd.Parameters.Add(descriptionParameter);
            }

            // Index i is the i-th parameter added above, not its place in the SQL text; reordering
            // either list puts values in the wrong columns without any error.
            cmd.Parameters[0].Value = this.FarmSummaryImageId;
            // Flags go in as 0/1 integers, matching FarmSummaryImage.LoadFromDataRow, which reads
            // them as long and compares with 1.
            cmd.Parameters[1].Value = Deleted ? 1 : 0;
            cmd.Parameters[2].Value = this.FarmId;
            cmd.Parameters[3].Value = this.CropYear;
            cmd.Parameters[4].Value = this.SummaryImageType;
            cmd.Parameters[5].Value = this.SummaryImageName;
            cmd.Parameters[6].Value = this.SourceDataHash;
            cmd.Parameters[7].Value = this.SourceDataHashMethod;
            cmd.Parameters[8].Value = this.SummaryImageFileReferenceId;
            cmd.Parameters[9].Value = this.ImageDateTicks;
            cmd.Parameters[10].Value = this.ShowOnReport ? 1 : 0;
            cmd.Parameters[11].Value = this.Description;


            // Runs on the wrapper's connection, which must already be open.
            cmd.ExecuteNonQuery();
        }

    }
}
