/*
 * Holds one notification's values for a batched write through a shared SQLite command. FastInsert2
 * either builds a fresh INSERT OR REPLACE command with ten parameters in a fixed order or reuses
 * the command already on the wrapper. It then fills the parameters by position and executes.
 * CompareTo orders instances only by table name, so sorting a list of mixed fast-update rows
 * arranges them by table.
 */
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FarmContactNotification_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        /// <summary>
        /// The key the batch uses for this row, which is the notification ID.
        /// </summary>
        public Guid UniqueRowID { get { return FarmContactNotificationID; } }

        public Guid FarmContactNotificationID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public bool Viewed;
        public string Description = "";
        public string NotificationType = "";
        public Guid RefRowID = Guid.Empty;
        public DateTime NotificationDate = DateTime.UtcNow;
        public string NotificationPriority = "";
        public Guid EditedByFarmContactID = Guid.Empty;
        public bool Deleted;

        /// <summary>
        /// Read by CompareTo and passed into the fast revision by the sync factory. It is settable,
        /// although the command text below always targets farmcontactnotifications.
        /// </summary>
        private string _TableName = "farmcontactnotifications";
        public string TableName { get { return _TableName; } set { _TableName = value; } }


        /// <summary>
        /// Writes this row on the wrapper's connection. The wrapper must be a CommandWrapperSQLite,
        /// or the cast throws InvalidCastException. With ReuseCommand true, Cmd1 must already hold
        /// the ten parameters this method created earlier, because only their values are replaced.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cmdWrapper_SQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = cmdWrapper_SQLite.Cmd1;

            // Disposes any previous Cmd1 before creating a new command on the same connection, so
            // the wrapper holds one command at a time.
            if (!ReuseCommand)
            {
                if (cmdWrapper_SQLite.Cmd1 == null)
                {
                    cmdWrapper_SQLite.Cmd1 = cmdWrapper_SQLite.Connection.CreateCommand();
                }
                else
                {
                    cmdWrapper_SQLite.Cmd1.Dispose();
                    cmdWrapper_SQLite.Cmd1 = cmdWrapper_SQLite.Connection.CreateCommand();
                }

                cmd = cmdWrapper_SQLite.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite replace a row that conflicts on a unique key
                // instead of failing the statement.
                string commandText = "INSERT OR REPLACE INTO farmcontactnotifications (farmcontactnotificationid,farmcontactid,viewed,description,notificationtype,rowid,notificationdate,notificationpriority,editedbyfarmcontactid,deleted) VALUES (@farmcontactnotificationid,@farmcontactid,@viewed,@description,@notificationtype,@rowid,@notificationdate,@notificationpriority,@editedbyfarmcontactid,@deleted);";
                cmd.CommandText = commandText;
                
                SQLiteParameter parFarmContactNotificationID = cmd.CreateParameter();
                SQLiteParameter parFarmContactID = cmd.CreateParameter();
                SQLiteParameter parViewed = cmd.CreateParameter();
                SQLiteParameter parDescription = cmd.CreateParameter();
                SQLiteParameter parNotificationType = cmd.CreateParameter();
                SQLiteParameter parRowID = cmd.CreateParameter();
                SQLiteParameter parNotificationDate = cmd.CreateParameter();
                SQLiteParameter parNotificationPriority = cmd.CreateParameter();
                SQLiteParameter parEditedByFarmContactID = cmd.CreateParameter();
                SQLiteParameter parDeleted = cmd.CreateParameter();

                parFarmContactNotificationID.ParameterName = "@farmcontactnotificationid";
                parFarmContactID.ParameterName = "@farmcontactid";
                parViewed.ParameterName = "@viewed";
                parDescription.ParameterName = "@description";
                parNotificationType.ParameterName = "@notificationtype";
                parRowID.ParameterName = "@rowid";
                parNotificationDate.ParameterName = "@notificationdate";
                parNotificationPriority.ParameterName = "@notificationpriority";
                parEditedByFarmContactID.ParameterName = "@editedbyfarmcontactid";
                parDeleted.ParameterName = "@deleted";

                // The order of these Add calls sets the indexes used below: 0 is the notification
                // ID, 1 the contact, and so on up to 9 for deleted. Changing this order without
                // changing the index assignments would write values into the wrong columns.
                cmd.Parameters.Add(parFarmContactNotificationID);
                cmd.Parameters.Add(parFarmContactID);
                cmd.Parameters.Add(parViewed);
                cmd.Parameters.Add(parDescription);
                cmd.Parameters.Add(parNotificationType);
                cmd.Parameters.Add(parRowID);
                cmd.Parameters.Add(parNotificationDate);
                cmd.Parameters.Add(parNotificationPriority);
                cmd.Parameters.Add(parEditedByFarmContactID);
                cmd.Parameters.Add(parDeleted);
            }

            // Values are set by position, which lets a reused command keep its parameter objects.
            // For example, Viewed true is written to index 2 as 1.
            cmd.Parameters[0].Value = FarmContactNotificationID;
            cmd.Parameters[1].Value = FarmContactID;
            long lViewed = 0; if (Viewed != false) { lViewed = 1; }
            cmd.Parameters[2].Value = lViewed;
            cmd.Parameters[3].Value = Description;
            cmd.Parameters[4].Value = NotificationType;
            cmd.Parameters[5].Value = RefRowID;
            // Stored as ticks, the same encoding FarmContactNotification.Load reads back as UTC.
            cmd.Parameters[6].Value = NotificationDate.Ticks;
            cmd.Parameters[7].Value = NotificationPriority;
            cmd.Parameters[8].Value = EditedByFarmContactID;
            long ldeleted = 0; if (Deleted != false) { ldeleted = 1; }
            cmd.Parameters[9].Value = ldeleted;

            cmd.ExecuteNonQuery();   // prepared command
        }

        /// <summary>
        /// Compares only the table names through StringLogicalComparer; row contents play no part.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }
}
