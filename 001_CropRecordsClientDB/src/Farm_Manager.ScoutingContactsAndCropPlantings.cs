/*
 * Extension methods on Farm_Desktop that read the farm's SQLite database. They return IDs of
 * scouting records (plant stand observations, swat maps, bay maps, VR zone observations) in a date
 * range, the farm's contacts, up to 50 released spray reports, and crop plantings for a crop year
 * as stubs, summaries or full objects. Every method follows the same path: it builds SQL, takes
 * the lock on typeof(DatabaseLocker), and opens a new connection from
 * farm.DBInfo.ConnectionString. It then binds farm.FarmID and other parameters, fills a DataTable
 * through SRSQLiteDataAdapter with farm.TimingLogger, and turns the rows into GUIDs or domain
 * objects. Some methods build their objects while the lock is still held, and others only collect
 * IDs there and build the objects after the connection is closed.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static partial class Farm_Manager
    {
        /// <summary>
        /// Returns the IDs of non-deleted plant stand observations whose observation ticks fall
        /// between StartDate and EndDate, both ends inclusive. Each observation must sit on a
        /// non-deleted field and belong to a non-deleted, active crop planting of this farm. Dates
        /// are compared as DateTime.Ticks, so an EndDate of midnight leaves out anything observed
        /// later that same day. An empty range or no matches gives an empty list, never null.
        /// </summary>
        public static List<Guid> GetPlantStandObservationsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> PlantStandObservationIDs = new List<Guid>();

            // Both joins are INNER, so an observation whose field or crop planting row is missing
            // drops out. The farm filter is on cropplantings.farmid, not on the observation row.
            string sqlcommand = @"SELECT fields.fieldname, plantstandobservations.plantstandobservationid, plantstandobservations.fieldid, plantstandobservations.observationdateticks
                FROM (plantstandobservations INNER JOIN Fields ON plantstandobservations.fieldid = fields.fieldid) INNER JOIN cropplantings on plantstandobservations.cropplantingid = cropplantings.cropplantingid
                WHERE (((plantstandobservations.deleted)=0) AND ((plantstandobservations.observationdateticks)>=@startdate) AND ((plantstandobservations.observationdateticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, plantstandobservations.observationdateticks;";

            // All database access in this file holds this type lock for the whole open, query and
            // fill, so it runs one at a time with any other code that locks the same type.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlcommand, conn))
                    {
                        // The bounds are bound as tick counts (long) because the
                        // observationdateticks column is compared numerically against them.
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                // Fill runs the command and loads all matching rows into dt at
                                // once; any SQLite error surfaces here, inside the lock, and the
                                // using blocks still dispose the command and connection.
                                da.Fill(dt);

                                // The helper re-sorts the filled table using the field name and
                                // the ticks column, so the returned ID order comes from the
                                // helper's result rather than only from the SQL ORDER BY; a null
                                // result is treated the same as no rows.
                                DataTable datatable = DataTable_Helper.ToNaturalNumericOrder2(dt, "fieldname", "observationdateticks", true);
                                if (datatable != null && datatable.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in datatable.Rows)
                                    {
                                        // The ID is parsed from the cell's string form, so a value
                                        // that is not a GUID string (including DBNull, which gives
                                        // an empty string) throws FormatException here.
                                        Guid PlantStandObservationID = new Guid(dr["plantstandobservationid"].ToString());

                                        // Contains is a linear search, so each ID is kept once in
                                        // first-seen order at the cost of one scan of the list per
                                        // row.
                                        if (!PlantStandObservationIDs.Contains(PlantStandObservationID))
                                        {
                                            PlantStandObservationIDs.Add(PlantStandObservationID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return PlantStandObservationIDs;
        }

        /// <summary>
        /// Same query pattern as the plant stand method, but for swat maps, filtered on
        /// datecreatedticks instead of an observation date. The list below holds swatmapid values
        /// despite its name.
        /// </summary>
        public static List<Guid> GetSwatMapsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> PlantStandObservationIDs = new List<Guid>();

            // The swat map must be non-deleted, on a non-deleted field, and tied to a non-deleted
            // active crop planting whose farmid is this farm.
            string sqlcommand = @"SELECT fields.fieldname, swatmaps.swatmapid, swatmaps.fieldid, swatmaps.datecreatedticks
                FROM (swatmaps INNER JOIN Fields ON swatmaps.fieldid = fields.fieldid) INNER JOIN cropplantings on swatmaps.cropplantingid = cropplantings.cropplantingid
                WHERE (((swatmaps.deleted)=0) AND ((swatmaps.datecreatedticks)>=@startdate) AND ((swatmaps.datecreatedticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, swatmaps.datecreatedticks;";

            // Same type-wide lock as the other queries in this file.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlcommand, conn))
                    {
                        // Ticks of both bounds; for example, StartDate 1 Jan 00:00 and EndDate 31
                        // Jan 00:00 include maps created at exactly 31 Jan 00:00 but not at 31 Jan
                        // 09:00.
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);

                                // Re-sorted by field name and then creation ticks via the helper
                                // before IDs are read.
                                DataTable datatable = DataTable_Helper.ToNaturalNumericOrder2(dt, "fieldname", "datecreatedticks", true);
                                if (datatable != null && datatable.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in datatable.Rows)
                                    {
                                        // swatmapid is parsed from text, so a non-GUID value
                                        // throws FormatException.
                                        Guid PlantStandObservationID = new Guid(dr["swatmapid"].ToString());

                                        // Each swat map ID is added once, in sorted order.
                                        if (!PlantStandObservationIDs.Contains(PlantStandObservationID))
                                        {
                                            PlantStandObservationIDs.Add(PlantStandObservationID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return PlantStandObservationIDs;
        }

        /// <summary>
        /// Bay map counterpart of the swat map query, using the same creation ticks range, deletion
        /// and active-planting filters and farm check.
        /// </summary>
        public static List<Guid> GetBayMapsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> PlantStandObservationIDs = new List<Guid>();

            // The ORDER BY mirrors the helper's sort keys; the helper's output decides the final
            // order.
            string sqlcommand = @"SELECT fields.fieldname, baymaps.baymapid, baymaps.fieldid, baymaps.datecreatedticks
                FROM (baymaps INNER JOIN Fields ON baymaps.fieldid = fields.fieldid) INNER JOIN cropplantings on baymaps.cropplantingid = cropplantings.cropplantingid
                WHERE (((baymaps.deleted)=0) AND ((baymaps.datecreatedticks)>=@startdate) AND ((baymaps.datecreatedticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, baymaps.datecreatedticks;";

            // Same type-wide lock as the other queries in this file.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlcommand, conn))
                    {
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);

                                // Sorted by field name and creation ticks; a null or empty result
                                // returns an empty list.
                                DataTable datatable = DataTable_Helper.ToNaturalNumericOrder2(dt, "fieldname", "datecreatedticks", true);
                                if (datatable != null && datatable.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in datatable.Rows)
                                    {
                                        // baymapid is read as text and parsed, so a missing or
                                        // malformed value throws.
                                        Guid PlantStandObservationID = new Guid(dr["baymapid"].ToString());

                                        // Duplicates are skipped so each bay map appears only
                                        // once.
                                        if (!PlantStandObservationIDs.Contains(PlantStandObservationID))
                                        {
                                            PlantStandObservationIDs.Add(PlantStandObservationID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return PlantStandObservationIDs;
        }

        /// <summary>
        /// Returns IDs of VR zone observations observed within the inclusive tick range. Each must
        /// be on non-deleted fields and active, non-deleted crop plantings of this farm, in the
        /// helper's field-name-then-date order.
        /// </summary>
        public static List<Guid> GetVRZoneObservationsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> VRZoneObservationIDs = new List<Guid>();

            // Uses observationdateticks like plant stand observations, not the datecreatedticks
            // used by swat and bay maps.
            string sqlcommand = @"SELECT fields.fieldname, vrzoneobservations.vrzoneobservationid, vrzoneobservations.fieldid, vrzoneobservations.observationdateticks
                FROM (vrzoneobservations INNER JOIN Fields ON vrzoneobservations.fieldid = fields.fieldid) INNER JOIN cropplantings on vrzoneobservations.cropplantingid = cropplantings.cropplantingid
                WHERE (((vrzoneobservations.deleted)=0) AND ((vrzoneobservations.observationdateticks)>=@startdate) AND ((vrzoneobservations.observationdateticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, vrzoneobservations.observationdateticks;";

            // Same type-wide lock as the other queries in this file.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlcommand, conn))
                    {
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);

                                // Sorted on fieldname and observationdateticks before the rows are
                                // walked.
                                DataTable datatable = DataTable_Helper.ToNaturalNumericOrder2(dt, "fieldname", "observationdateticks", true);
                                if (datatable != null && datatable.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in datatable.Rows)
                                    {
                                        // Despite the plural name, this holds a single parsed ID
                                        // per row.
                                        Guid vrZoneObservationIDs = new Guid(dr["vrzoneobservationid"].ToString());

                                        // Keeps the first occurrence only, preserving the sorted
                                        // order.
                                        if (!VRZoneObservationIDs.Contains(vrZoneObservationIDs))
                                        {
                                            VRZoneObservationIDs.Add(vrZoneObservationIDs);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return VRZoneObservationIDs;
        }

        /// <summary>
        /// Returns a FarmContact for every non-deleted farmcontacts row of this farm, in the order
        /// the rows come back, since no ORDER BY or re-sort is applied. No matches give an empty
        /// list.
        /// </summary>
        public static List<FarmContact> FarmContacts(this Farm_Desktop farm)
        {
            List<FarmContact> farmcontacts = new List<FarmContact>();

            string queryString = "SELECT * FROM farmcontacts WHERE farmid=@farmid and deleted = 0";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow df in dt.Rows)
                                    {
                                        // A direct cast, so the column must already come back as a
                                        // Guid; a value stored in another form throws
                                        // InvalidCastException rather than being parsed.
                                        Guid FarmContactID = (Guid)df["farmcontactid"];
                                        // Each FarmContact is constructed from DBInfo and the ID
                                        // while the lock and this connection are still held.
                                        farmcontacts.Add(new FarmContact(farm.DBInfo, FarmContactID));
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            return farmcontacts;
        }

        /// <summary>
        /// Looks up the single non-deleted link between this farm and the given contact and returns
        /// it as a FarmContact, or null when none exists. A null contact throws
        /// NullReferenceException when ContactID is read.
        /// </summary>
        public static FarmContact FarmContactsForContact(this Farm_Desktop farm, Contact contact)
        {
            FarmContact farmcontact = null;

            string queryString = "SELECT * FROM farmcontacts WHERE farmid=@farmid and contactid=@contactid and deleted = 0";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        // The contact's ID is the second filter, so only rows for this farm and
                        // this contact match.
                        cmd.Parameters.AddWithValue("@contactid", contact.ContactID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // Every matching row overwrites farmcontact, so if several
                                    // rows match, the one last in table order is returned; with
                                    // none, the null set above is kept.
                                    foreach (DataRow df in dt.Rows)
                                    {
                                        Guid FarmContactID = (Guid)df["farmcontactid"];
                                        farmcontact =  new FarmContact(farm.DBInfo, FarmContactID);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return farmcontact;
        }

        /// <summary>
        /// Returns FarmContacts of this farm whose contact belongs to the given company, found by
        /// joining farmcontacts to contacts on contactid.
        /// </summary>
        public static List<FarmContact> FarmContactsForCompany(this Farm_Desktop farm, Company company)
        {
            List<FarmContact> farmcontacts = new List<FarmContact>();

            // IDs are gathered first so the FarmContact objects can be built after the lock is
            // released and the connection closed.
            List<Guid> farmcontactids = new List<Guid>();

            // Only farmcontacts.deleted is checked; the joined contacts row is matched on
            // companyid alone.
            string queryString = "SELECT farmcontacts.farmcontactid FROM farmcontacts INNER JOIN contacts ON farmcontacts.contactid = contacts.contactid WHERE farmid=@farmid and farmcontacts.deleted = 0 and contacts.companyid=@companyid";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        // A null company throws NullReferenceException when CompanyID is read.
                        cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow df in dt.Rows)
                                    {
                                        Guid FarmContactID = (Guid)df["farmcontactid"];
                                        // The order of IDs is the order the rows come back, since
                                        // the query has no ORDER BY.
                                        farmcontactids.Add(FarmContactID);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            // Objects are constructed outside the lock, one per collected ID, keeping the
            // collected order.
            foreach (Guid id in farmcontactids)
            {
                farmcontacts.Add(new FarmContact(farm.DBInfo, id));
            }

            return farmcontacts;
        }

        /// <summary>
        /// Returns up to 50 non-deleted spray reports of this farm with status 2 or higher, newest
        /// sprayreportdate first.
        /// </summary>
        public static List<SprayReport> SprayReports_Last50Released(this Farm_Desktop farm)
        {
            List<SprayReport> reports = new List<SprayReport>();

            // The query has no LIMIT, so every matching row is loaded into the DataTable and the
            // cap is applied while reading rows.
            string queryString = "SELECT * FROM sprayreports WHERE farmid=@farmid and deleted = 0 and status >= 2 ORDER BY sprayreportdate DESC;";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // i counts reports added; the break after the 50th caps the
                                    // result, for example 73 matching rows give 50 reports and 12
                                    // rows give all 12.
                                    int i = 0;
                                    foreach (DataRow df in dt.Rows)
                                    {
                                        // A direct Guid cast; the column must come back typed as a
                                        // Guid.
                                        Guid sprayReportid = (Guid)df["sprayreportid"];
                                        // Each SprayReport is constructed inside the lock while
                                        // the connection is open.
                                        reports.Add(new SprayReport(farm.DBInfo, sprayReportid));
                                        i++;
                                        if (i >= 50)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return reports;
        }

        /// <summary>
        /// Returns lightweight stubs for active, non-deleted crop plantings of the given crop year,
        /// on non-deleted fields that have an active, non-deleted farmfieldsettings row for this
        /// farm.
        /// </summary>
        public static List<CropPlanting_Stub> GetCropPlantingStubsForCropYear(this Farm_Desktop farm, int CropYear, bool includeCropPlantingsForOtherFarms)
        {
            List<CropPlanting_Stub> CropPlantingStubs = new List<CropPlanting_Stub>();

            // The default query also requires cropplantings.farmid to be this farm.
            string queryString = @"SELECT Cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid INNER JOIN farmfieldsettings ON farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.active=1 and farmfieldsettings.deleted=0 WHERE (((cropplantings.farmid)=@farmid) AND ((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and cropplantings.active=1);";

            // With the flag set, the farm check on the planting row is dropped, so plantings owned
            // by other farms are included as long as their field is linked to this farm through
            // farmfieldsettings; @farmid is still used in that join.
            if (includeCropPlantingsForOtherFarms)
            {
                queryString = @"SELECT Cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid INNER JOIN farmfieldsettings ON farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.active=1 and farmfieldsettings.deleted=0 WHERE (((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and cropplantings.active=1);";
            }

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        // The crop year is matched exactly, so a year with no plantings gives an
                        // empty list.
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);

                                // Sorted by field name only, through the single-key helper.
                                DataTable datatable = DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname");
                                if (datatable != null && datatable.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in datatable.Rows)
                                    {
                                        string plantingdescription = dr["plantingdescription"].ToString();
                                        string fieldname = dr["fieldname"].ToString();
                                        // fieldid and cropplantingid are cast directly, so both
                                        // must come back as Guid values.
                                        Guid fieldid = (Guid)dr["fieldid"];
                                        Guid cropplantingid = (Guid)dr["cropplantingid"];

                                        // A full CropPlanting is built per row just to produce the
                                        // crops-planted text for the stub, and this happens inside
                                        // the lock.
                                        CropPlanting cropPlanting = new CropPlanting(farm.DBInfo, cropplantingid);
                                        // The stub gets the CropYear argument rather than the
                                        // row's cropyear column; the WHERE clause makes them
                                        // equal.
                                        CropPlanting_Stub stub = new CropPlanting_Stub(cropplantingid, plantingdescription, fieldname, fieldid, CropPlantingManager.CropsPlantedString(cropPlanting), CropYear);

                                        CropPlantingStubs.Add(stub);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return CropPlantingStubs;
        }

        /// <summary>
        /// Returns summary rows with field and acreage data for the crop year. Each summary is then
        /// enriched with crop, variety and date data from a full CropPlanting.
        /// </summary>
        public static List<CropPlanting_Summary> GetCropPlantingSummariesForCropYear(this Farm_Desktop farm, int CropYear)
        {
            List<CropPlanting_Summary> CropPlantingSummaries = new List<CropPlanting_Summary>();

            // The farm filter is farmfieldsettings.farmid, not cropplantings.farmid, so any active
            // planting on a field linked to this farm is included whichever farm owns the
            // planting. The SQL orders by cropyear then fieldname, and the helper re-sorts
            // afterwards.
            string queryString = @"SELECT cropplantings.farmid, cropplantings.cropplantingid, cropplantings.cropyear, fields.fieldname, 
                            cropplantings.fieldid, fields.landlocation, fields.acresnominal, fields.acresgps, cropplantings.deleted, 
                            cropplantings.plantingdescription, cropplantings.acres, fields.deleted, fields.acresunit FROM ((cropplantings 
                            INNER JOIN fields ON cropplantings.fieldid = fields.fieldid)) 
                            INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.active=1 and farmfieldsettings.deleted=0 
                            WHERE (((farmfieldsettings.farmid)=@farmid) AND ((cropplantings.deleted)=0) 
                            AND ((fields.deleted)=0) AND (cropplantings.cropyear=@cropyear) and cropplantings.active=1) 
                            ORDER BY cropplantings.cropyear DESC , fields.fieldname;";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);

                                // Only null is checked here; an empty table simply yields no
                                // summaries.
                                DataTable datatable = DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname");
                                if (datatable != null)
                                {
                                    foreach (DataRow dr in datatable.Rows)
                                    {
                                        CropPlanting_Summary cropplanting = new CropPlanting_Summary();
                                        cropplanting.PlantingDescription = dr["plantingdescription"].ToString();
                                        cropplanting.FieldName = dr["fieldname"].ToString();
                                        cropplanting.FieldID = new Guid(dr["fieldid"].ToString());
                                        cropplanting.LandLocation = dr["landlocation"].ToString();
                                        // The acreage values are kept as strings from ToString, so
                                        // a NULL cell becomes an empty string rather than zero.
                                        cropplanting.AcresNominal = dr["acresnominal"].ToString();
                                        cropplanting.AcresGPS = dr["acresgps"].ToString();
                                        cropplanting.Acres = dr["acres"].ToString();
                                        cropplanting.CropPlantingID = new Guid(dr["cropplantingid"].ToString());
                                        // An empty unit falls back to "acres"; for example, a NULL
                                        // acresunit gives DBNull, whose ToString is empty, so
                                        // "acres" is stored.
                                        cropplanting.AcresUnit = dr["acresunit"].ToString() == "" ? "acres" : dr["acresunit"].ToString();

                                        CropPlantingSummaries.Add(cropplanting);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            // The second pass runs after the lock is released and the connection closed, building
            // one CropPlanting per summary.
            foreach (CropPlanting_Summary cropplanting in CropPlantingSummaries)
            {
                CropPlanting cropP = new CropPlanting(farm.DBInfo, cropplanting.CropPlantingID);
                // The current-crop text comes from the planting's crops and varieties string.
                cropplanting.CurrentCrop = cropP.CropsAndVarietiesPlantedString();

                // Start and end dates are copied from the full planting object, not from the
                // query.
                cropplanting.StartDate = cropP.StartDate;

                cropplanting.EndDate = cropP.EndDate;
            }

            return CropPlantingSummaries;
        }

        /// <summary>
        /// Returns full CropPlanting objects for active, non-deleted plantings of the crop year on
        /// this farm's active, non-deleted linked fields.
        /// </summary>
        public static List<CropPlanting> GetCropPlantingsForCropYear(this Farm_Desktop farm, int CropYear)
        {
            List<CropPlanting> cropPlantings = new List<CropPlanting>();

            // As in the summary query, farm membership comes only from the farmfieldsettings join,
            // so plantings owned by other farms on linked fields are included.
            string queryString = @"SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 WHERE (((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantings.active=1));";

            // IDs are collected under the lock, and the objects are built once it is released.
            List<Guid> cropPlantingids = new List<Guid>();

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);

                                // Field-name ordering from the helper decides the order of the
                                // returned plantings.
                                DataTable datatable = DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname");
                                if (datatable != null && datatable.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in datatable.Rows)
                                    {
                                        // A direct Guid cast; the column must come back as a Guid
                                        // value.
                                        Guid id = (Guid)dr["cropplantingid"];
                                        cropPlantingids.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            // One CropPlanting is constructed per collected ID, in the sorted order.
            foreach (Guid id in cropPlantingids)
            {
                cropPlantings.Add(new CropPlanting(farm.DBInfo, id));
            }

            return cropPlantings;
        }
    }
}
