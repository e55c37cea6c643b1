/*
 * Holds one GPS fix as plain public fields so it can be written in batches through a shared
 * command wrapper. FastInsert2 either builds a parameterized INSERT OR REPLACE on the wrapper's
 * Cmd1 or reuses the command an earlier call left there. It then binds this row's values by
 * position and executes. CompareTo looks only at table names.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    public class GPSLocation_FastUpdate : IBaseRow_FastUpdate
    {
        private Guid _UniqueRowID = System.Guid.NewGuid();
        /// <summary>
        /// Returns GPSLocationID, so two objects for the same location report the same value.
        /// </summary>
        public Guid UniqueRowID { get { return GPSLocationID; } }


        public Guid GPSLocationID = System.Guid.Empty;

        public double Latitude;
        public double Longitude;
        public double Altitude;
        public double Accuracy;
        public double AltitudeAccuracy;
        public double Heading;

        /// <summary>
        /// Defaults to the UTC time of construction and is stored as ticks.
        /// </summary>
        public DateTime DateCreated = DateTime.UtcNow;

        public bool Deleted;

        private string _TableName = "gpslocations";
        public string TableName { get { return _TableName; } set { _TableName = value; } }


        /// <summary>
        /// When ReuseCommand is true, Cmd1 must already hold the command an earlier call built with
        /// false, because values are bound by positions 0 to 8; a null Cmd1 then throws
        /// NullReferenceException. A wrapper that isn't a CommandWrapperSQLite fails the cast with
        /// InvalidCastException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite CW = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand Command = CW.Cmd1;

            if (!ReuseCommand)
            {
                if (CW.Cmd1 == null)
                {
                    CW.Cmd1 = CW.Connection.CreateCommand();


                }
                else
                {
                    // Any existing command is disposed and replaced, so a command built for
                    // another row type isn't reused with the wrong text.
                    CW.Cmd1.Dispose();
                    CW.Cmd1 = CW.Connection.CreateCommand();


                }
                Command = CW.Cmd1;
                Command.Parameters.Clear();

                // INSERT OR REPLACE makes a duplicate id overwrite the stored row instead of
                // failing the primary key.
                string CommandString = "INSERT OR REPLACE INTO gpslocations (gpslocationid,deleted,latitude,datecreated,longitude,altitude,accuracy,altitudeaccuracy,heading) VALUES (@gpslocationid,@deleted,@latitude,@datecreated,@longitude,@altitude,@accuracy,@altitudeaccuracy,@heading);";


                Command.CommandText = CommandString;

                SQLiteParameter par_gpslocationid = Command.CreateParameter();
                SQLiteParameter par_deleted = Command.CreateParameter();
                SQLiteParameter par_latitude = Command.CreateParameter();
                SQLiteParameter par_datecreated = Command.CreateParameter();
                SQLiteParameter par_longitude = Command.CreateParameter();
                SQLiteParameter par_altitude = Command.CreateParameter();
                SQLiteParameter par_accuracy = Command.CreateParameter();
                SQLiteParameter par_altitudeaccuracy = Command.CreateParameter();
                SQLiteParameter par_heading = Command.CreateParameter();

                par_gpslocationid.ParameterName = "@gpslocationid";
                par_deleted.ParameterName = "@deleted";
                par_latitude.ParameterName = "@latitude";
                par_datecreated.ParameterName = "@datecreated";
                par_longitude.ParameterName = "@longitude";
                par_altitude.ParameterName = "@altitude";
                par_accuracy.ParameterName = "@accuracy";
                par_altitudeaccuracy.ParameterName = "@altitudeaccuracy";
                par_heading.ParameterName = "@heading";


                // The Add order fixes the indexes used below: 0 id, 1 deleted, 2 latitude, 3
                // datecreated, 4 longitude, 5 altitude, 6 accuracy, 7 altitudeaccuracy, 8 heading.
                // Changing the order here without changing the binding below puts values in the
                // wrong columns.
                Command.Parameters.Add(par_gpslocationid);
                Command.Parameters.Add(par_deleted);
                Command.Parameters.Add(par_latitude);
                Command.Parameters.Add(par_datecreated);
                Command.Parameters.Add(par_longitude);
                Command.Parameters.Add(par_altitude);
                Command.Parameters.Add(par_accuracy);
                Command.Parameters.Add(par_altitudeaccuracy);
                Command.Parameters.Add(par_heading);
            }

            Command.Parameters[0].Value = GPSLocationID;

            // Written as 1 or 0 to fit the INTEGER deleted column.
            long lDeleted2 = Deleted ? 1 : 0;
            Command.Parameters[1].Value = lDeleted2;

            Command.Parameters[2].Value = Latitude;
            Command.Parameters[3].Value = DateCreated.Ticks;
            Command.Parameters[4].Value = Longitude;
            Command.Parameters[5].Value = Altitude;
            Command.Parameters[6].Value = Accuracy;
            Command.Parameters[7].Value = AltitudeAccuracy;
            Command.Parameters[8].Value = Heading;

            Command.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares only TableName through StringLogicalComparer and ignores ids and values.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
