/*
 * Carries one bay map received through sync and writes it with a single INSERT OR REPLACE on a
 * shared SQLite command, for bulk updates. The factory fills the public fields and adds the object
 * to a list of IBaseRow_FastUpdate items. FastInsert2 later binds those fields to the command and
 * runs it. When ReuseCommand is false, the command is rebuilt with its fourteen parameters; when
 * it is true, the command left in the wrapper by an earlier call is used again and only the values
 * change. CompareTo orders items by table name.
 */
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class BayMaps_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        public Guid BayMapID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid FileReferenceID1 = Guid.Empty;
        public Guid FileReferenceID2 = Guid.Empty;
        public Guid FileReferenceID3 = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public string Notes = "";
        public string MapCaption1 = "";
        public string MapCaption2 = "";
        public string MapCaption3 = "";
        public long DateCreatedTicks = DateTime.UtcNow.Ticks;
        public bool Complete = false;
        public bool Deleted = false;
        /// <summary>
        /// Backed by a field so the TableName setter can change it; CompareTo and the factory's
        /// revision both read it.
        /// </summary>
        private string _TableName = "baymaps";
        /// <summary>
        /// Returns BayMapID as this item's row key.
        /// </summary>
        public Guid UniqueRowID { get { return this.BayMapID; } }
        public string TableName { get { return this._TableName; } set { this._TableName = value; } }

        /// <summary>
        /// ReuseCommand true requires that Cmd1 already holds this INSERT with its parameters added
        /// in the order below, because values are then set by index only.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapper2 = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command = commandWrapper2.Cmd1;
            if (!ReuseCommand)
            {
                // Any previous command is disposed before a new one is created on the wrapper's
                // connection, so the old command's text and parameters are not carried over.
                if (commandWrapper2.Cmd1 != null) { command = commandWrapper2.Cmd1; command.Dispose(); commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand(); }
                else { commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand(); }
                command = commandWrapper2.Cmd1;
                command.Parameters.Clear();

                //Insert using parameters in case we have strange fields (like quotes, two hypens, slashes)
                string commandText = "INSERT OR REPLACE INTO baymaps (baymapid,fieldid,farmcontactid,filereferenceid1,filereferenceid2,filereferenceid3,cropplantingid,notes,mapcaption1,mapcaption2,mapcaption3,datecreatedticks,complete,deleted) VALUES (@baymapid,@fieldid,@farmcontactid,@filereferenceid1,@filereferenceid2,@filereferenceid3,@cropplantingid,@notes,@mapcaption1,@mapcaption2,@mapcaption3,@datecreatedticks,@complete,@deleted);";
                command.CommandText = commandText;

                SQLiteParameter paramBayMapID = command.CreateParameter();
                SQLiteParameter paramFieldID = command.CreateParameter();
                SQLiteParameter paramFarmContactID = command.CreateParameter();
                SQLiteParameter paramFileReferenceID1 = command.CreateParameter();
                SQLiteParameter paramFileReferenceID2 = command.CreateParameter();
                SQLiteParameter paramFileReferenceID3 = command.CreateParameter();
                SQLiteParameter paramCropPlantingID = command.CreateParameter();
                SQLiteParameter paramNotes = command.CreateParameter();
                SQLiteParameter paramMapCaption1 = command.CreateParameter();
                SQLiteParameter paramMapCaption2 = command.CreateParameter();
                SQLiteParameter paramMapCaption3 = command.CreateParameter();
                SQLiteParameter paramDateCreatedTicks = command.CreateParameter();
                SQLiteParameter paramComplete = command.CreateParameter();
                SQLiteParameter paramDeleted = command.CreateParameter();

                paramBayMapID.ParameterName = "@baymapid";
                paramFieldID.ParameterName = "@fieldid";
                paramFarmContactID.ParameterName = "@farmcontactid";
                paramFileReferenceID1.ParameterName = "@filereferenceid1";
                paramFileReferenceID2.ParameterName = "@filereferenceid2";
                paramFileReferenceID3.ParameterName = "@filereferenceid3";
                paramCropPlantingID.ParameterName = "@cropplantingid";
                paramNotes.ParameterName = "@notes";
                paramMapCaption1.ParameterName = "@mapcaption1";
                paramMapCaption2.ParameterName = "@mapcaption2";
                paramMapCaption3.ParameterName = "@mapcaption3";
                paramDateCreatedTicks.ParameterName = "@datecreatedticks";
                paramComplete.ParameterName = "@complete";
                paramDeleted.ParameterName = "@deleted";

                // The order of Add fixes the indexes used below: index 0 is baymapid, through
                // index 13 for deleted.
                command.Parameters.Add(paramBayMapID);
                command.Parameters.Add(paramFieldID);
                command.Parameters.Add(paramFarmContactID);
                command.Parameters.Add(paramFileReferenceID1);
                command.Parameters.Add(paramFileReferenceID2);
                command.Parameters.Add(paramFileReferenceID3);
                command.Parameters.Add(paramCropPlantingID);
                command.Parameters.Add(paramNotes);
                command.Parameters.Add(paramMapCaption1);
                command.Parameters.Add(paramMapCaption2);
                command.Parameters.Add(paramMapCaption3);
                command.Parameters.Add(paramDateCreatedTicks);
                command.Parameters.Add(paramComplete);
                command.Parameters.Add(paramDeleted);
            }
            // Values are set by position, so this list must follow the Add order above.
            command.Parameters[0].Value = this.BayMapID;
            command.Parameters[1].Value = this.FieldID;
            command.Parameters[2].Value = this.FarmContactID;
            command.Parameters[3].Value = this.FileReferenceID1;
            command.Parameters[4].Value = this.FileReferenceID2;
            command.Parameters[5].Value = this.FileReferenceID3;
            command.Parameters[6].Value = this.CropPlantingID;
            command.Parameters[7].Value = this.Notes;
            command.Parameters[8].Value = this.MapCaption1;
            command.Parameters[9].Value = this.MapCaption2;
            command.Parameters[10].Value = this.MapCaption3;
            command.Parameters[11].Value = this.DateCreatedTicks;
            command.Parameters[12].Value = this.Complete;
            // Deleted is stored as 1 or 0, the form BayMap.Load reads back.
            long longVal = (this.Deleted == true) ? 1 : 0;
            command.Parameters[13].Value = longVal;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only TableName, using the logical string comparer, so sorting a mixed list
        /// places items of the same table next to each other; ties say nothing about row order.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
