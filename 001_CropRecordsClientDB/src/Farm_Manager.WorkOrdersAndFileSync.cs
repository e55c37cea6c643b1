/*
 * Extension methods on Farm_Desktop that read farm-scoped records from the SQLite database named
 * by farm.DBInfo.ConnectionString and return them as lists of domain objects or strings. Each
 * method that runs SQL takes the shared typeof(DatabaseLocker) lock, opens its own connection,
 * binds @farmid (plus @cropyear for the work order readers), fills a DataTable and then turns the
 * rows into results. Work orders and VR calc batches are built in two passes: IDs are collected
 * while the connection is open, and objects are constructed from those IDs after it closes. Tagged
 * points and storage locations are loaded straight from each row instead, and
 * CheckFileSyncConfiguration runs no SQL but reports blank file sync directory names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public static partial class Farm_Manager
    {


        /// <summary>
        /// Returns seed work orders (isseedworkorder=1) on plantings of CropYear in fields that are
        /// active for this farm, leaving out deleted ones and any cancelled by farmer or
        /// consultant. ShowCompleted picks between two disjoint sets: true gives those with
        /// completed=1 or completedwithchanges=1, false gives those with both at 0. Example: a work
        /// order with completed=0 and completedwithchanges=1 is returned only when ShowCompleted is
        /// true. With no matches the result is an empty list, not null.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithSeeding(this Farm_Desktop farm, int CropYear, bool ShowCompleted)
        {
            List<FieldWorkOrder> fieldWorkOrders = new List<FieldWorkOrder>();
            // IDs are gathered first so that the connection is closed before any FieldWorkOrder is
            // constructed from them.
            List<Guid> fieldWorkOrderIDs = new List<Guid>();
            var querytext = "";

            if (ShowCompleted)
            {
                // Although fieldworkorders is LEFT JOINed, the WHERE tests on its columns drop
                // rows with no matching work order, so a planting without a seed work order never
                // reaches the result. The cropyear and planting-deleted tests sit in that join's
                // ON clause and filter the same way, because a planting that fails them gets NULL
                // work order columns. IFNULL turns a missing priority row into 0, so within one
                // field priorities 5, 2 and an unprioritised order come out in that order.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isseedworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and (fieldworkorders.completedwithchanges=1 OR fieldworkorders.completed=1) ORDER BY fields.fieldname, priority1 DESC, sortorder;";
            }
            else
            {
                // Same query as the completed branch except that both completedwithchanges and
                // completed must be 0, so the two branches never return the same work order.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isseedworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.completed=0 ORDER BY fields.fieldname, priority1 DESC, sortorder;";
            }

            // Every method here that touches the database locks on typeof(DatabaseLocker), so
            // these reads never overlap one another; in this method the lock is held across the
            // query and also across building the FieldWorkOrder objects.
            lock (typeof(DatabaseLocker))
            {
                // A fresh connection per call; the using block disposes it even if Fill or the
                // Guid parse throws, and the lock statement releases the lock on that same path.
                using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(querytext, connection))
                    {
                        // @farmid limits fields to those with an active, undeleted
                        // farmfieldsettings row for this farm; @cropyear is compared with
                        // cropplantings.cropyear inside the work order join.
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);
                        command.Parameters.AddWithValue("@cropyear", CropYear);

                        using (var table = new DataTable())
                        {
                            using (var adapter = new SQLiteDataAdapter(command))
                            {
                                // Fill runs the query and loads every result row into the table
                                // before any row is read.
                                adapter.Fill(table);

                                if (table != null)
                                {
                                    // Rows are read from the table that
                                    // DataTable_Helper.ToNaturalNumericOrder returns for the
                                    // fieldname column, so the final list order is the row order
                                    // of that returned table, not only the SQL ORDER BY.
                                    DataTable tableCopy = DataTable_Helper.ToNaturalNumericOrder(table, "fieldname");
                                    if (tableCopy.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in tableCopy.Rows)
                                        {
                                            // The ID value is turned to text and parsed; new
                                            // Guid(string) throws FormatException for text not in
                                            // a Guid format, which ends the whole call. Nothing
                                            // removes repeated IDs, so each result row adds one
                                            // entry.
                                            var fieldworkorderID = new Guid(row["fieldworkorderid"].ToString());

                                            fieldWorkOrderIDs.Add(fieldworkorderID);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }

                // Each ID becomes a FieldWorkOrder built from farm.DBInfo, in the order collected;
                // this runs after the connection is closed but while the lock is still held.
                foreach (var id in fieldWorkOrderIDs)
                {
                    var thisItem = new FieldWorkOrder(farm.DBInfo, id);
                    fieldWorkOrders.Add(thisItem);
                }
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// Same pattern as FieldWorkOrdersWithSeeding, but selects work orders with
        /// isfertilizerworkorder=1 and isseedworkorder=0. A work order carrying both flags
        /// therefore shows in the seeding list and never in this one, which is what makes this the
        /// fertilizer-only set. ShowCompleted splits completed from open work orders exactly as in
        /// the seeding reader.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithFertilizerOnly(this Farm_Desktop farm, int CropYear, bool ShowCompleted)
        {
            List<FieldWorkOrder> fieldWorkOrders = new List<FieldWorkOrder>();
            List<Guid> fieldWorkOrderIDs = new List<Guid>();
            var querytext = "";

            if (ShowCompleted)
            {
                // Differs from the seeding query only in the two work order type tests; joins,
                // cancel and delete filters and ordering are the same.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isseedworkorder=0 and fieldworkorders.isfertilizerworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and (fieldworkorders.completedwithchanges=1 OR fieldworkorders.completed=1) ORDER BY fields.fieldname, priority1 DESC, sortorder;";
            }
            else
            {
                // Open counterpart: both completion flags must be 0 for a row to be returned.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isseedworkorder=0 and fieldworkorders.isfertilizerworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.completed=0 ORDER BY fields.fieldname, priority1 DESC, sortorder;";
            }

            // Same shared lock as the other readers, and the FieldWorkOrder objects are again
            // built while it is held.
            lock (typeof(DatabaseLocker))
            {
                using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(querytext, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);
                        command.Parameters.AddWithValue("@cropyear", CropYear);

                        using (var table = new DataTable())
                        {
                            using (var adapter = new SQLiteDataAdapter(command))
                            {
                                // Every row is loaded before the helper reorders them, so the sort
                                // sees the full result.
                                adapter.Fill(table);

                                if (table != null)
                                {
                                    // The final order comes from the table this helper returns for
                                    // fieldname, not from the adapter's table directly.
                                    DataTable tableCopy = DataTable_Helper.ToNaturalNumericOrder(table, "fieldname");
                                    if (tableCopy.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in tableCopy.Rows)
                                        {
                                            // Throws FormatException if a stored ID cannot be
                                            // parsed as a Guid.
                                            var fieldworkorderID = new Guid(row["fieldworkorderid"].ToString());

                                            fieldWorkOrderIDs.Add(fieldworkorderID);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }

                // Objects are built in the collected ID order, one per result row.
                foreach (var id in fieldWorkOrderIDs)
                {
                    var thisItem = new FieldWorkOrder(farm.DBInfo, id);
                    fieldWorkOrders.Add(thisItem);
                }
            }

            return fieldWorkOrders;
        }


        /// <summary>
        /// Returns work orders flagged isfieldworkworkorder=1 for CropYear on the farm's active
        /// fields. Unlike the fertilizer-only reader it does not test the other type flags, so a
        /// work order also flagged as seed or harvest appears here as well as in that list.
        /// Completion, cancellation and delete filters match the other work order readers.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithFieldWork(this Farm_Desktop farm, int CropYear, bool ShowCompleted)
        {
            List<FieldWorkOrder> fieldWorkOrders = new List<FieldWorkOrder>();
            List<Guid> fieldWorkOrderIDs = new List<Guid>();
            var querytext = "";

            if (ShowCompleted)
            {
                // Rows come out grouped by field name and, within a field, highest priority1
                // first, with a missing priority counted as 0.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isfieldworkworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and (fieldworkorders.completedwithchanges=1 OR fieldworkorders.completed=1) ORDER BY fieldname, priority1 DESC, sortorder;";
            }
            else
            {
                // Open work orders only: neither completion flag may be set.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isfieldworkworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.completed=0 ORDER BY fieldname, priority1 DESC, sortorder;";
            }

            // Held across the query and the FieldWorkOrder construction below.
            lock (typeof(DatabaseLocker))
            {
                using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(querytext, connection))
                    {
                        // Both parameters are bound by name, so their order in the SQL text does
                        // not matter.
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);
                        command.Parameters.AddWithValue("@cropyear", CropYear);

                        using (var table = new DataTable())
                        {
                            using (var adapter = new SQLiteDataAdapter(command))
                            {
                                adapter.Fill(table);

                                if (table != null)
                                {
                                    // The IDs are taken in the row order of the table this helper
                                    // returns.
                                    DataTable tableCopy = DataTable_Helper.ToNaturalNumericOrder(table, "fieldname");
                                    if (tableCopy.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in tableCopy.Rows)
                                        {
                                            // A value that cannot be parsed as a Guid throws and
                                            // ends the call.
                                            var fieldworkorderID = new Guid(row["fieldworkorderid"].ToString());

                                            fieldWorkOrderIDs.Add(fieldworkorderID);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }

                // One FieldWorkOrder per collected ID, built after the connection has closed.
                foreach (var id in fieldWorkOrderIDs)
                {
                    var thisItem = new FieldWorkOrder(farm.DBInfo, id);
                    fieldWorkOrders.Add(thisItem);
                }
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// Returns harvest work orders (isharvestworkorder=1) for CropYear on the farm's active
        /// fields, with the same cancel, delete and completion filtering and the same two-pass
        /// loading as the other work order readers. Other type flags are not tested, so a work
        /// order flagged for harvest and another type appears in both lists.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithHarvest(this Farm_Desktop farm, int CropYear, bool ShowCompleted)
        {
            List<FieldWorkOrder> fieldWorkOrders = new List<FieldWorkOrder>();
            List<Guid> fieldWorkOrderIDs = new List<Guid>();
            var querytext = "";

            if (ShowCompleted)
            {
                // Completed set: a row qualifies when either completion flag is 1.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isharvestworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and (fieldworkorders.completedwithchanges=1 OR fieldworkorders.completed=1) ORDER BY fieldname, priority1 DESC, sortorder;";
            }
            else
            {
                // Open set: both completion flags must be 0, so no work order is in both sets.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isharvestworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.completed=0 ORDER BY fieldname, priority1 DESC, sortorder;";
            }

            // Same lock object as every other reader in this class.
            lock (typeof(DatabaseLocker))
            {
                using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(querytext, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);
                        command.Parameters.AddWithValue("@cropyear", CropYear);

                        using (var table = new DataTable())
                        {
                            using (var adapter = new SQLiteDataAdapter(command))
                            {
                                adapter.Fill(table);

                                if (table != null)
                                {
                                    // Row order after this call decides the order of the returned
                                    // list.
                                    DataTable tableCopy = DataTable_Helper.ToNaturalNumericOrder(table, "fieldname");
                                    if (tableCopy.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in tableCopy.Rows)
                                        {
                                            // The text form of the ID must parse as a Guid,
                                            // otherwise FormatException is thrown.
                                            var fieldworkorderID = new Guid(row["fieldworkorderid"].ToString());

                                            fieldWorkOrderIDs.Add(fieldworkorderID);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }

                // Objects are constructed from the collected IDs while the lock is still held.
                foreach (var id in fieldWorkOrderIDs)
                {
                    var thisItem = new FieldWorkOrder(farm.DBInfo, id);
                    fieldWorkOrders.Add(thisItem);
                }
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// Returns work orders flagged isweedobservationworkorder=1, so the scouting list is driven
        /// entirely by that column. Filtering by crop year, active farm field, cancellation,
        /// deletion and ShowCompleted, and the two-pass ID-then-object loading, are the same as in
        /// the other work order readers.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithScouting(this Farm_Desktop farm, int CropYear, bool ShowCompleted)
        {
            List<FieldWorkOrder> fieldWorkOrders = new List<FieldWorkOrder>();
            List<Guid> fieldWorkOrderIDs = new List<Guid>();
            var querytext = "";

            if (ShowCompleted)
            {
                // Completed branch: completedwithchanges=1 or completed=1.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isweedobservationworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and (fieldworkorders.completedwithchanges=1 OR fieldworkorders.completed=1) ORDER BY fieldname, priority1 DESC, sortorder;";
            }
            else
            {
                // Open branch: completedwithchanges=0 and completed=0.
                querytext =
                    "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.isweedobservationworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.completed=0 ORDER BY fieldname, priority1 DESC, sortorder;";
            }

            // Held until all FieldWorkOrder objects below have been built.
            lock (typeof(DatabaseLocker))
            {
                using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(querytext, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);
                        command.Parameters.AddWithValue("@cropyear", CropYear);

                        using (var table = new DataTable())
                        {
                            using (var adapter = new SQLiteDataAdapter(command))
                            {
                                adapter.Fill(table);

                                if (table != null)
                                {
                                    // The list follows the row order of the table returned here.
                                    DataTable tableCopy = DataTable_Helper.ToNaturalNumericOrder(table, "fieldname");
                                    if (tableCopy.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in tableCopy.Rows)
                                        {
                                            // Parse failure throws FormatException; repeated IDs
                                            // are kept.
                                            var fieldworkorderID = new Guid(row["fieldworkorderid"].ToString());

                                            fieldWorkOrderIDs.Add(fieldworkorderID);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }

                // Built in collected order after the connection is closed.
                foreach (var id in fieldWorkOrderIDs)
                {
                    var thisItem = new FieldWorkOrder(farm.DBInfo, id);
                    fieldWorkOrders.Add(thisItem);
                }
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// Returns false for every farm and contact without reading or writing the database.
        /// </summary>
        public static bool AddFileSyncTopicsForFarm(this Farm_Desktop farm, Contact contact)
        {
            return false;
        }

        /// <summary>
        /// Returns the distinct owner names of fields that have an active, undeleted
        /// farmfieldsettings row for this farm, skipping deleted owner rows. GROUP BY collapses
        /// repeats, so an owner of three such fields yields one entry. No ORDER BY is given, so
        /// list order is whatever SQLite returns for the grouping. With no matching owners the list
        /// is empty.
        /// </summary>
        public static List<string> FieldOwnerNames(this Farm_Desktop farm)
        {
            List<string> fieldOwnerNames = new List<string>();
            // Unlike the work order queries, the fields table is not joined, so a field's own
            // deleted flag is not checked here.
            string querytext =
                "SELECT fieldowners.ownername from fieldowners inner join farmfieldsettings on fieldowners.fieldid = farmfieldsettings.fieldid  WHERE farmfieldsettings.active=1 and farmfieldsettings.deleted=0 and fieldowners.deleted=0 and farmfieldsettings.farmid=@farmid GROUP BY fieldowners.ownername";

            lock (typeof(DatabaseLocker))
            {
                using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(querytext, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (var table = new DataTable())
                        {
                            // This adapter type takes farm.TimingLogger along with the command and
                            // is filled the same way as SQLiteDataAdapter in the work order
                            // readers.
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // ToString turns a NULL ownername (DBNull) into an empty
                                        // string, so such a row adds "" rather than being skipped.
                                        string ownerName = row["ownername"].ToString();
                                        fieldOwnerNames.Add(ownerName);
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }
            }
            return fieldOwnerNames;
        }

        /// <summary>
        /// Builds a list of readable messages about blank file sync directory names on the farm,
        /// its owning company and each of its fields; an empty list means nothing was found. Only
        /// an exact empty string counts as missing, so a null name adds no message. Messages are
        /// appended farm first, then company root, then company directory, then fields in the order
        /// farm.Fields() returns them.
        /// </summary>
        public static List<string> CheckFileSyncConfiguration(this Farm_Desktop farm)
        {
            List<string> checkList = new List<string>();

            if (farm.FileSyncDirectoryName == "") { checkList.Add(string.Format("Farm File Sync Directory Name Missing.", farm.FarmName)); }

            Company comp = farm.OwnedByCompany;
            // The two company names are checked independently, so a company with both blank adds
            // two messages.
            if (comp.FileSyncRootDirectoryName == "") { checkList.Add(string.Format("Grower File Sync Root Directory Name Missing.", comp.CompanyName)); }
            if (comp.FileSyncDirectoryName == "") { checkList.Add(string.Format("Grower File Sync Directory Name Missing.", comp.CompanyName)); }

            List<Field> fields = farm.Fields();
            // Example: with fields North (blank name) and South (set), one message is added, "File
            // Sync Directory Name Missing: North".
            foreach (Field f in fields) { if (f.FileSyncDirectoryName == "") { checkList.Add(string.Format("File Sync Directory Name Missing: {0}", f.FieldName)); } }
            return checkList;
        }

        /// <summary>
        /// Returns the farm's undeleted VR calc batches, newest first by datecreatedticks. IDs are
        /// read under the lock, and each VRCalcBatch is constructed from its ID only after the lock
        /// is released, unlike the work order readers, which construct inside it. Empty list when
        /// the farm has none.
        /// </summary>
        public static List<VRCalcBatch> VRCalcBatches(this Farm_Desktop farm)
        {
            List<VRCalcBatch> vrCalcBatches = new List<VRCalcBatch>();
            // SELECT * loads every column, but only vrcalcbatchid is read from each row.
            string querytext = "SELECT * FROM vrcalcbatches WHERE farmid=@farmid and deleted = 0 order by datecreatedticks desc";
            List<Guid> vrCalcBatchIDs = new List<Guid>();
            lock (typeof(DatabaseLocker))
            {
                using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(querytext, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (var table = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // A direct cast: the stored value must already be a Guid,
                                        // and any other type, such as a string or DBNull, throws
                                        // InvalidCastException.
                                        Guid vrCalcBatchID = (Guid)row["vrcalcbatchid"];
                                        vrCalcBatchIDs.Add(vrCalcBatchID);
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }
            }

            // Runs outside the lock; it follows the ID list, so the newest-first order is kept.
            foreach (Guid vrCalcBatchID in vrCalcBatchIDs)
            {
                vrCalcBatches.Add(new VRCalcBatch(farm.DBInfo, vrCalcBatchID));
            }
            return vrCalcBatches;
        }


        /// <summary>
        /// Returns undeleted tagged points whose parent is this farm, each filled from its own
        /// result row by LoadFromDataRow rather than reloaded by ID, so one query yields complete
        /// objects. No ORDER BY is given, so order is whatever SQLite returns.
        /// </summary>
        public static List<TaggedPoint> TaggedPoints(this Farm_Desktop farm)
        {
            List<TaggedPoint> taggedPoints = new List<TaggedPoint>();
            // Both parentobjectid and parentobjecttype must match, so a point whose parent ID
            // equals the farm ID but whose type is not 'farm' is excluded.
            string querytext = "SELECT * FROM taggedpoints WHERE parentobjectid=@farmid and parentobjecttype='farm' and deleted = 0 ";
            lock (typeof(DatabaseLocker))
            {
                using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(querytext, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (var table = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // Each point is given farm.DBInfo first and added to the
                                        // list only after LoadFromDataRow returns.
                                        TaggedPoint taggedPoint = new TaggedPoint(farm.DBInfo);
                                        taggedPoint.LoadFromDataRow(row);
                                        taggedPoints.Add(taggedPoint);
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }
            }

            return taggedPoints;
        }

        /// <summary>
        /// Returns storage locations linked to this farm through farmstoragelocations, requiring
        /// both the location and its link row to be undeleted, and loads each from its row the same
        /// way TaggedPoints does.
        /// </summary>
        public static List<StorageLocation> StorageLocations(this Farm_Desktop farm)
        {
            List<StorageLocation> storageLocations = new List<StorageLocation>();
            // Selecting storagelocations.* keeps the link table's columns out of the row passed to
            // LoadFromDataRow; a location with two undeleted link rows for this farm yields two
            // objects.
            string querytext = "SELECT storagelocations.* FROM storagelocations inner join farmstoragelocations on storagelocations.storagelocationid = farmstoragelocations.storagelocationid WHERE farmstoragelocations.farmid=@farmid and storagelocations.deleted = 0 and farmstoragelocations.deleted=0 ";
            lock (typeof(DatabaseLocker))
            {
                using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(querytext, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (var table = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // Each location gets farm.DBInfo before its columns are
                                        // loaded from the row.
                                        StorageLocation storageLocation = new StorageLocation(farm.DBInfo);
                                        storageLocation.LoadFromDataRow(row);
                                        storageLocations.Add(storageLocation);
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }
            }

            return storageLocations;
        }

    }

}
