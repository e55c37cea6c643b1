/*
 * Extension methods on FieldOperation that read its child rows from SQLite, decide whether a farm
 * contact may delete it, and fetch its notes, mapping data and write access. The seven list
 * readers share one shape. Each opens a connection from the operation's DBInfo connection string
 * and selects the rows for its FieldOperationID whose deleted flag is 0. It fills a DataTable
 * through SRSQLiteDataAdapter with the operation's TimingLogger, then builds each child object
 * from the same DBInfo and the row's ID. DeleteByFarmContact asks DeleteableByFarmContact first
 * and deletes only on a yes. Write access is decided by the linked crop planting through
 * CropPlantingManager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{

    /// <summary>
    /// Holds no state, so each method opens and closes its own connection; the class is static so
    /// its methods can act as extension methods on FieldOperation.
    /// </summary>
    public static class FieldOperation_Manager
    {

        /// <summary>
        /// Returns one FieldOperationSeedRate per matching row, or an empty list (never null) when
        /// none match. Row order is whatever SQLite returns, since this query has no ORDER BY.
        /// </summary>
        public static List<FieldOperationSeedRate> FieldOperationSeedRates(this FieldOperation fieldOperation)
        {
            List<FieldOperationSeedRate> FieldOperationSeedRateList = new List<FieldOperationSeedRate>();
            // The operation ID is bound as the @fieldoperationid parameter instead of being pasted
            // into the SQL text. Rows with deleted=1 stay in the table but are left out here.
            string Sql = "SELECT * FROM fieldoperationseedrates WHERE ((fieldoperationid=@fieldoperationid) and (deleted=0))";
            using (SQLiteConnection SQLiteConn = new SQLiteConnection(fieldOperation.DBInfo.ConnectionString))
            {
                SQLiteConn.Open();
                using (SQLiteCommand SQLiteCmd = new SQLiteCommand(Sql, SQLiteConn))
                {
                    SQLiteCmd.Parameters.AddWithValue("@fieldoperationid", fieldOperation.FieldOperationID);

                    using (DataTable dTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sqlDataAdapter = new SRSQLiteDataAdapter(SQLiteCmd, fieldOperation.TimingLogger))
                        {
                            // Fill loads every column of each match, but only the ID column is
                            // read below. Each child object is built from DBInfo and that ID
                            // alone.
                            sqlDataAdapter.Fill(dTable);
                            if (dTable != null && dTable.Rows.Count > 0)
                            {
                                foreach (DataRow row in dTable.Rows)
                                {
                                    // Guid's string constructor throws FormatException if the
                                    // stored text is not a GUID. It is not caught here, so it
                                    // reaches the caller after the using blocks dispose the
                                    // adapter, table, command and connection.
                                    Guid FieldOperationSeedRateID = new Guid(row["fieldoperationseedrateid"].ToString());
                                    FieldOperationSeedRateList.Add(new FieldOperationSeedRate(fieldOperation.DBInfo, FieldOperationSeedRateID));
                                }
                            }
                        }
                    }

                }
                // The using block's Dispose also closes the connection; this explicit Close runs
                // only when no exception was thrown.
                SQLiteConn.Close();
            }
            return FieldOperationSeedRateList;
        }


        /// <summary>
        /// Same pattern as FieldOperationSeedRates, reading table fieldoperationfertilizers and
        /// keyed by its fieldoperationfertilizerid column.
        /// </summary>
        public static List<FieldOperationFertilizer> FieldOperationFertilizers(this FieldOperation fieldOperation)
        {
            List<FieldOperationFertilizer> FieldOperationFertilizerList = new List<FieldOperationFertilizer>();
            string Sql = "SELECT * FROM fieldoperationfertilizers WHERE ((fieldoperationid=@fieldoperationid) and (deleted=0))";
            using (SQLiteConnection SQLiteConn = new SQLiteConnection(fieldOperation.DBInfo.ConnectionString))
            {
                SQLiteConn.Open();
                using (SQLiteCommand SQLiteCmd = new SQLiteCommand(Sql, SQLiteConn))
                {
                    SQLiteCmd.Parameters.AddWithValue("@fieldoperationid", fieldOperation.FieldOperationID);

                    using (DataTable dTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sqlDataAdapter = new SRSQLiteDataAdapter(SQLiteCmd, fieldOperation.TimingLogger))
                        {
                            sqlDataAdapter.Fill(dTable);
                            if (dTable != null && dTable.Rows.Count > 0)
                            {
                                foreach (DataRow row in dTable.Rows)
                                {
                                    Guid FieldOperationFertilizerID = new Guid(row["fieldoperationfertilizerid"].ToString());
                                    FieldOperationFertilizerList.Add(new FieldOperationFertilizer(fieldOperation.DBInfo, FieldOperationFertilizerID));
                                }
                            }
                        }
                    }

                }
                SQLiteConn.Close();
            }
            return FieldOperationFertilizerList;
        }


        /// <summary>
        /// Same pattern as FieldOperationSeedRates, reading table fieldoperationblends and keyed by
        /// fieldoperationblendid.
        /// </summary>
        public static List<FieldOperationBlend> FieldOperationBlends(this FieldOperation fieldOperation)
        {
            List<FieldOperationBlend> FieldOperationBlendList = new List<FieldOperationBlend>();
            string Sql = "SELECT * FROM fieldoperationblends WHERE ((fieldoperationid=@fieldoperationid) and (deleted=0))";
            using (SQLiteConnection SQLiteConn = new SQLiteConnection(fieldOperation.DBInfo.ConnectionString))
            {
                SQLiteConn.Open();
                using (SQLiteCommand SQLiteCmd = new SQLiteCommand(Sql, SQLiteConn))
                {
                    SQLiteCmd.Parameters.AddWithValue("@fieldoperationid", fieldOperation.FieldOperationID);

                    using (DataTable dTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sqlDataAdapter = new SRSQLiteDataAdapter(SQLiteCmd, fieldOperation.TimingLogger))
                        {
                            sqlDataAdapter.Fill(dTable);
                            if (dTable != null && dTable.Rows.Count > 0)
                            {
                                foreach (DataRow row in dTable.Rows)
                                {
                                    Guid FieldOperationBlendID = new Guid(row["fieldoperationblendid"].ToString());
                                    FieldOperationBlendList.Add(new FieldOperationBlend(fieldOperation.DBInfo, FieldOperationBlendID));
                                }
                            }
                        }
                    }

                }
                SQLiteConn.Close();
            }
            return FieldOperationBlendList;
        }


        /// <summary>
        /// Same pattern, reading table fieldoperationfieldworks and keyed by
        /// fieldoperationfieldworkid. The method name is singular although it returns a list.
        /// </summary>
        public static List<FieldOperationFieldWork> FieldOperationFieldWork(this FieldOperation fieldOperation)
        {
            List<FieldOperationFieldWork> FieldOperationFieldWorkList = new List<FieldOperationFieldWork>();
            string Sql = "SELECT * FROM fieldoperationfieldworks WHERE ((fieldoperationid=@fieldoperationid) and (deleted=0))";
            using (SQLiteConnection SQLiteConn = new SQLiteConnection(fieldOperation.DBInfo.ConnectionString))
            {
                SQLiteConn.Open();
                using (SQLiteCommand SQLiteCmd = new SQLiteCommand(Sql, SQLiteConn))
                {
                    SQLiteCmd.Parameters.AddWithValue("@fieldoperationid", fieldOperation.FieldOperationID);

                    using (DataTable dTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sqlDataAdapter = new SRSQLiteDataAdapter(SQLiteCmd, fieldOperation.TimingLogger))
                        {
                            sqlDataAdapter.Fill(dTable);
                            if (dTable != null && dTable.Rows.Count > 0)
                            {
                                foreach (DataRow row in dTable.Rows)
                                {
                                    Guid FieldOperationFieldWorkID = new Guid(row["fieldoperationfieldworkid"].ToString());
                                    FieldOperationFieldWorkList.Add(new FieldOperationFieldWork(fieldOperation.DBInfo, FieldOperationFieldWorkID));
                                }
                            }
                        }
                    }

                }
                SQLiteConn.Close();
            }
            return FieldOperationFieldWorkList;
        }

        /// <summary>
        /// Same pattern, but sorted by the herbicide column ascending. Under SQLite's sort rules,
        /// rows with a NULL herbicide value come first.
        /// </summary>
        public static List<FieldOperationProduct> FieldOperationProducts(this FieldOperation fieldOperation)
        {
            List<FieldOperationProduct> FieldOperationProductsList = new List<FieldOperationProduct>();
            string Sql = "SELECT * FROM fieldoperationproducts WHERE ((fieldoperationid=@fieldoperationid) and (deleted=0)) order by herbicide";
            using (SQLiteConnection SQLiteConn = new SQLiteConnection(fieldOperation.DBInfo.ConnectionString))
            {
                SQLiteConn.Open();
                using (SQLiteCommand SQLiteCmd = new SQLiteCommand(Sql, SQLiteConn))
                {
                    SQLiteCmd.Parameters.AddWithValue("@fieldoperationid", fieldOperation.FieldOperationID);

                    using (DataTable dTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sqlDataAdapter = new SRSQLiteDataAdapter(SQLiteCmd, fieldOperation.TimingLogger))
                        {
                            sqlDataAdapter.Fill(dTable);
                            if (dTable != null && dTable.Rows.Count > 0)
                            {
                                foreach (DataRow row in dTable.Rows)
                                {
                                    Guid FieldOperationProductID = new Guid(row["fieldoperationproductid"].ToString());
                                    FieldOperationProductsList.Add(new FieldOperationProduct(fieldOperation.DBInfo, FieldOperationProductID));
                                }
                            }
                        }
                    }

                }
                SQLiteConn.Close();
            }
            return FieldOperationProductsList;
        }




        /// <summary>
        /// Same pattern as FieldOperationSeedRates, reading table fieldoperationharvests and keyed
        /// by fieldoperationharvestid.
        /// </summary>
        public static List<FieldOperationHarvest> FieldOperationHarvests(this FieldOperation fieldOperation)
        {
            List<FieldOperationHarvest> FieldOperationHarvestList = new List<FieldOperationHarvest>();
            string Sql = "SELECT * FROM fieldoperationharvests WHERE ((fieldoperationid=@fieldoperationid) and (deleted=0))";
            using (SQLiteConnection SQLiteConn = new SQLiteConnection(fieldOperation.DBInfo.ConnectionString))
            {
                SQLiteConn.Open();
                using (SQLiteCommand SQLiteCmd = new SQLiteCommand(Sql, SQLiteConn))
                {
                    SQLiteCmd.Parameters.AddWithValue("@fieldoperationid", fieldOperation.FieldOperationID);

                    using (DataTable dTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sqlDataAdapter = new SRSQLiteDataAdapter(SQLiteCmd, fieldOperation.TimingLogger))
                        {
                            sqlDataAdapter.Fill(dTable);
                            if (dTable != null && dTable.Rows.Count > 0)
                            {
                                foreach (DataRow row in dTable.Rows)
                                {
                                    Guid FieldOperationHarvestID = new Guid(row["fieldoperationharvestid"].ToString());
                                    FieldOperationHarvestList.Add(new FieldOperationHarvest(fieldOperation.DBInfo, FieldOperationHarvestID));
                                }
                            }
                        }
                    }

                }
                SQLiteConn.Close();
            }
            return FieldOperationHarvestList;
        }


        /// <summary>
        /// Same pattern, but sorted by observationdate ascending. The ID column is
        /// weedobservationid, with no fieldoperation prefix.
        /// </summary>
        public static List<WeedObservation> WeedObservations(this FieldOperation fieldOperation)
        {
            List<WeedObservation> FieldOperationWeedObservationList = new List<WeedObservation>();
            string Sql = "SELECT * FROM weedobservations WHERE ((fieldoperationid=@fieldoperationid) and (deleted=0)) order by observationdate";
            using (SQLiteConnection SQLiteConn = new SQLiteConnection(fieldOperation.DBInfo.ConnectionString))
            {
                SQLiteConn.Open();
                using (SQLiteCommand SQLiteCmd = new SQLiteCommand(Sql, SQLiteConn))
                {
                    SQLiteCmd.Parameters.AddWithValue("@fieldoperationid", fieldOperation.FieldOperationID);

                    using (DataTable dTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sqlDataAdapter = new SRSQLiteDataAdapter(SQLiteCmd, fieldOperation.TimingLogger))
                        {
                            sqlDataAdapter.Fill(dTable);
                            if (dTable != null && dTable.Rows.Count > 0)
                            {
                                foreach (DataRow row in dTable.Rows)
                                {
                                    Guid FieldOperationWeedObservationID = new Guid(row["weedobservationid"].ToString());
                                    FieldOperationWeedObservationList.Add(new WeedObservation(fieldOperation.DBInfo, FieldOperationWeedObservationID));
                                }
                            }
                        }
                    }

                }
                SQLiteConn.Close();
            }
            return FieldOperationWeedObservationList;
        }



        /// <summary>
        /// The result reports permission, not whether a row was removed. It returns true whenever
        /// DeleteableByFarmContact allows the delete, even for an operation that was never stored.
        /// It returns false, changing nothing, when the delete is refused.
        /// </summary>
        public static bool DeleteByFarmContact (this FieldOperation fieldOperation, Guid FarmContactID)
        {
            bool Success = false;

            FarmContact FC = new FarmContact(fieldOperation.DBInfo, FarmContactID);

            if (fieldOperation.DeleteableByFarmContact(FarmContactID))
            {
                // An operation that is not yet in the database counts as deleted without Delete
                // being called.
                if (fieldOperation.ExistsInDatabase)
                    fieldOperation.Delete();
                Success = true;
            }

            return Success;
        }



        /// <summary>
        /// The checks run in order, and the later ones can only withdraw the permission the first
        /// one grants.
        /// </summary>
        public static bool DeleteableByFarmContact(this FieldOperation fieldOperation, Guid FarmContactID)
        {
            FarmContact FC = new FarmContact(fieldOperation.DBInfo, FarmContactID);
            bool Deleteable = false;
            // Only a consultant or a farmer starts as allowed. Any other contact stays false
            // whatever the state of the work order.
            if (((FC.IsConsultant) || (FC.IsFarmer)))
                Deleteable = true;

            // Example: a farmer whose work order is CompletedWithChanges gets false. A consultant
            // whose work order is neither completed nor cancelled by either side gets true.
            FieldWorkOrder FWO = fieldOperation.FieldWorkOrder;
            if (((FWO.Completed) || (FWO.CompletedWithChanges)))
                Deleteable = false;

            if ((FWO.CancelledByFarmer) || (FWO.CancelledByConsultant))
                Deleteable = false;

            return Deleteable;
        }



        /// <summary>
        /// Notes of type FieldOperationNote keyed by this operation's ID, as Note_Manager returns
        /// them.
        /// </summary>
        public static List<Note> NotesList(this FieldOperation fieldOperation)
        {
            return Note_Manager.GetNotes(fieldOperation.DBInfo, CropRecordsPCL.Models.NoteType.FieldOperationNote, fieldOperation.FieldOperationID);
        }


        /// <summary>
        /// FieldOperationID is also set in the object initializer, which runs after the constructor
        /// has taken DBInfo and the ID.
        /// </summary>
        public static FieldOperationMappingData FieldOperationMappingData(this FieldOperation fieldOperation)
        {
            return new FieldOperationMappingData(fieldOperation.DBInfo, fieldOperation.FieldOperationID)
            {
                FieldOperationID = fieldOperation.FieldOperationID
            };
        }


        /// <summary>
        /// With no linked crop planting (Guid.Empty) the answer is false and nothing is looked up.
        /// Otherwise the planting is loaded by ID and the answer comes from
        /// CropPlantingManager.UserHasWriteAccess.
        /// </summary>
        public static bool UserHasWriteAccess(this FieldOperation fieldoperation, Contact contact)
        {
            bool _Access = false;

            if (fieldoperation.CropPlantingID != Guid.Empty)
            {
                _Access = CropPlantingManager.UserHasWriteAccess(new CropPlanting(fieldoperation.DBInfo, fieldoperation.CropPlantingID), contact);
            }

            return _Access;
        }


    }

}
