/*
 * Holds the column values of one cropplantingsummaryimages row and writes them with a single
 * INSERT OR REPLACE through a shared command wrapper; the V1 sync factory queues these for batched
 * updates. FastInsert2 either prepares a fresh command on the wrapper's connection or reuses the
 * one a previous call left in Cmd1, then binds values by position and executes. No lock, revision
 * or change event is involved. CompareTo orders instances by table name only.
 */
namespace CropRecordsClientDB {
    public class CropPlantingSummaryImage_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate> {
        /// <summary>
        /// Fixed table name, used by CompareTo and by the V1 factory when it creates the matching
        /// revision entry.
        /// </summary>
        public string TableName { get; set; } = "cropplantingsummaryimages";
        public Guid UniqueRowID { get { return CropPlantingSummaryImageID; } }
        public Guid CropPlantingSummaryImageID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public string SummaryImageType = "";
        public string SummaryImageName = "";
        public string SourceDataHash = "";
        public string SourceDataHashMethod = "";
        public Guid SummaryImageFileReferenceID = Guid.Empty;
        /// <summary>
        /// Defaults to the UTC time of construction unless the factory overwrites it.
        /// </summary>
        public long ImageDateTicks = DateTime.UtcNow.Ticks;
        public bool ShowOnReport;
        public bool Deleted;
        public string Description = "";

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and replaced by a new command
        /// carrying this query and twelve parameters. With ReuseCommand true, Cmd1 must already
        /// have been prepared by this method, because values are assigned by index.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand) {
            // The cast throws InvalidCastException if the wrapper passed in is not a
            // CommandWrapperSQLite.
            var commandwrapper1 = (CommandWrapperSQLite)commandWrapper;
            var cmd1 = commandwrapper1.Cmd1;
            if (!ReuseCommand) {
                if (commandwrapper1.Cmd1 == null) {
                    commandwrapper1.Cmd1 = commandwrapper1.Connection.CreateCommand();
                } else {
                    commandwrapper1.Cmd1.Dispose();
                    commandwrapper1.Cmd1 = commandwrapper1.Connection.CreateCommand();
                }
                cmd1 = commandwrapper1.Cmd1;
                cmd1.Parameters.Clear();

                // In SQLite, INSERT OR REPLACE deletes any existing row that conflicts on a unique
                // or primary key constraint before inserting this one.
                string query = @"INSERT OR REPLACE INTO cropplantingsummaryimages (cropplantingsummaryimageid,deleted,cropplantingid,fieldid,summaryimagetype,summaryimagename,sourcedatahash,sourcedatahashmethod,summaryimagefilereferenceid,imagedateticks,showOnReport,description) VALUES (@cropplantingsummaryimageid,@deleted,@cropplantingid,@fieldid,@summaryimagetype,@summaryimagename,@sourcedatahash,@sourcedatahashmethod,@summaryimagefilereferenceid,@imagedateticks,@showOnReport,@description);";
                cmd1.CommandText = query;

                var paramcropplantingsummaryimageid = cmd1.CreateParameter();
                var paramdeleted = cmd1.CreateParameter();
                var paramcropplantingid = cmd1.CreateParameter();
                var paramfieldid = cmd1.CreateParameter();
                var paramsummaryimagetype = cmd1.CreateParameter();
                var paramsummaryimagename = cmd1.CreateParameter();
                var paramsourcedatahash = cmd1.CreateParameter();
                var paramsourcedatahashmethod = cmd1.CreateParameter();
                var paramsummaryimagefilereferenceid = cmd1.CreateParameter();
                var paramimagedateticks = cmd1.CreateParameter();
                var paramshowOnReport = cmd1.CreateParameter();
                var paramdescription = cmd1.CreateParameter();

                paramcropplantingsummaryimageid.ParameterName = ("@cropplantingsummaryimageid");
                paramdeleted.ParameterName = ("@deleted");
                paramcropplantingid.ParameterName = ("@cropplantingid");
                paramfieldid.ParameterName = ("@fieldid");
                paramsummaryimagetype.ParameterName = ("@summaryimagetype");
                paramsummaryimagename.ParameterName = ("@summaryimagename");
                paramsourcedatahash.ParameterName = ("@sourcedatahash");
                paramsourcedatahashmethod.ParameterName = ("@sourcedatahashmethod");
                paramsummaryimagefilereferenceid.ParameterName = ("@summaryimagefilereferenceid");
                paramimagedateticks.ParameterName = ("@imagedateticks");
                paramshowOnReport.ParameterName = ("@showOnReport");
                paramdescription.ParameterName = ("@description");

                // The order of these Add calls fixes the indexes used below: 0 is the ID, 1 is
                // deleted, 2 is the crop planting, and so on up to 11 for description.
                cmd1.Parameters.Add(paramcropplantingsummaryimageid);
                cmd1.Parameters.Add(paramdeleted);
                cmd1.Parameters.Add(paramcropplantingid);
                cmd1.Parameters.Add(paramfieldid);
                cmd1.Parameters.Add(paramsummaryimagetype);
                cmd1.Parameters.Add(paramsummaryimagename);
                cmd1.Parameters.Add(paramsourcedatahash);
                cmd1.Parameters.Add(paramsourcedatahashmethod);
                cmd1.Parameters.Add(paramsummaryimagefilereferenceid);
                cmd1.Parameters.Add(paramimagedateticks);
                cmd1.Parameters.Add(paramshowOnReport);
                cmd1.Parameters.Add(paramdescription);
            }
            // Runs on every call, whether the command is fresh or reused; only the values change
            // between rows.
            cmd1.Parameters[0].Value = CropPlantingSummaryImageID;
            // Booleans are written as 1 or 0, matching how LoadFromDataRow reads them back.
            var val_deleted = Deleted ? 1 : 0;
            cmd1.Parameters[1].Value = val_deleted;
            cmd1.Parameters[2].Value = CropPlantingID;
            cmd1.Parameters[3].Value = FieldID;
            cmd1.Parameters[4].Value = SummaryImageType;
            cmd1.Parameters[5].Value = SummaryImageName;
            cmd1.Parameters[6].Value = SourceDataHash;
            cmd1.Parameters[7].Value = SourceDataHashMethod;
            cmd1.Parameters[8].Value = SummaryImageFileReferenceID;
            cmd1.Parameters[9].Value = ImageDateTicks;
            var val_ShowOnReport = ShowOnReport ? 1 : 0;
            cmd1.Parameters[10].Value = val_ShowOnReport;
            cmd1.Parameters[11].Value = Description;

            cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only TableName with a logical string comparison, so two rows of this class
        /// always compare equal (0), and sorting a mixed list groups rows by table.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2) {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
