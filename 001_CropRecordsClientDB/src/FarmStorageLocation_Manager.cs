/*
 * Static helpers over the farmstoragelocations table: finding the link for a farm, and checking
 * write access through the linked storage location.
 */
using System;
using System.Data.SQLite;
using System.Data;


namespace CropRecordsClientDB
{
    public static class FarmStorageLocation_Manager
    {

 

        /// <summary>
        /// Returns an FarmStorageLocation Object that is linked to the passed FarmID
        /// </summary>
        /// <param name="FarmID"></param>
        /// <returns></returns>
        public static FarmStorageLocation GetFarmStorageLocation(DBInfo dbinfo, Guid FarmID)
        {
            // Queries by farmid and loads the first row returned into a full FarmStorageLocation,
            // or returns null when the farm has no row. Rows with deleted=1 match as well.
            // Exceptions are not caught here and reach the caller.
            FarmStorageLocation farmstoragelocationReturn = null;

            string CommandText = "SELECT farmstoragelocationid FROM farmstoragelocations WHERE farmid=@farmid";
            using (var connection = new SQLiteConnection(dbinfo.ConnectionString))
            {
                connection.Open();
                using (var command = new SQLiteCommand(CommandText, connection))
                {
                    command.Parameters.AddWithValue("@farmid", FarmID);
                    using (DataTable dataTable = new DataTable())
                    {
                        using (SQLiteDataAdapter sqlda = new SQLiteDataAdapter(command))
                        {
                            sqlda.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                Guid farmstoragelocationid = (Guid)dataTable.Rows[0]["farmstoragelocationid"];
                                farmstoragelocationReturn = new FarmStorageLocation(dbinfo, farmstoragelocationid);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return farmstoragelocationReturn;
        }

        /// <summary>
        /// Access follows the linked storage location: a StorageLocation is loaded from
        /// StorageLocationID and StorageLocation_Manager decides.
        /// </summary>
        public static Boolean UserHasWriteAccess(this FarmStorageLocation farmstoragelocation,Guid UserID)
        {
            Boolean blnReturn = false;
            if (StorageLocation_Manager.UserHasWriteAccess(new StorageLocation(farmstoragelocation.DBInfo,farmstoragelocation.StorageLocationID), UserID))
            {
                blnReturn = true;
            }
            return blnReturn;
        }

    }
}
