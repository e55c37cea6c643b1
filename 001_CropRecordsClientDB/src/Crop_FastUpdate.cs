/*
 * Holds one crops row in plain fields and writes it to SQLite with INSERT OR REPLACE, so a row
 * whose cropid already exists is replaced as a whole. FastInsert builds a new command on every
 * call. FastInsert2 keeps a prepared command in the shared command wrapper and, when asked to
 * reuse it, only rebinds the values. CompareTo orders rows by table name, so sorting a mixed list
 * of row updates groups the rows of one table together.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class Crop_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        #region Database Fields
        /// <summary>
        /// Primary key of the row, also exposed as UniqueRowID.
        /// </summary>
        public Guid CropID = Guid.Empty;
        public string CropName = "";
        public bool Obsolete, 
			Deleted;
        /// <summary>
        /// Text fields start as empty strings, so any field a caller does not set is written as ''
        /// rather than NULL.
        /// </summary>
        public string PlantGroup = "", 
			CropGroup = "",
			Country = "", 
			PlantStands = "",
			PlantStandUnit = "",
            VRShortName = "",
            VRFertLimitGroup = "",
            VRPrescFileShortName = "";
        #endregion

        #region IBaseRow_FastUpdate
        public Guid UniqueRowID { get { return CropID; } }
        /// <summary>
        /// The insert SQL names crops directly, so changing TableName does not change the target
        /// table. The value is used for ordering and is passed on to revision rows.
        /// </summary>
        private string _TableName = "crops";
        public string TableName { get { return _TableName; } set { _TableName = value; } }  
        #endregion

        public void FastInsert(SQLiteConnection connection)
        {
            string sql = "INSERT OR REPLACE INTO crops (cropid,crop,plantgroup,cropgroup,country,plantstands,plantstandunit,vrshortname,vrfertlimitgroup,vrprescfileshortname,obsolete,deleted) VALUES (@cropid,@crop,@plantgroup,@cropgroup,@country,@plantstands,@plantstandunit,@vrshortname,@vrfertlimitgroup,@vrprescfileshortname,@obsolete,@deleted);";
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            command.Parameters.AddWithValue("@crop", CropName);
            command.Parameters.AddWithValue("@plantgroup", PlantGroup);
            command.Parameters.AddWithValue("@cropgroup", CropGroup);
            command.Parameters.AddWithValue("@country", Country);
            command.Parameters.AddWithValue("@plantstands", PlantStands);
            command.Parameters.AddWithValue("@plantstandunit", PlantStandUnit);
            command.Parameters.AddWithValue("@vrshortname", VRShortName);
            command.Parameters.AddWithValue("@vrfertlimitgroup", VRFertLimitGroup);
            command.Parameters.AddWithValue("@vrprescfileshortname", VRPrescFileShortName);
            command.Parameters.AddWithValue("@cropid", CropID);

            // Booleans are stored as 1 or 0 in the INTEGER columns obsolete and deleted.
            long obsolete = Obsolete ? 1 : 0;
            command.Parameters.AddWithValue("@obsolete", obsolete);
            long deleted = Deleted ? 1 : 0;
            command.Parameters.AddWithValue("@deleted", deleted);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// When ReuseCommand is true, the command already held in Cmd1 runs with new values and is
        /// not rebuilt. The caller must therefore pass false on the first call for a wrapper, and
        /// whenever Cmd1 was not last built by this method.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command = commandSQLite.Cmd1; //Preparing Object
            if (!ReuseCommand)
            {
                if (commandSQLite.Cmd1 == null) //Preparing Connection
                    commandSQLite.Cmd1 = commandSQLite.Connection.CreateCommand();
                else
                {
                    // Any earlier command is disposed before a fresh one replaces it, so Cmd1
                    // holds only the newest command.
                    commandSQLite.Cmd1.Dispose();
                    commandSQLite.Cmd1 = commandSQLite.Connection.CreateCommand();
                }
                command = commandSQLite.Cmd1;
                command.Parameters.Clear();
                string sql = "INSERT OR REPLACE INTO crops (cropid,crop,plantgroup,cropgroup,country,plantstands,plantstandunit,vrshortname,vrfertlimitgroup,vrprescfileshortname,obsolete,deleted) VALUES (@cropid,@crop,@plantgroup,@cropgroup,@country,@plantstands,@plantstandunit,@vrshortname,@vrfertlimitgroup,@vrprescfileshortname,@obsolete,@deleted);";
                command.CommandText = sql;
                // Parameters are added in a fixed order because the assignments below address them
                // by index, not by name: index 0 is @cropid, and so on through index 11 for
                // @deleted. Reordering the Add calls without changing those indexes would bind
                // values to the wrong columns.
                SQLiteParameter cropidParam = command.CreateParameter();
                SQLiteParameter cropParam = command.CreateParameter();
                SQLiteParameter plantgroupParam = command.CreateParameter();
                SQLiteParameter cropgroupParam = command.CreateParameter();
                SQLiteParameter countryParam = command.CreateParameter();
                SQLiteParameter plantstandsParam = command.CreateParameter();
                SQLiteParameter plantstandunitParam = command.CreateParameter();
                SQLiteParameter vrshortnameParam = command.CreateParameter();
                SQLiteParameter vrfertlimitgroupParam = command.CreateParameter();
                SQLiteParameter vrprescfileshortnameParam = command.CreateParameter();
                SQLiteParameter obsoleteParam = command.CreateParameter();
                SQLiteParameter deletedParam = command.CreateParameter();
                cropidParam.ParameterName = "@cropid";
                cropParam.ParameterName = "@crop";
                plantgroupParam.ParameterName = "@plantgroup";
                cropgroupParam.ParameterName = "@cropgroup";
                countryParam.ParameterName = "@country";
                plantstandsParam.ParameterName = "@plantstands";
                plantstandunitParam.ParameterName = "@plantstandunit";
                vrshortnameParam.ParameterName = "@vrshortname";
                vrfertlimitgroupParam.ParameterName = "@vrfertlimitgroup";
                vrprescfileshortnameParam.ParameterName = "@vrprescfileshortname";
                obsoleteParam.ParameterName = "@obsolete";
                deletedParam.ParameterName = "@deleted";
                command.Parameters.Add(cropidParam);
                command.Parameters.Add(cropParam);
                command.Parameters.Add(plantgroupParam);
                command.Parameters.Add(cropgroupParam);
                command.Parameters.Add(countryParam);
                command.Parameters.Add(plantstandsParam);
                command.Parameters.Add(plantstandunitParam);
                command.Parameters.Add(vrshortnameParam);
                command.Parameters.Add(vrfertlimitgroupParam);
                command.Parameters.Add(vrprescfileshortnameParam);
                command.Parameters.Add(obsoleteParam);
                command.Parameters.Add(deletedParam);
            }
            // These assignments run on every call, whether or not the command is reused, and
            // overwrite the values left from the previous row.
            command.Parameters[0].Value = CropID;
            command.Parameters[1].Value = CropName;
            command.Parameters[2].Value = PlantGroup;
            command.Parameters[3].Value = CropGroup;
            command.Parameters[4].Value = Country;
            command.Parameters[5].Value = PlantStands;
            command.Parameters[6].Value = PlantStandUnit;
            command.Parameters[7].Value = VRShortName;
            command.Parameters[8].Value = VRFertLimitGroup;
            command.Parameters[9].Value = VRPrescFileShortName;
            long obsolete = Obsolete ? 1 : 0;
            command.Parameters[10].Value = obsolete;
            long deleted = Deleted ? 1 : 0;
            command.Parameters[11].Value = deleted;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares by table name only, so the crop ID plays no part in where a row sorts.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            IBaseRow_FastUpdate updatedbaserow = this;

            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(updatedbaserow.TableName, baserow2.TableName);
        }
    }
}
