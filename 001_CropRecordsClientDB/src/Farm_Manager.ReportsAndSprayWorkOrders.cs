/*
 * Reads farm-scoped lists from the SQLite database: saved reports of four kinds, spray work orders
 * in several states, and variable rate prescriptions that no map report uses. Every method follows
 * one pattern. Under a lock on typeof(DatabaseLocker) it opens a new connection from
 * farm.DBInfo.ConnectionString, binds @farmid to farm.FarmID, fills a DataTable and collects ids
 * in row order. It then builds one domain object per id from farm.DBInfo and that id. The returned
 * list keeps the SQL order, or the order of the table that DataTable_Helper.ToNaturalNumericOrder
 * returns where that helper is applied. Every statement issued here is a SELECT, and the methods
 * share only the lock and the database.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Xml.Xsl;

namespace CropRecordsClientDB
{
    public static partial class Farm_Manager
    {
        /// <summary>
        /// Lists this farm's variable rate summary reports whose deleted flag is 0, newest
        /// reportdate first, as objects built from their ids. A farm with no such rows gets an
        /// empty list, not null.
        /// </summary>
        public static List<VariableRateSummaryReport> VariableRateSummaryReports(this Farm_Desktop farm)
        {
            var list = new List<VariableRateSummaryReport>();
            // Ids are collected first and the objects are built only after the connection is
            // closed. Both steps still run inside the same lock.
            var ids = new List<Guid>();

            string sql = "SELECT * FROM variableratesummaryreports WHERE farmid=@farmid and deleted = 0 ORDER BY reportdate DESC ";

            // Locking on the DatabaseLocker type serializes this read with every other block in
            // the process that locks the same type object, so their connections never run at the
            // same time.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable table = new DataTable())
                        {
                            // SRSQLiteDataAdapter takes the farm's TimingLogger together with the
                            // command; here it is used only to fill the table.
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                // The count test only skips the loop. An empty result leaves ids
                                // empty, and the method returns an empty list.
                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // The id column is read as text and parsed. A null value
                                        // (empty text) or a malformed one makes the Guid
                                        // constructor throw FormatException; the using blocks
                                        // dispose the connection and the lock is released as the
                                        // exception leaves.
                                        Guid id = new Guid(row["variableratesummaryreportid"].ToString());
                                        ids.Add(id);
                                    }
                                }
                            }
                        }
                    }

                    // Closing here means that no connection opened by this method is still open
                    // while the report objects are built below.
                    cn.Close();
                }

                foreach (Guid id in ids)
                {
                    // Only the id and the DBInfo are passed on. None of the columns fetched by
                    // SELECT * reach the object, so the query is used only for filtering and
                    // ordering.
                    var val = new VariableRateSummaryReport(farm.DBInfo, id);
                    list.Add(val);
                }
            }

            return list;
        }

        /// <summary>
        /// Same pattern as VariableRateSummaryReports, applied to tissuetestreports: rows for this
        /// farm with deleted = 0, ordered by reportdate descending.
        /// </summary>
        public static List<TissueTestReport> TissueTestReports(this Farm_Desktop farm)
        {
            var list = new List<TissueTestReport>();
            var ids = new List<Guid>();

            string sql = "SELECT * FROM tissuetestreports WHERE farmid=@farmid and deleted = 0 ORDER BY reportdate DESC ";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable table = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // A null or non-Guid id column throws FormatException here
                                        // and ends the whole call.
                                        Guid id = new Guid(row["tissuetestreportid"].ToString());
                                        ids.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }
                foreach (Guid id in ids)
                {
                    // Objects are created in the same newest-first order as the query rows.
                    var val = new TissueTestReport(farm.DBInfo, id);
                    list.Add(val);
                }
            }

            return list;
        }

        /// <summary>
        /// Same pattern applied to cropreports: rows for this farm with deleted = 0, newest
        /// reportdate first.
        /// </summary>
        public static List<CropReport> CropReports(this Farm_Desktop farm)
        {
            var list = new List<CropReport>();
            var ids = new List<Guid>();

            string sql = "SELECT * FROM cropreports WHERE farmid=@farmid and deleted = 0 ORDER BY reportdate DESC ";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable table = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // The column is parsed from its text form, as in the other
                                        // report lists.
                                        Guid id = new Guid(row["cropreportid"].ToString());
                                        ids.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }
                foreach (Guid id in ids)
                {
                    var val = new CropReport(farm.DBInfo, id);
                    list.Add(val);
                }
            }

            return list;
        }

        /// <summary>
        /// Same pattern applied to fieldhistoryreports: rows for this farm with deleted = 0, newest
        /// reportdate first.
        /// </summary>
        public static List<FieldHistoryReport> FieldHistoryReports(this Farm_Desktop farm)
        {
            var list = new List<FieldHistoryReport>();
            var ids = new List<Guid>();

            string sql = "SELECT * FROM fieldhistoryreports WHERE farmid=@farmid and deleted = 0 ORDER BY reportdate DESC ";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable table = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        Guid id = new Guid(row["fieldhistoryreportid"].ToString());
                                        ids.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }
                foreach (Guid id in ids)
                {
                    // One FieldHistoryReport is built per collected id, inside the lock but after
                    // the connection is closed.
                    var val = new FieldHistoryReport(farm.DBInfo, id);
                    list.Add(val);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns open spray work orders that no spray report links to. They must sit on active,
        /// non-deleted plantings of non-deleted fields whose farmfieldsettings row for this farm is
        /// active. The flag decides which links count. When false, every non-deleted link row
        /// counts. When true, a link counts only if its spray report is also not deleted, so work
        /// orders left only on deleted reports are returned as available.
        /// </summary>
        public static List<FieldWorkOrder> GetSprayWorkOrdersNotOnSprayReport(this Farm_Desktop farm, bool includeWorkOrdersOnDeletedReports)
        {
            var list = new List<FieldWorkOrder>();
            var ids = new List<Guid>();

            // The LEFT OUTER JOIN keeps work orders that have no link rows, and COUNT over the
            // link id counts only non-null matches, so those work orders get a count of 0. Open
            // means not deleted, flagged as a spray work order, cancelled by neither consultant
            // nor farmer, and with completed and completedwithchanges both 0.
            string sql = "SELECT fieldworkorders.fieldworkorderid, fields.fieldname, count(sprayreportworkorders.sprayreportworkorderid) as sprayreportworkordercount " +
                "FROM cropplantings " +
                "INNER JOIN fields ON cropplantings.fieldid = fields.fieldid and fields.deleted=0 and cropplantings.deleted=0 and cropplantings.active=1 " +
                "INNER JOIN farmfieldsettings ON fields.fieldid = farmfieldsettings.fieldid and farmfieldsettings.deleted=0 and farmfieldsettings.farmid = @farmid and farmfieldsettings.active=1 " +
                "INNER JOIN fieldworkorders ON cropplantings.cropplantingid = fieldworkorders.cropplantingid AND fieldworkorders.deleted=0 and fieldworkorders.issprayworkorder=1 AND fieldworkorders.cancelledbyconsultant=0 AND fieldworkorders.cancelledbyfarmer=0 AND fieldworkorders.completed=0 AND fieldworkorders.completedwithchanges=0 " +
                "LEFT OUTER JOIN sprayreportworkorders ON sprayreportworkorders.fieldworkorderid=fieldworkorders.fieldworkorderid and sprayreportworkorders.deleted=0 " +
                "WHERE  cropplantings.farmid=@farmid GROUP BY fieldworkorders.fieldworkorderid, fields.fieldname ORDER BY fields.fieldid, fieldworkorders.workorderdate DESC ";

            if(includeWorkOrdersOnDeletedReports)
            {
                // With the flag set, the join target is a subquery holding only the link rows
                // whose spray report has deleted = 0. Example: a work order linked once, from a
                // deleted report, counts 1 under the default query but 0 here, so only this
                // variant returns it.
                sql = "SELECT fieldworkorders.fieldworkorderid, fields.fieldname, count(sprayreportworkorderstemp.sprayreportworkorderid) as sprayreportworkordercount " +
                "FROM cropplantings " +
                "INNER JOIN fields ON cropplantings.fieldid = fields.fieldid and fields.deleted=0 and cropplantings.deleted=0 and cropplantings.active=1 " +
                "INNER JOIN farmfieldsettings ON fields.fieldid = farmfieldsettings.fieldid and farmfieldsettings.deleted=0 and farmfieldsettings.farmid = @farmid and farmfieldsettings.active=1 " +
                "INNER JOIN fieldworkorders ON cropplantings.cropplantingid = fieldworkorders.cropplantingid AND fieldworkorders.deleted=0 and fieldworkorders.issprayworkorder=1 AND fieldworkorders.cancelledbyconsultant=0 AND fieldworkorders.cancelledbyfarmer=0 AND fieldworkorders.completed=0 AND fieldworkorders.completedwithchanges=0 " +
                "LEFT OUTER JOIN ( " +
                "SELECT sprayreportworkorders.sprayreportworkorderid, sprayreportworkorders.fieldworkorderid FROM sprayreportworkorders INNER JOIN sprayreports on sprayreportworkorders.sprayreportid = sprayreports.sprayreportid and sprayreports.deleted=0 WHERE sprayreportworkorders.deleted=0 " +
                ") AS sprayreportworkorderstemp ON sprayreportworkorderstemp.fieldworkorderid=fieldworkorders.fieldworkorderid " +
                "WHERE cropplantings.farmid=@farmid GROUP BY fieldworkorders.fieldworkorderid, fields.fieldname ORDER BY fields.fieldid, fieldworkorders.workorderdate DESC ";
            }

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable table = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(table);
                                
                                // Rows are read from the table the helper returns, not from the
                                // filled table, so the list follows that table's order by
                                // fieldname and not the SQL ORDER BY.
                                if (table != null)
                                {
                                    using (DataTable temp = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(table, "fieldname"))
                                    {
                                        if (temp.Rows.Count > 0)
                                        {
                                            foreach (DataRow row in temp.Rows)
                                            {
                                                Guid id = new Guid(row["fieldworkorderid"].ToString());
                                                // A COUNT comes back from SQLite as a 64-bit
                                                // integer, which System.Data.SQLite exposes as
                                                // Int64. The unboxing cast needs exactly that type.
                                                long count = (long)row["sprayreportworkordercount"];

                                                // The SQL returns every open spray work order with
                                                // its link count; only those with zero counted links
                                                // are kept here.
                                                if (count == 0)
                                                {
                                                    ids.Add(id);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }
                // FieldWorkOrder objects are built inside the lock, after the connection has
                // closed, in the sorted order.
                foreach (Guid id in ids)
                {
                    var val = new FieldWorkOrder(farm.DBInfo, id);
                    list.Add(val);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns variable rate prescriptions on this farm's active, non-deleted plantings of
        /// non-deleted fields that are not included in any of the farm's non-deleted variable rate
        /// map reports. Two separately locked queries fetch the candidates and the linked ids, and
        /// the difference is taken in memory.
        /// </summary>
        public static List<VariableRatePrescription> GetPrescriptionsNotOnAnyReport(this Farm_Desktop farm)
        {
            List<VariableRatePrescription> prescriptions = new List<VariableRatePrescription>();
            List<Guid> prescriptionids = new List<Guid>();
            List<Guid> actualids = new List<Guid>();

            // Unlike the work-order queries, this one does not join farmfieldsettings; only
            // cropplantings.farmid scopes it to the farm. The GROUP BY yields one row per
            // prescription id with its field name and date, ordered by fieldname and then
            // prescription date before the helper sorts again.
            string sql = "SELECT fields.fieldname, variablerateprescriptions.variablerateprescriptionid, variablerateprescriptions.prescriptiondate " +
                "FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN variablerateprescriptions on cropplantings.cropplantingid = variablerateprescriptions.cropplantingid and variablerateprescriptions.deleted=0 " +
                "WHERE (cropplantings.farmid=@farmid) AND (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantings.active=1) " +
                "GROUP BY fields.fieldname, variablerateprescriptions.variablerateprescriptionid, variablerateprescriptions.prescriptiondate " +
                "ORDER BY fields.fieldname,variablerateprescriptions.prescriptiondate  " +
                "";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable table = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                // The rows of sorteddatatable give the order of the final list.
                                using (DataTable sorteddatatable = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(table, "fieldname"))
                                {
                                    if (sorteddatatable != null && sorteddatatable.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in sorteddatatable.Rows)
                                        {
                                            // Here the id column is unboxed directly as a Guid, so
                                            // the provider must return it as a Guid value. The
                                            // other methods instead parse the column's text.
                                            Guid id = (Guid)row["variablerateprescriptionid"];     
                                            prescriptionids.Add(id);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }
            }

            //create list of prescription ids that are on a variable rate map report that has not been deleted
            string sql2 = "SELECT variableratemapreportprescriptions.variablerateprescriptionid " +
                " FROM variableratemapreportprescriptions INNER JOIN variableratemapreports on variableratemapreportprescriptions.variableratemapreportid = variableratemapreports.variableratemapreportid " +
                "WHERE variableratemapreports.deleted=0 and variableratemapreportprescriptions.deleted=0 and variableratemapreports.farmid=@farmid GROUP BY variableratemapreportprescriptions.variablerateprescriptionid";
            // The lock is taken again after the first query released it, so another locked block
            // may run between the two reads.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql2, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable table = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // The GROUP BY in sql2 returns each linked prescription id
                                        // once, even when several live map reports include it.
                                        Guid id = (Guid)row["variablerateprescriptionid"];
                                        actualids.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }
            }

            //now only include prescriptions that are not on any variable rate map report that has not been deleted
            foreach (Guid id in prescriptionids)
            {
                // Contains scans actualids linearly, so the check costs the number of candidates
                // times the number of linked ids. Example: candidates A, B and C with one live map
                // report holding B give A and C, in the first query's order.
                if (!actualids.Contains(id))
                {
                    // Unlike the other methods in this class, these objects are built outside any
                    // lock.
                    var prescription = new VariableRatePrescription(farm.DBInfo, id);
                    prescriptions.Add(prescription);
                }
            }

            return prescriptions;
        }

        /// <summary>
        /// Returns spray work orders for one crop year on fields whose farmfieldsettings row for
        /// this farm is active: either the completed ones or the open ones. Neither kind includes
        /// work orders cancelled by farmer or consultant. The two flags choose among four queries.
        /// ShowCompleted selects completed or completedwithchanges set, versus both clear.
        /// OrderByFieldName adds the fields join and sorts by field name first.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithSpray(this Farm_Desktop farm, int CropYear, bool ShowCompleted, bool OrderByFieldName)
        {
            var list = new List<FieldWorkOrder>();
            var ids = new List<Guid>();

            string sql = "";
            if (OrderByFieldName)
            {
                if (ShowCompleted)
                {
                    // The crop year and planting-deleted tests sit in the LEFT JOIN's ON clause.
                    // The WHERE tests on fieldworkorders columns then drop rows whose work order
                    // is null, so only work orders on non-deleted plantings of CropYear remain.
                    // IFNULL gives work orders with no priority row a priority of 0, so they rank
                    // after any positive priority in the descending order.
                    sql = "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.issprayworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and (fieldworkorders.completedwithchanges=1 OR fieldworkorders.completed=1) ORDER BY fieldname,priority1 DESC, sortorder;";
                }
                else
                {
                    // This is the open variant: completedwithchanges and completed must both be 0.
                    // The ordering matches the completed variant above.
                    sql = "SELECT fields.fieldname, fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN fields on cropplantings.fieldid = fields.fieldid and fields.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.issprayworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.completed=0 ORDER BY fieldname, priority1 DESC, sortorder;";
                }
            }
            else
            {
                if (ShowCompleted)
                {
                    // Without field names, fields is not joined at all. farmfieldsettings is
                    // matched directly on cropplantings.fieldid, so a field's own deleted flag is
                    // not checked in these two variants.
                    sql = "SELECT fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=cropplantings.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.issprayworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and (fieldworkorders.completedwithchanges=1 OR fieldworkorders.completed=1) ORDER BY priority1 DESC, sortorder;";
                }
                else
                {
                    // This is the open variant without field names: ordering is by priority only,
                    // highest first, then sortorder.
                    sql = "SELECT fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=cropplantings.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.deleted = 0 and fieldworkorders.issprayworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.completed=0 ORDER BY priority1 DESC, sortorder;";
                }
            }

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        // @cropyear is bound whichever variant was chosen; all four queries use
                        // it.
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);

                        using (DataTable table = new DataTable())
                        {
                            // This method and the next use the plain SQLiteDataAdapter, without
                            // the farm's TimingLogger.
                            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    DataTable temp = table;
                                    // Only the field-name variants go through the helper.
                                    // Otherwise the SQL priority order reaches the list unchanged.
                                    if (OrderByFieldName)
                                    {
                                        temp = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(table, "fieldname");
                                    }

                                    foreach (DataRow row in temp.Rows)
                                    {
                                        // A null or malformed id column throws FormatException
                                        // here.
                                        Guid id = new Guid(row["fieldworkorderid"].ToString());
                                        ids.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }

                foreach (Guid id in ids)
                {
                    var val = new FieldWorkOrder(farm.DBInfo, id);
                    list.Add(val);
                }
            }

            return list;
        }
        /// <summary>
        /// Returns open, unapproved spray work orders on this farm's non-deleted plantings for one
        /// crop year, ordered by priority descending and then sortorder. For a consultant, only
        /// work orders that neither party approved are returned. Otherwise only approvedbyfarmer =
        /// 0 is required, so work orders approved by the consultant alone still appear.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithSpray_UnApproved(this Farm_Desktop farm, int CropYear, bool IsConsultant)
        {
            var list = new List<FieldWorkOrder>();
            var ids = new List<Guid>();

            string sql = "";
            if (IsConsultant)
            {
                // Here cropplantings.farmid sets the farm scope, with no fields or
                // farmfieldsettings join. Field deleted flags and active field settings therefore
                // do not filter these results. As above, the WHERE tests on fieldworkorders drop
                // the LEFT JOIN's null rows.
                sql = "SELECT fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE cropplantings.farmid=@farmid and fieldworkorders.deleted = 0 and fieldworkorders.issprayworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.completed=0 and fieldworkorders.approvedbyconsultant=0 and fieldworkorders.approvedbyfarmer=0 ORDER BY priority1 DESC, sortorder;";
            }
            else
            {
                // The farmer variant leaves out the approvedbyconsultant test; it is otherwise
                // identical to the consultant query.
                sql = "SELECT fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM cropplantings LEFT JOIN fieldworkorders on cropplantings.cropplantingid = fieldworkorders.cropplantingid and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE cropplantings.farmid=@farmid and fieldworkorders.deleted = 0 and fieldworkorders.issprayworkorder=1 AND fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.completed=0 and fieldworkorders.approvedbyfarmer=0 ORDER BY priority1 DESC, sortorder;";
            }


            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);

                        using (DataTable table = new DataTable())
                        {
                            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                            {
                                adapter.Fill(table);

                                if (table != null && table.Rows.Count > 0)
                                {
                                    // Rows keep the SQL priority order; no helper sort is applied
                                    // in this method.
                                    foreach (DataRow row in table.Rows)
                                    {
                                        Guid id = new Guid(row["fieldworkorderid"].ToString());
                                        ids.Add(id);
                                    }
                                }
                            }
                        }
                    }

                    cn.Close();
                }

                foreach (Guid id in ids)
                {
                    // Objects are built inside the lock after the connection is closed, in the
                    // same order as the ids.
                    var val = new FieldWorkOrder(farm.DBInfo, id);
                    list.Add(val);
                }
            }

            return list;
        }
    }
}
