/*
 * Maps one row of the machinecontrollertypes table onto an object. Load fills the properties from
 * a row found by ID. SaveObject checks whether the ID exists and then routes to an UPDATE or an
 * INSERT, and Delete only flags the row as deleted. Every operation opens its own SQLite
 * connection, logs exceptions through NLog and reports failure as false instead of throwing.
 * Writes can first record a revision, and after success they notify DBInfo.CREventSource, when it
 * is set, with Create, Update or Destroy.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Data;
    using System.Data.SQLite;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL.Models.MachineControllerType;

    public class MachineControllerType : BaseRow, IComparable<MachineControllerType>, IMachineControllerType, IMachineControllerTypeProperties
    {
        /// <summary>
        /// Returns the key; it is Guid.Empty until a row is loaded or the first save assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return MachineControllerTypeID;
        }

        /// <summary>
        /// Obsolete, NoCharsInName and NoCharsInFieldOrCrop are stored as integer columns. They are
        /// written as 1 or 0, and Load reads any nonzero value back as true.
        /// </summary>
        public bool Obsolete { get; set; }

        public bool NoCharsInName { get; set; }

        public bool NoCharsInFieldOrCrop { get; set; }

        /// <summary>
        /// Guid.Empty marks an object with no row. SaveObject assigns a new Guid in that case, and
        /// Load treats Empty as nothing to load.
        /// </summary>
        public Guid MachineControllerTypeID { get; set; } = Guid.Empty;
        
        public string MachineControllerName { get; set; } = string.Empty;

		public string Description { get; set; } = string.Empty;

		public string Manufacturer { get; set; } = string.Empty;

		public string ControllerVersion { get; set; } = string.Empty;

		public string PrescriptionTemplate { get; set; } = string.Empty;

		public string Polygons { get; set; } = string.Empty;

		public string SettingsJson { get; set; } = string.Empty;

        public MachineControllerType(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo must be assigned before Load, because Load reads DBInfo.ConnectionString. If no
        /// row has this ID, Load's Clear leaves the ID at Guid.Empty.
        /// </summary>
        public MachineControllerType(DBInfo dbinfo, Guid MachineControllerTypeID)
        {
            init();
            DBInfo = dbinfo;
            Load(MachineControllerTypeID);
        }

        /// <summary>
        /// These names go to BaseRow. The SQL below hardcodes machinecontrollertypes separately, so
        /// a table rename must change both.
        /// </summary>
        private void init()
        {
            TableName = "machinecontrollertypes";
            ObjectName = "machinecontrollertype";
        }

        /// <summary>
        /// Passing true makes the update or insert call NewRevision before writing.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }


        /// <summary>
        /// Passes false, so this overload creates no revision of its own.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Chooses between update and insert by first checking whether the key exists. For example,
        /// a fresh object with an Empty ID gets a new Guid, the SELECT finds no row, and InsertNew
        /// runs. The check and the write use separate connections.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool ret = false;
            try
            {
                // The ID is assigned before any database work, so it stays on the object even if
                // the insert later fails.
                if (MachineControllerTypeID == Guid.Empty)
                {
                    MachineControllerTypeID = Guid.NewGuid();
                }
                bool exists = false;
                var q = @"SELECT machinecontrollertypeid FROM machinecontrollertypes WHERE machinecontrollertypeid=@machinecontrollertypeid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", MachineControllerTypeID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    exists = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                if (exists)
                {
                    ret = UpdateSaved(AddRevision);
                }
                else
                {
                    ret = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Returns true only when a row is found. For Guid.Empty or a missing row, Clear resets the
        /// properties and the result is false. If an exception occurs partway, the properties
        /// already assigned keep their new values, because Clear is not reached.
        /// </summary>
        public bool Load(Guid MachineControllerTypeIDToLoad)
        {
            var ret = false;
            try
            {
                if (MachineControllerTypeIDToLoad != Guid.Empty)
                {
                    var q = @"SELECT * FROM machinecontrollertypes WHERE machinecontrollertypeid=@machinecontrollertypeid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(q, conn))
                        {
                            cmd.Parameters.AddWithValue("@machinecontrollertypeid", MachineControllerTypeIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    adapter.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        var dr = dt.Rows[0];
                                        this.MachineControllerTypeID = MachineControllerTypeIDToLoad;
                                        MachineControllerName = dr["machinecontrollername"].ToString();
                                        Description = dr["description"].ToString();
                                        Manufacturer = dr["manufacturer"].ToString();
                                        ControllerVersion = dr["controllerversion"].ToString();
                                        PrescriptionTemplate = dr["prescriptiontemplate"].ToString();
                                        // SQLite integer columns come back as long. A NULL column
                                        // yields DBNull, so the cast throws InvalidCastException
                                        // and the catch returns false.
                                        long deletedLong = (long)dr["deleted"];
                                        Deleted = (deletedLong != 0);


										long obsoleteLong = (long)dr["obsolete"];
										if (obsoleteLong == 0)
										{
											Obsolete = false;
										}
										else
										{
											Obsolete = true;
										}

										Polygons = dr["polygons"].ToString();

										long NoCharsInNameLong = (long)dr["nocharsinname"];
										if (NoCharsInNameLong == 0)
										{
											NoCharsInName = false;
										}
										else
										{
											NoCharsInName = true;
										}

										long NoCharsInFieldOrCropLong = (long)dr["nocharsinfieldorcrop"];
										if (NoCharsInFieldOrCropLong == 0)
										{
											NoCharsInFieldOrCrop = false;
										}
										else
										{
											NoCharsInFieldOrCrop = true;
										}

										SettingsJson = dr["settingsjson"].ToString();

                                        ret = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }

                // This also runs for Guid.Empty, so Load(Guid.Empty) wipes the object's fields.
                if (!ret)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// NewRevision runs before the UPDATE, so a revision exists even when the statement then
        /// fails.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                // Every non-key column is written from the current properties. Fields that were
                // never loaded therefore replace the stored values with their defaults.
                var q = @"UPDATE machinecontrollertypes SET machinecontrollername=@machinecontrollername,description=@description,manufacturer=@manufacturer,controllerversion=@controllerversion,prescriptiontemplate=@prescriptiontemplate,deleted=@deleted,obsolete=@obsolete,polygons=@polygons,nocharsinname=@nocharsinname,nocharsinfieldorcrop=@nocharsinfieldorcrop,settingsjson=@settingsjson  WHERE machinecontrollertypeid=@machinecontrollertypeid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@machinecontrollername", MachineControllerName);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@manufacturer", Manufacturer);
                        cmd.Parameters.AddWithValue("@controllerversion", ControllerVersion);
                        cmd.Parameters.AddWithValue("@prescriptiontemplate", PrescriptionTemplate);
                        // The parameters are bound by name, so the order of these AddWithValue
                        // calls need not match the SQL.
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", MachineControllerTypeID);

                        long deletedLong = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deletedLong);

						long obsoleteLong = Obsolete ? 1 : 0;
						cmd.Parameters.AddWithValue("@obsolete", obsoleteLong);

						cmd.Parameters.AddWithValue("@polygons", Polygons);

						long NoCharsInNameLong = NoCharsInName ? 1 : 0;
						cmd.Parameters.AddWithValue("@nocharsinname", NoCharsInNameLong);

						long NoCharsInFieldOrCropLong = NoCharsInFieldOrCrop ? 1 : 0;
						cmd.Parameters.AddWithValue("@nocharsinfieldorcrop", NoCharsInFieldOrCropLong);

						cmd.Parameters.AddWithValue("@settingsjson", SettingsJson);

						cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                ret = true;
                // The Update event is raised only after the UPDATE succeeded, and only when an
                // event source is set.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.MachineControllerType_Changed(MachineControllerTypeID, CREventTypeVerb.Update);
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// A plain INSERT, unlike the INSERT OR REPLACE used for bulk writes. SaveObject calls it
        /// only after finding no row with this ID.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                var q = @"INSERT INTO machinecontrollertypes (machinecontrollertypeid,machinecontrollername,description,manufacturer,controllerversion,prescriptiontemplate,deleted,obsolete,polygons,nocharsinname,nocharsinfieldorcrop,settingsjson) VALUES (@machinecontrollertypeid,@machinecontrollername,@description,@manufacturer,@controllerversion,@prescriptiontemplate,@deleted,@obsolete,@polygons,@nocharsinname,@nocharsinfieldorcrop,@settingsjson);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", MachineControllerTypeID);
                        long deletedLong = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deletedLong);
                        cmd.Parameters.AddWithValue("@machinecontrollername", MachineControllerName);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@manufacturer", Manufacturer);
                        cmd.Parameters.AddWithValue("@controllerversion", ControllerVersion);
                        cmd.Parameters.AddWithValue("@prescriptiontemplate", PrescriptionTemplate);

						long obsoleteLong = Obsolete ? 1 : 0;
						cmd.Parameters.AddWithValue("@obsolete", obsoleteLong);

						cmd.Parameters.AddWithValue("@polygons", Polygons);

						long NoCharsInNameLong = NoCharsInName ? 1 : 0;
						cmd.Parameters.AddWithValue("@nocharsinname", NoCharsInNameLong);

						long NoCharsInFieldOrCropLong = NoCharsInFieldOrCrop ? 1 : 0;
						cmd.Parameters.AddWithValue("@nocharsinfieldorcrop", NoCharsInFieldOrCropLong);

						cmd.Parameters.AddWithValue("@settingsjson", SettingsJson);

						cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.MachineControllerType_Changed(MachineControllerTypeID, CREventTypeVerb.Create);
                // Success returns from inside the try, so ret only carries the failure result.
                return true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Resets the key and the row fields. It leaves Deleted and ExistsInDatabase unchanged.
        /// </summary>
        private void Clear()
        {
            MachineControllerTypeID = Guid.Empty;

			MachineControllerName = "";
			Description = "";
			Manufacturer = "";
			ControllerVersion = "";
			PrescriptionTemplate = "";

			Obsolete = false;
			Polygons = "";
			NoCharsInName = false;
			NoCharsInFieldOrCrop = false;
			SettingsJson = "";
		}

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays with deleted=1, so a later Load still finds it and reports
        /// Deleted as true.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                // The ID is saved first because Clear below sets MachineControllerTypeID to Empty,
                // and the Destroy event still needs the deleted row's ID.
                Guid tmpMachineControllerTypeID = MachineControllerTypeID;
                var q = @"Update machinecontrollertypes set deleted=1 WHERE machinecontrollertypeid=@machinecontrollertypeid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", MachineControllerTypeID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                this.Clear();
                // Deleted is set after Clear, so the object ends up empty but flagged as deleted.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.MachineControllerType_Changed(tmpMachineControllerTypeID, CREventTypeVerb.Destroy);
                ret = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }


        /// <summary>
        /// Orders by Manufacturer, then by MachineControllerName, with culture-sensitive
        /// String.Compare. Names are compared character by character, so within one manufacturer
        /// "X10" sorts before "X2". A null obj2 throws NullReferenceException.
        /// </summary>
        public int CompareTo(MachineControllerType obj2)
        {
            int nRet = String.Compare(Manufacturer, obj2.Manufacturer);
            if (nRet != 0)
            {
                return nRet;
            }

            return (String.Compare(MachineControllerName, obj2.MachineControllerName));
        }
    }
}
