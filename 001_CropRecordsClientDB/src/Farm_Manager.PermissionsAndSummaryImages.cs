/*
 * Extension methods on Farm_Desktop that read farm-scoped rows from the farm's SQLite database and
 * turn them into model objects. Every method opens its own connection from
 * farm.DBInfo.ConnectionString and binds the farm's FarmID as @farmid. Each one fills a DataTable
 * through SRSQLiteDataAdapter with farm.TimingLogger, then calls LoadFromDataRow on a new model
 * built with farm.DBInfo for each row it keeps. Every query reads only rows with deleted=0.
 * Permissions for one company are filtered in memory after the whole farm's set is read. Write
 * access is decided from the contact record that GetFarmContact returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages;

namespace CropRecordsClientDB
{
    public static partial class Farm_Manager
    {
        /// <summary>
        /// Returns every non-deleted companyfarmpermissions row for this farm as
        /// CompanyFarmPermission objects, or an empty list when none match. The query has no ORDER
        /// BY, so the list follows whatever order SQLite returns.
        /// </summary>
        public static List<CompanyFarmPermission> CompanyFarmPermissions(this Farm_Desktop farm)
        {
            var ret = new List<CompanyFarmPermission>();

            var baseSQLStatement = "SELECT * FROM companyfarmpermissions " +
                                          "WHERE farmid=@farmid and deleted=0";

            using (var connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
            {
                connection.Open();

                using (var cmd = new SQLiteCommand(baseSQLStatement, connection))
                {
                    cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                    using (var dataTable = new DataTable())
                    {
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);

                            // Returning here exits through the enclosing using blocks, so the
                            // adapter, table, command and connection are still disposed even
                            // though the Close call below is skipped.
                            if (dataTable is null || dataTable.Rows.Count <= 0)
                            {
                                return ret;
                            }

                            foreach (DataRow dr in dataTable.Rows)
                            {
                                // Each permission receives the farm's DBInfo, the same database it
                                // was read from.
                                var cfp = new CompanyFarmPermission(farm.DBInfo);
                                cfp.LoadFromDataRow(dr);
                                ret.Add(cfp);
                            }
                        }
                    }
                    // Reached only when at least one row was loaded; the using block around the
                    // connection disposes it in every case.
                    connection.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// Loads all of the farm's permissions, then keeps those whose CompanyID equals the given
        /// company's, so each call still reads the farm's full set. The lambda runs once per
        /// element, so a null company throws only when at least one permission row exists; with
        /// none it returns an empty list.
        /// </summary>
        public static List<CompanyFarmPermission> CompanyFarmPermissionsForCompany(
            this Farm_Desktop farm, Company company)
        {
            return CompanyFarmPermissions(farm).Where(t => t.CompanyID == company.CompanyID).ToList();
        }

        /// <summary>
        /// Grants write access only when GetFarmContact returns a contact that exists in the
        /// database and is a consultant or a farmer; a null result, an unsaved contact or any other
        /// role yields false.
        /// </summary>
        public static bool UserHasWriteAccess(this Farm_Desktop farm, Contact contact)
        {
            var farmContact = GetFarmContact(farm, contact);
            var hasWriteAccess = false;

            if (farmContact != null && farmContact.ExistsInDatabase)
            {
                if (farmContact.IsConsultant || farmContact.IsFarmer)
                {
                    hasWriteAccess = true;
                }
            }

            return hasWriteAccess;
        }

        /// <summary>
        /// Finds the newest non-deleted summary image for this farm with the given type, name and
        /// crop year, and loads only that row. When nothing matches, it returns a new
        /// FarmSummaryImage that is not loaded from any row and is prefilled with the farm ID and
        /// the three search keys, so the caller never receives null.
        /// </summary>
        public static IFarmSummaryImage GetFarmSummaryImage(this Farm_Desktop farm, string summaryImageName, string summaryImageType, int cropYear)
        {
            var baseSQLStatement = "SELECT farmsummaryimageid,farmid,cropyear,summaryimagetype,summaryimagename,sourcedatahash,sourcedatahashmethod,summaryimagefilereferenceid,imagedateticks,showonreport,description,deleted" +
                                                      " FROM farmsummaryimages " +
                                                      " WHERE farmid = @farmid " +
                                                      " AND summaryimagetype = @summaryimagetype" +
                                                      " AND summaryimagename = @summaryimagename" +
                                                      " AND deleted = 0" +
                                                      " AND cropyear = @cropyear" +
                                                      " ORDER BY imagedateticks DESC";
            using (var db = new SQLiteConnection(farm.DBInfo.ConnectionString))
            {
                using (var cmd = new SQLiteCommand(baseSQLStatement, db))
                {
                    cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                    cmd.Parameters.AddWithValue("@summaryimagetype", summaryImageType);
                    cmd.Parameters.AddWithValue("@summaryimagename", summaryImageName);
                    cmd.Parameters.AddWithValue("@cropyear", cropYear);

                    // The connection is opened only after all four parameters are bound and before
                    // the adapter runs the command.
                    db.Open();

                    using (var dataAdapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                    {
                        using (var dataTable = new DataTable())
                        {
                            dataAdapter.Fill(dataTable);

                            if (dataTable is not null && dataTable.Rows.Count > 0)
                            {
                                var ret = new FarmSummaryImage(farm.DBInfo);
                                // ORDER BY imagedateticks DESC puts the latest image first and the
                                // other matches are ignored; for example, rows with ticks 300, 200
                                // and 100 yield only the one with 300.
                                ret.LoadFromDataRow(dataTable.Rows[0]);

                                return ret;
                            }
                        }
                    }

                    // Reached only when no row matched; on a match, the early return leaves
                    // through the using blocks, which dispose the connection.
                    db.Close();
                }
            }

            return new FarmSummaryImage(farm.DBInfo)
            {
                FarmId = farm.FarmID,
                SummaryImageType = summaryImageType,
                SummaryImageName = summaryImageName,
                CropYear = cropYear
            };
        }

        /// <summary>
        /// Same query as GetFarmSummaryImage without the name filter. It returns every non-deleted
        /// image of the given type and crop year for this farm, newest first, or an empty list when
        /// none match.
        /// </summary>
        public static List<IFarmSummaryImage> GetFarmSummaryImagesByType(this Farm_Desktop farm, string summaryImageType, int cropYear)
        {
            var baseSQLStatement = "SELECT farmsummaryimageid,farmid,cropyear,summaryimagetype,summaryimagename,sourcedatahash,sourcedatahashmethod,summaryimagefilereferenceid,imagedateticks,showonreport,description,deleted" +
                                                      " FROM farmsummaryimages " +
                                                      " WHERE farmid = @farmid " +
                                                      " AND summaryimagetype = @summaryimagetype" +
                                                      " AND deleted = 0" +
                                                      " AND cropyear = @cropyear" +
                                                      " ORDER BY imagedateticks DESC";
            using (var db = new SQLiteConnection(farm.DBInfo.ConnectionString))
            {
                using (var cmd = new SQLiteCommand(baseSQLStatement, db))
                {
                    cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                    cmd.Parameters.AddWithValue("@summaryimagetype", summaryImageType);
                    cmd.Parameters.AddWithValue("@cropyear", cropYear);

                    db.Open();

                    using (var dataAdapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                    {
                        using (var dataTable = new DataTable())
                        {
                            dataAdapter.Fill(dataTable);

                            if (dataTable is not null && dataTable.Rows.Count > 0)
                            {
                                var list = new List<IFarmSummaryImage>();

                                // Rows keep the query's imagedateticks DESC order, so index 0 of
                                // the returned list is the most recent image.
                                foreach(DataRow row in dataTable.Rows)
                                {
                                    var ret = new FarmSummaryImage(farm.DBInfo);
                                    ret.LoadFromDataRow(row);
                                    list.Add(ret);
                                }

                                return list;
                            }
                        }
                    }

                    db.Close();
                }
            }

            return new List<IFarmSummaryImage>();
        }

        /// <summary>
        /// Returns the non-deleted fields with acresgps above zero that are linked to this farm
        /// through farmfieldsettings rows that are active and not deleted. The result is ordered by
        /// field name through DataTable_Helper.ToNaturalNumericOrder, and the list is empty when
        /// nothing qualifies.
        /// </summary>
        public static List<Field> GetFarmFieldsWithMappedAcres(this Farm_Desktop farm)
        {
            var returnList = new List<Field>();
            // For an inner join, putting the deleted and active filters on farmfieldsettings
            // inside the ON clause has the same effect as putting them in WHERE. A field joined by
            // more than one qualifying settings row for this farm appears once per row.
            var baseSQLStatement = "SELECT fields.* FROM farmfieldsettings " +
                                   "INNER JOIN fields on farmfieldsettings.fieldid = fields.fieldid " +
                                   "and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                                   "WHERE fields.deleted=0 and farmfieldsettings.farmid=@farmid " +
                                   "AND fields.acresgps > 0";

            // The lock on typeof(DatabaseLocker) covers the whole open, query and close sequence,
            // so this read is serialized against other code in the process that takes the same
            // lock; the other readers above do not take it.
            lock (typeof(DatabaseLocker))
            {
                using (var db = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    db.Open();

                    using (var cmdGetFieldRelationships = new SQLiteCommand(baseSQLStatement, db))
                    {
                        cmdGetFieldRelationships.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (var dtGetFieldRelationships = new DataTable())
                        {
                            using (var sdaGetFieldRelationships = new SRSQLiteDataAdapter(cmdGetFieldRelationships, farm.TimingLogger))
                            {
                                sdaGetFieldRelationships.Fill(dtGetFieldRelationships);

                                if (dtGetFieldRelationships is not null)
                                {
                                    // Rows are read from the table that ToNaturalNumericOrder
                                    // returns for the fieldname column, so the output follows that
                                    // ordering and not the database's.
                                    using (var dt = DataTable_Helper.ToNaturalNumericOrder(dtGetFieldRelationships, "fieldname"))
                                    {
                                        if (dt.Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dt.Rows)
                                            {
                                                var rel = new Field(farm.DBInfo);
                                                rel.LoadFromDataRow(dr);
                                                returnList.Add(rel);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    db.Close();
                }
            }

            return returnList;
        }
    }
}
