/*
 * Holds one crop planting row as public fields and writes it to an SQLite table with a single
 * parameterized INSERT OR REPLACE statement. FastInsert2 either builds a new command on the
 * wrapper's Cmd1 with eighteen named parameters, or, when reuse is requested, only refreshes the
 * values of the parameters already on Cmd1 before executing. Values are set by position, so the
 * reuse path depends on an earlier call having built the command with this same parameter order.
 * CompareTo orders rows by table name with a logical string comparer, and UniqueRowID exposes the
 * planting id as the row key.
 */
namespace CropRecordsClientDB
{
    using System;
    using CropRecordsClientDB;
    using CropRecordsCore;
    using CropRecordsPCL;
    using CropRecordsPCL.Models;
    using Newtonsoft.Json;
    using CropRecordsPCL.Helper;

    public class CropPlanting_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// This id is returned by UniqueRowID and bound as the first parameter, so it is the value
        /// callers see as the row's identity.
        /// </summary>
        public Guid CropPlantingID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public double Acres = 0;
        public int CropYear = 0;
        public string CropToNorth = "";
        public string CropToSouth = "";
        public string CropToEast = "";
        public string CropToWest = "";
        public string PlantingDescription = "";
        public bool AcresLinkedToField = true;
        public short SeedingPercentComplete = 0;
        public short HarvestPercentComplete = 0;
        public bool Deleted = false;
        /// <summary>
        /// Defaults to the same table the INSERT text names. Setting TableName changes only what is
        /// reported and what CompareTo sorts by, not the table the SQL writes to.
        /// </summary>
        string _TableName = "cropplantings";
        public bool Active = true;
        public Guid FieldRegionID = Guid.Empty;
        /// <summary>
        /// Both dates are bound directly as DateOnly values at parameter positions 16 and 17.
        /// </summary>
        public DateOnly StartDate = DateOnly.MinValue;
        public DateOnly EndDate = DateOnly.MinValue;
        public Guid UniqueRowID
        {
            get { return CropPlantingID; }
        }
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        /// <summary>
        /// Pass ReuseCommand false on the first call to build the command, then true on later calls
        /// against the same wrapper to skip rebuilding and only rebind values.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is any other ICommandWrapper
            // implementation.
            var cmdweap = (CropRecordsClientDB.CommandWrapperSQLite)commandWrapper;
            // Taken before the branch so the reuse path works on whatever command Cmd1 already
            // holds. With ReuseCommand true, Cmd1 must already carry the eighteen parameters from
            // an earlier call.
            var cmdq = cmdweap.Cmd1;

