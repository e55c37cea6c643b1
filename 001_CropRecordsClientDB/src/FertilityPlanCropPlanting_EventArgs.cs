/*
 * Holds two small carriers for fertility plan crop planting links. The event arguments name the
 * link row, plan and planting involved in a change. The FastUpdate row is used to write sync
 * updates in bulk: it writes its five columns with INSERT OR REPLACE through a SQLite command kept
 * on the wrapper, and builds that command only when told not to reuse it.
 */
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public class FertilityPlanCropPlanting_EventArgs : CR_EventArgs
    {
        public Guid FertilityPlanCropPlantingID = Guid.Empty;

        public Guid FertilityPlanID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;

        public FertilityPlanCropPlanting_EventArgs() : base()
        {

        }
    }

    public class FertilityPlanCropPlanting_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "fertilityplancropplantings";

        public Guid UniqueRowID { get { return this.FertilityPlanCropPlantingID; } }

        public Guid FertilityPlanCropPlantingID = Guid.Empty;

        public Guid CropPlantingID = Guid.Empty;
        public bool Deleted;

        public Guid FertilityPlanID = Guid.Empty;
        public Int64 SortOrder = DateTime.UtcNow.Ticks;

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and a fresh command with five
        /// empty parameters is built. With true, Cmd1 is used as it stands, so it must already hold
        /// this same statement from an earlier call on the same wrapper.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;

            System.Data.SQLite.SQLiteCommand cmd;
            cmd = wrapper.Cmd1;

            if (!ReuseCommand)
            {
                if (wrapper.Cmd1 == null)
                {
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                else
                {
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                cmd = wrapper.Cmd1;

                cmd.Parameters.Clear();
                string SQLQueryText = "INSERT OR REPLACE INTO fertilityplancropplantings (fertilityplancropplantingid,deleted,cropplantingid,fertilityplanid,sortorder) VALUES " +
                                        "(@fertilityplancropplantingid,@deleted,@cropplantingid,@fertilityplanid,@sortorder);";
                cmd.CommandText = SQLQueryText;

                var param1 = cmd.CreateParameter();
                var param2 = cmd.CreateParameter();


                var param3 = cmd.CreateParameter();
                var param4 = cmd.CreateParameter();
                var param5 = cmd.CreateParameter();

                param1.ParameterName = "@fertilityplancropplantingid";
                param2.ParameterName = "@deleted";
                param3.ParameterName = "@cropplantingid";
                param4.ParameterName = "@fertilityplanid";
                param5.ParameterName = "@sortorder";

                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
            }

            // Values are set by position, which relies on the parameters having been added in the
            // same order as the column list.
            cmd.Parameters[0].Value = FertilityPlanCropPlantingID;
            Int64 del = Deleted == true ? 1 : 0;
            cmd.Parameters[1].Value = del;
            cmd.Parameters[2].Value = CropPlantingID;
            cmd.Parameters[3].Value = FertilityPlanID;
            cmd.Parameters[4].Value = SortOrder;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares by TableName alone, so two rows of this type always compare equal and rows of
        /// different tables are ordered by table name.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
