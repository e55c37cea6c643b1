/*
 * Carries one farmequipment row for a batch write during sync, without loading the existing row.
 * FastInsert2 writes the row through a SQLite command kept in the shared command wrapper; the
 * command can be built once and then reused for later rows. CompareTo orders rows by table name,
 * so a mixed list of fast-update rows can be grouped by table.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FarmEquipment_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid FarmEquipmentID = Guid.Empty;

        public Guid EquipmentID = Guid.Empty;
        public Guid FarmID = Guid.Empty;

        public bool IsOwner = false;
        public bool IsRenter = false;
        public bool Deleted = false;

        public Guid UniqueRowID
        {
            get { return FarmEquipmentID; }
        }

        private string _TableName = "farmequipment";

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        /// <summary>
        /// With ReuseCommand false, any earlier command is disposed and a new one is built with six
        /// empty parameters. With true, Cmd1 is used as it stands, so an earlier call with false
        /// must have prepared it for this table on the same wrapper.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
            CommandWrapperSQLite CommandWrapper = (CommandWrapperSQLite)commandWrapper;

            var Cmd = CommandWrapper.Cmd1;
            if (!ReuseCommand)
            {

                if (CommandWrapper.Cmd1 == null)
                    CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
                else
                {
                    CommandWrapper.Cmd1.Dispose();
                    CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
                }
                Cmd = CommandWrapper.Cmd1;
                Cmd.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite replace a row whose key conflicts, instead of
                // failing the insert.
                var sqlstr = "INSERT OR REPLACE INTO farmequipment" +
                    " (farmequipmentid,deleted,equipmentid,farmid,isowner,isrenter)" +
                    " VALUES (@farmequipmentid,@deleted,@equipmentid,@farmid,@isowner,@isrenter);";

                Cmd.CommandText = sqlstr;
                var psfarmequipmentid = Cmd.CreateParameter();
                var psdeleted = Cmd.CreateParameter();
                var pseqipid = Cmd.CreateParameter();
                var psfarmid = Cmd.CreateParameter();
                var psisowner = Cmd.CreateParameter();
                var psisrenter = Cmd.CreateParameter();

                psfarmequipmentid.ParameterName = "@farmequipmentid";
                psdeleted.ParameterName = "@deleted";
                pseqipid.ParameterName = "@equipmentid";
                psfarmid.ParameterName = "@farmid";
                psisowner.ParameterName = "@isowner";
                psisrenter.ParameterName = "@isrenter";

                // The values are set later by position, so this Add order fixes the indexes: 0
                // farmequipmentid, 1 deleted, 2 equipmentid, 3 farmid, 4 isowner, 5 isrenter.
                Cmd.Parameters.Add(psfarmequipmentid);
                Cmd.Parameters.Add(psdeleted);
                Cmd.Parameters.Add(pseqipid);
                Cmd.Parameters.Add(psfarmid);
                Cmd.Parameters.Add(psisowner);
                Cmd.Parameters.Add(psisrenter);
            }
            //Populate the Params
            Cmd.Parameters[0].Value = FarmEquipmentID;
            // Booleans are written as Int64 0 or 1, which FarmEquipment.Load reads back as false
            // or true.
            Int64 cDel = Deleted == false ? 0 : 1;
            Cmd.Parameters[1].Value = cDel;
            Cmd.Parameters[2].Value = EquipmentID;
            Cmd.Parameters[3].Value = FarmID;
            Int64 CIsOwner = IsOwner == false ? 0 : 1;
            Cmd.Parameters[4].Value = CIsOwner;
            Int64 CIsRenter = IsRenter == false ? 0 : 1;
            Cmd.Parameters[5].Value = CIsRenter;
            //finished populating the Params

            Cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only table names, so two farmequipment rows compare as equal whatever their
        /// IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