            if (ReuseCommand == false)
            {
                if (cmdweap.Cmd1 == null)
                    cmdweap.Cmd1 = cmdweap.Connection.CreateCommand();
                else
                {
                    // The previous command is disposed before it is replaced, so only one command
                    // per wrapper is kept.
                    cmdweap.Cmd1.Dispose();
                    cmdweap.Cmd1 = cmdweap.Connection.CreateCommand();
                }
                cmdq = cmdweap.Cmd1;
                cmdq.Parameters.Clear();
                string cmdtext = "INSERT OR REPLACE INTO cropplantings (cropplantingid,deleted,fieldid,farmid,acres,cropyear,croptonorth,croptosouth,croptoeast,croptowest,plantingdescription,acreslinkedtofield,seedingpercentcomplete,harvestpercentcomplete,active,fieldregionid,startdate,enddate) VALUES (@cropplantingid,@deleted,@fieldid,@farmid,@acres,@cropyear,@croptonorth,@croptosouth,@croptoeast,@croptowest,@plantingdescription,@acreslinkedtofield,@seedingpercentcomplete,@harvestpercentcomplete,@active,@fieldregionid,@startdate,@enddate);";
                cmdq.CommandText = cmdtext;

                // Parameters are created, named and then added in the same column order as the
                // VALUES list. The Add order below fixes the indexes 0 to 17 used for binding.
                var cmdparam_cropplantingid = cmdq.CreateParameter();
                var cmdparam_deleted = cmdq.CreateParameter();
                var cmdparam_fieldid = cmdq.CreateParameter();
                var cmdparam_farmid = cmdq.CreateParameter();
                var cmdparam_acres = cmdq.CreateParameter();
                var cmdparam_cropyear = cmdq.CreateParameter();
                var cmdparam_croptonorth = cmdq.CreateParameter();
                var cmdparam_croptosouth = cmdq.CreateParameter();
                var cmdparam_croptoeast = cmdq.CreateParameter();
                var cmdparam_croptowest = cmdq.CreateParameter();
                var cmdparam_plantingdescription = cmdq.CreateParameter();
                var cmdparam_acreslinkedtofield = cmdq.CreateParameter();
                var cmdparam_seedingpercentcomplete = cmdq.CreateParameter();
                var cmdparam_harvestpercentcomplete = cmdq.CreateParameter();
                var cmdparam_active = cmdq.CreateParameter();
                var cmdparam_fieldregionid = cmdq.CreateParameter();
                var cmdparam_startdate = cmdq.CreateParameter();
                var cmdparam_enddate = cmdq.CreateParameter();
                cmdparam_cropplantingid.ParameterName = "@cropplantingid";
                cmdparam_deleted.ParameterName = "@deleted";
                cmdparam_fieldid.ParameterName = "@fieldid";
                cmdparam_farmid.ParameterName = "@farmid";
                cmdparam_acres.ParameterName = "@acres";
                cmdparam_cropyear.ParameterName = "@cropyear";
                cmdparam_croptonorth.ParameterName = "@croptonorth";
                cmdparam_croptosouth.ParameterName = "@croptosouth";
                cmdparam_croptoeast.ParameterName = "@croptoeast";
                cmdparam_croptowest.ParameterName = "@croptowest";
                cmdparam_plantingdescription.ParameterName = "@plantingdescription";
                cmdparam_acreslinkedtofield.ParameterName = "@acreslinkedtofield";
                cmdparam_seedingpercentcomplete.ParameterName = "@seedingpercentcomplete";
                cmdparam_harvestpercentcomplete.ParameterName = "@harvestpercentcomplete";
                cmdparam_active.ParameterName = "@active";
                cmdparam_fieldregionid.ParameterName = "@fieldregionid";
                cmdparam_startdate.ParameterName = "@startdate";
                cmdparam_enddate.ParameterName = "@enddate";
                // Reordering these Add calls would shift every later value into the wrong column,
                // because binding uses indexes, not names.
                cmdq.Parameters.Add(cmdparam_cropplantingid);
                cmdq.Parameters.Add(cmdparam_deleted);
                cmdq.Parameters.Add(cmdparam_fieldid);
                cmdq.Parameters.Add(cmdparam_farmid);
                cmdq.Parameters.Add(cmdparam_acres);
                cmdq.Parameters.Add(cmdparam_cropyear);
                cmdq.Parameters.Add(cmdparam_croptonorth);
                cmdq.Parameters.Add(cmdparam_croptosouth);
                cmdq.Parameters.Add(cmdparam_croptoeast);
                cmdq.Parameters.Add(cmdparam_croptowest);
                cmdq.Parameters.Add(cmdparam_plantingdescription);
                cmdq.Parameters.Add(cmdparam_acreslinkedtofield);
                cmdq.Parameters.Add(cmdparam_seedingpercentcomplete);
                cmdq.Parameters.Add(cmdparam_harvestpercentcomplete);
                cmdq.Parameters.Add(cmdparam_active);
                cmdq.Parameters.Add(cmdparam_fieldregionid);
                cmdq.Parameters.Add(cmdparam_startdate);
                cmdq.Parameters.Add(cmdparam_enddate);
            }

            // Runs on both paths. Each index must match the Add order above, for example index 4
            // is @acres.
            cmdq.Parameters[0].Value = CropPlantingID;
            // Deleted is stored as a long 0 or 1, so true binds 1 and false binds 0.
            long i1 = Deleted == false ? 0 : 1;
            cmdq.Parameters[1].Value = i1;
            cmdq.Parameters[2].Value = FieldID;
            cmdq.Parameters[3].Value = FarmID;
            cmdq.Parameters[4].Value = Acres;
            cmdq.Parameters[5].Value = CropYear;
            cmdq.Parameters[6].Value = CropToNorth;
            cmdq.Parameters[7].Value = CropToSouth;
            cmdq.Parameters[8].Value = CropToEast;
            cmdq.Parameters[9].Value = CropToWest;
            cmdq.Parameters[10].Value = PlantingDescription;
            // AcresLinkedToField is converted the same way, so its default of true binds 1.
            long i2 = AcresLinkedToField == false ? 0 : 1;
            cmdq.Parameters[11].Value = i2;
            cmdq.Parameters[12].Value = SeedingPercentComplete;
            cmdq.Parameters[13].Value = HarvestPercentComplete;
            // Unlike Deleted and AcresLinkedToField, Active is bound as a bool, and the provider
            // converts it.
            cmdq.Parameters[14].Value = Active;
            cmdq.Parameters[15].Value = FieldRegionID;
            cmdq.Parameters[16].Value = StartDate;
            cmdq.Parameters[17].Value = EndDate;
            // Each call executes exactly one statement, so a batch builds the command once and
            // then calls repeatedly with reuse.
            cmdq.ExecuteNonQuery();
        }
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Only the table names are compared, so rows are grouped by table, and two plantings
            // in the same table compare as equal regardless of their ids.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
