/*
 * Plain-field copy of a tagged point used for batched writes. FastInsert2 writes it with INSERT OR
 * REPLACE through a command kept in CommandWrapperSQLite.Cmd1. When ReuseCommand is false, the
 * method replaces Cmd1 with a new command that has eleven named parameters. When it is true, the
 * method only sets values by position on the existing Cmd1. So callers must build the command once
 * and then reuse it only for rows of this same statement. CompareTo orders rows by table name
 * only.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class TaggedPoint_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        public Guid TaggedPointID = Guid.Empty;

        public Guid ParentObjectID = Guid.Empty;
        public string ParentObjectType = "";

        public string Description = "";
        public string TaggedPointType = ""; //This will hold whether a high or low tissue sample

        /// <summary>
        /// GPS picture latitude as provided Xamarin or other GPS controls or apis
        /// </summary>
        public double Latitude;
        /// <summary>
        /// GPS picture longitude as provided by Xamarin or other GPS controls or apis
        /// </summary>
        public double Longitude;

        /// <summary>
        /// The default is the UTC time at construction, and the value is written as ticks.
        /// </summary>
        public DateTime DateCreated = DateTime.UtcNow;

        public Guid ContactID = Guid.Empty;
        public string CreatedBy = "";

        /// <summary>
        /// Written as the integer 0 or 1, in the same form TaggedPoint reads.
        /// </summary>
        public bool Deleted;

        /// <summary>
        /// The value defaults to the table this class writes. CompareTo reads it through TableName.
        /// </summary>
        private string _TableName = "taggedpoints";

//-------------------------------------
// PUBLIC PROPERTIES
//-------------------------------------
        public Guid UniqueRowID { get { return TaggedPointID; } }

        public string TableName { get { return _TableName; } set { _TableName = value; } }

//-------------------------------------
// PUBLIC METHODS
//-------------------------------------
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper must be a CommandWrapperSQLite, otherwise the cast throws
            // InvalidCastException.
            var cw = (CommandWrapperSQLite)commandWrapper;
            var cmd = cw.Cmd1;

            // Rebuild path: any previous Cmd1 is disposed and a fresh command is created on the
            // same connection.
            if (!ReuseCommand)
            {
                if (cw.Cmd1==null)
                { 
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;
                cmd.Parameters.Clear();
                string sql = "INSERT OR REPLACE INTO taggedpoints " +
                "(taggedpointid," +
                "parentobjectid," +
                "parentobjecttype," +
                "description," +
                "taggedpointtype," +
                "latitude," +
                "longitude," +
                "datecreatedticks," +
                "contactid," +
                "createdby," +
                "deleted) " +
                "VALUES " +
                "(@taggedpointid,@parentobjectid,@parentobjecttype,@description,@taggedpointtype,@latitude,@longitude,@datecreatedticks,@contactid,@createdby,@deleted);";
                cmd.CommandText = sql;

                var param1 = cmd.CreateParameter();
                var param2 = cmd.CreateParameter();
                var param3 = cmd.CreateParameter();
                var param4 = cmd.CreateParameter();
                var param5 = cmd.CreateParameter();
                var param6 = cmd.CreateParameter();
                var param7 = cmd.CreateParameter();
                var param8 = cmd.CreateParameter();
                var param9 = cmd.CreateParameter();
                var param10 = cmd.CreateParameter();
                var param11 = cmd.CreateParameter();

                // The names match the SQL placeholders. Their Add order fixes the positions used
                // below, where index 0 is @taggedpointid and index 10 is @deleted.
                param1.ParameterName = "@taggedpointid";
                param2.ParameterName = "@parentobjectid";
                param3.ParameterName = "@parentobjecttype";
                param4.ParameterName = "@description";
                param5.ParameterName = "@taggedpointtype";
                param6.ParameterName = "@latitude";
                param7.ParameterName = "@longitude";
                param8.ParameterName = "@datecreatedticks";
                param9.ParameterName = "@contactid";
                param10.ParameterName = "@createdby";
                param11.ParameterName = "@deleted";

                cmd.Parameters.Add(param1); cmd.Parameters.Add(param2);cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);cmd.Parameters.Add(param5);cmd.Parameters.Add(param6);
                cmd.Parameters.Add(param7); cmd.Parameters.Add(param8);cmd.Parameters.Add(param9);
                cmd.Parameters.Add(param10);cmd.Parameters.Add(param11);
            }
            // Values are set by index. With ReuseCommand true, cmd is the existing Cmd1, so it
            // must already hold this statement with the same eleven parameters in this order.
            cmd.Parameters[0].Value = TaggedPointID;
            cmd.Parameters[1].Value = ParentObjectID;
            cmd.Parameters[2].Value = ParentObjectType;
            cmd.Parameters[3].Value = Description;
            cmd.Parameters[4].Value = TaggedPointType;
            cmd.Parameters[5].Value = Latitude;
            cmd.Parameters[6].Value = Longitude;
            // The date is stored as ticks, the same encoding TaggedPoint uses for
            // datecreatedticks.
            cmd.Parameters[7].Value = DateCreated.Ticks;
            cmd.Parameters[8].Value = ContactID;
            cmd.Parameters[9].Value = CreatedBy;
            long tmlong = Deleted == false ? 0 : 1;
            cmd.Parameters[10].Value = tmlong;

            // INSERT OR REPLACE makes a row that conflicts on a unique key replace the stored row
            // instead of failing.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Rows from the same table compare as equal, so sorting with this comparison groups rows
        /// by table name and leaves their order within a table unspecified.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            var tablename1 = TableName;
            var tablename2 = baserow2.TableName;
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(tablename1, tablename2);
        }
    }
}
