/*
 * Extension methods on Field read the records tied to one field from its SQLite database and turn
 * them into domain objects: maps, observations, soil and tissue tests, crop plantings, sample
 * names, work orders, prescriptions and file sync topics. Most readers follow the same steps. They
 * open a new connection from field.DBInfo.ConnectionString, run one parameterized query filtered
 * by the field's ID and by deleted=0, and fill a DataTable. They then either load objects straight
 * from the rows or collect IDs and build each object by ID. Many methods hold a lock on
 * typeof(DatabaseLocker) around the connection, so they run one at a time with any other code
 * locking that object; the rest read without it. Higher-level helpers combine the readers, such as
 * GetAllMaps over FieldMaps and WeedObservations, the crop-year strings over CropPlantingsForYear,
 * and the NPKS totals over VariableRatePrescriptions. AddCropPlanting, the Add...Job methods and
 * UpdateCropPlantingAcres write through Save.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.Field.FieldRegion;
using CropRecordsPCL.Models.FieldWorkOrder;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.NutrientPPM;
using LandMapRLibrary;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;

#nullable enable

namespace CropRecordsClientDB
{
    /// <summary>
    /// The class holds no fields. Every method receives the Field, or the DBInfo and field list,
    /// that it works on, so the methods can be called in any order and share nothing between calls.
    /// </summary>
    public static class FieldManager
    {
        /// <summary>
        /// Merges the field's map files and the map files attached to its weed observations into
        /// one list of FieldOrWODMap entries. Each call runs the FieldMaps and WeedObservations
        /// queries, and then constructs one object per row through those readers.
        /// </summary>
        public static List <FieldOrWODMap> GetAllMaps(this Field field)
        {
            List<FieldOrWODMap> returnValue = new List<FieldOrWODMap>();
            //  first get all map objects
            var maps = field.FieldMaps();
            foreach (FieldMap m in maps)
            {
                // A map whose FileReferenceID is Guid.Empty gets no entry, so a field with three
                // maps of which one has no file yields two field map entries. The weed observation
                // loop below applies the same test to FieldMapFileReferenceID.
                if (m.FileReferenceID != Guid.Empty)
                {
                    FieldOrWODMap iom = new FieldOrWODMap();
                    iom.MapDate = m.DateCreated;
                    iom.MapFileReferenceID = m.FileReferenceID;
                    // MapType tells the two kinds of entry apart. Only one of FieldMapID or
                    // WeedObservationID is set on each entry, matching its MapType.
                    iom.MapType = "Field Map";
                    iom.FieldMapID = m.FieldMapID;

                    returnValue.Add(iom);
                }
            }

            //  now get all weed observations
            var weedobs = field.WeedObservations();
            foreach (WeedObservation weedOb in weedobs)
            {
                if (weedOb.FieldMapFileReferenceID != Guid.Empty)
                {
                    FieldOrWODMap iom = new FieldOrWODMap();
                    // A weed observation entry takes its date from ObservationDate, while a field
                    // map entry takes DateCreated. Both fill the same MapDate slot that the sort
                    // below can compare.
                    iom.MapDate = weedOb.ObservationDate;
                    iom.MapFileReferenceID = weedOb.FieldMapFileReferenceID;
                    iom.MapType = "Weed Observation";
                    iom.WeedObservationID = weedOb.WeedObservationID;
                    returnValue.Add(iom);
                }
            }
            // The final order comes from FieldOrWODMap's own comparison through List.Sort, not
            // from the newest-first order of the two queries. This means entries from both sources
            // are interleaved by that comparison rather than grouped by kind.
            returnValue.Sort();
            return returnValue;
        }

        //  returns the first field map that has a file reference, or null
        public static FieldMap GetMostRecentFieldMap(this Field field)
        {
            FieldMap retval = null;
            // FieldMaps returns maps newest datecreated first. The first map with a file reference
            // is therefore the newest map that has a file, and older maps with files are never
            // reached.
            foreach (FieldMap m in field.FieldMaps())
            {
                // A newer map without a file is passed over in favour of an older one with a file.
                // The result is null when the field has maps but none carries a file reference.
                if (m.FileReferenceID != Guid.Empty)
                {
                    retval = m;
                    break;
                }
            }
            return retval;
        }

        //  returns null if there are no field maps
        public static FieldMap MostRecentFieldMap(this Field field)
        {
            FieldMap retval = null;

            // Row 0 of this newest-first query is the latest non-deleted map whether or not it has
            // a file reference. This differs from GetMostRecentFieldMap, which skips maps without
            // one.
            const string query = "SELECT * FROM fieldmaps WHERE fieldid=@fieldid and deleted=0 ORDER By datecreated DESC";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();
                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        // The SRSQLiteDataAdapter used across this class takes the command plus
                        // the field's TimingLogger. Fill runs the query and copies all matching
                        // rows into myTable.
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                // Only the ID is taken from the row. The direct cast expects
                                // fieldmapid to come back boxed as a Guid, and the FieldMap is
                                // then constructed from that ID with the same DBInfo.
                                Guid fieldMapID = (Guid)myTable.Rows[0]["fieldmapid"];
                                retval = new FieldMap(field.DBInfo, fieldMapID);
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return retval;
        }

        /// <summary>
        /// Returns the texture of the newest soil test for one field area whose texture is not
        /// empty, or an empty string when none has one. Because the query filters on texture != '',
        /// an older non-empty texture wins over newer blank ones: a newer test with '' and an older
        /// one with 'Loam' give 'Loam'.
        /// </summary>
        public static string GetMostRecentTextureForFieldArea(this Field field, Guid  SoilTestFieldAreaID)
        {
            string retval = "";

            const string query = "SELECT texture FROM soiltests WHERE ((soiltests.fieldid=@fieldid)" +
            " AND (soiltests.soiltestfieldareaid=@soiltestfieldareaid) AND (soiltests.deleted=0)) AND (soiltests.texture != '') ORDER BY soiltests.reportdate DESC;";

            // Locking the DatabaseLocker type object serializes this whole read, connection open
            // to close, with every other block that locks the same object. Several methods in this
            // class do so.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();
                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                        myCommand.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    // Only row 0 is read. The ORDER BY reportdate DESC makes it
                                    // the latest test that has a texture.
                                    retval = myTable.Rows[0]["texture"].ToString();
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the field's tissue tests that are not attached to any non-deleted tissue test
        /// report, as constructed TissueTest objects. An empty field ID gives an empty list without
        /// opening a connection.
        /// </summary>
        public static List<TissueTest> GetNewTissueTests(this Field field)
        {
            List<TissueTest> retval = new List<TissueTest>();

            List<Guid> tissueTestIDs = new List<Guid>();
            if (field.FieldID != Guid.Empty)
            {
                // The LEFT JOIN with IS NULL keeps only tests that have no live report link.
                // Deleted links are excluded in the ON clause, so a test whose only link was
                // deleted counts as new again. GROUP BY returns each tissuetestid once even if the
                // join matched several rows.
                const string  query = "SELECT tissuetests.tissuetestid "+
                    "FROM tissuetests" +
                    " LEFT JOIN tissuetestreporttissuetests ON tissuetests.tissuetestid=tissuetestreporttissuetests.tissuetestid and tissuetestreporttissuetests.deleted=0" +
                    " WHERE tissuetests.fieldid=@fieldid and tissuetests.deleted=0 and tissuetestreporttissuetests.tissuetestreporttissuetestid IS NULL " +
                    "GROUP BY tissuetests.tissuetestid";


                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (System.Data.DataTable myTable = new System.Data.DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        // The ID is parsed from the column's text form rather than
                                        // cast, so the same code reads it whether the provider
                                        // returns a Guid or its string.
                                        Guid tid = new Guid(myRow["tissuetestid"].ToString());
                                        tissueTestIDs.Add(tid);
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }

                // The TissueTest objects are created only after the IDs are collected and the
                // connection is closed. Whatever the constructor does therefore runs outside this
                // method's connection.
                foreach (Guid id in tissueTestIDs)
                {
                    var ahcAnalysis = new TissueTest(field.DBInfo, id);
                    retval.Add(ahcAnalysis);
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the field's spray work orders, newest workorderdate first. The field is matched
        /// through each work order's crop planting, so a work order appears only while that crop
        /// planting is also not deleted.
        /// </summary>
        public static List<FieldWorkOrder> SprayWorkOrders(this Field field)
        {
            List<FieldWorkOrder> returnValue = new List<FieldWorkOrder>();

            List<Guid> fieldWorkOrderIDs = new List<Guid>();
            const string query = "SELECT fieldworkorderid FROM fieldworkorders inner join cropplantings on fieldworkorders.cropplantingid = cropplantings.cropplantingid WHERE cropplantings.fieldid=@fieldid and cropplantings.deleted=0 and fieldworkorders.deleted=0 and fieldworkorders.issprayworkorder=1 ORDER BY workorderdate DESC;";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    // The direct cast expects fieldworkorderid boxed as a Guid.
                                    // IDs are gathered first and turned into FieldWorkOrder
                                    // objects after the connection closes.
                                    Guid id = (Guid)myRow["fieldworkorderid"];
                                    fieldWorkOrderIDs.Add(id);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            foreach (Guid id in fieldWorkOrderIDs)
            {
                FieldWorkOrder d_fwo = new FieldWorkOrder(field.DBInfo, id);
                returnValue.Add(d_fwo);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the field's non-deleted weed observations, newest observationdate first;
        /// GetAllMaps reads its weed observation maps from this list. It uses a two-phase read: IDs
        /// are gathered while the connection is open, and each WeedObservation is built from its ID
        /// once the connection is closed.
        /// </summary>
        public static List<WeedObservation> WeedObservations(this Field field)
        {
            List<Guid> weedObsIDs = new List<Guid>();
            List<WeedObservation> returnValue = new List<WeedObservation>();

            const string query = "SELECT weedobservations.weedobservationid, weedobservations.observationdate FROM weedobservations WHERE ((weedobservations.fieldid=@fieldid) AND (weedobservations.deleted=0)) ORDER BY weedobservations.observationdate DESC;";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    Guid id = (Guid)myRow["weedobservationid"];
                                    weedObsIDs.Add(id);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            // Construction by ID happens after myConnection.Close(), so each observation's own
            // loading does not run inside this query's connection.
            foreach (Guid id in weedObsIDs)
            {
                WeedObservation d_wo = new WeedObservation(field.DBInfo, id);
                returnValue.Add(d_wo);
            }
            return returnValue;

        }
        /// <summary>
        /// Same two-phase read as WeedObservations, for plant stand observations. Rows are ordered
        /// by the observationdateticks column descending, and the returned list keeps that order.
        /// </summary>
        public static List<PlantStandObservation> PlantStandObservations(this Field field)
        {
            List<Guid> plantstandObsIDs = new List<Guid>();
            List<PlantStandObservation> returnValue = new List<PlantStandObservation>();

            const string query = "SELECT plantstandobservations.plantstandobservationid, plantstandobservations.observationdateticks FROM plantstandobservations WHERE ((plantstandobservations.fieldid=@fieldid) AND (plantstandobservations.deleted=0)) ORDER BY plantstandobservations.observationdateticks DESC;";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    Guid id = (Guid)myRow["plantstandobservationid"];
                                    plantstandObsIDs.Add(id);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            foreach (Guid id in plantstandObsIDs)
            {
                PlantStandObservation d_wo = new PlantStandObservation(field.DBInfo, id);
                returnValue.Add(d_wo);
            }
            return returnValue;

        }
        /// <summary>
        /// Same two-phase read for VR zone observations, ordered by observationdateticks
        /// descending. The ID list keeps its local name plantstandObsIDs but holds
        /// vrzoneobservationid values.
        /// </summary>
        public static List<VRZoneObservation> VRZoneObservations(this Field field)
        {
            List<Guid> plantstandObsIDs = new List<Guid>();
            List<VRZoneObservation> returnValue = new List<VRZoneObservation>();

            const string query = "SELECT vrzoneobservations.vrzoneobservationid, vrzoneobservations.observationdateticks FROM vrzoneobservations WHERE ((vrzoneobservations.fieldid=@fieldid) AND (vrzoneobservations.deleted=0)) ORDER BY vrzoneobservations.observationdateticks DESC;";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    Guid id = (Guid)myRow["vrzoneobservationid"];
                                    plantstandObsIDs.Add(id);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            foreach (Guid id in plantstandObsIDs)
            {
                VRZoneObservation d_wo = new VRZoneObservation(field.DBInfo, id);
                returnValue.Add(d_wo);
            }
            return returnValue;

        }
        /// <summary>
        /// Returns SwatMap objects for the field's non-deleted swat map rows, newest
        /// datecreatedticks first. Any exception from the connection, the query or a SwatMap
        /// constructor is caught and discarded. The caller then receives the list as far as it had
        /// been built, possibly empty, and never sees the error.
        /// </summary>
        public static List<SwatMap> SwatMapObservationLists(this Field field, bool includeObsolete)
        {
            List<Guid> swatMapObsIDs = new List<Guid>();
            List<SwatMap> returnValue = new List<SwatMap>();

            try
            {
                string query = "SELECT * FROM swatmaps WHERE ((fieldid=@fieldid) and (deleted = 0)) order by datecreatedticks desc;";

                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        // The ID is parsed from text, so both Guid and string
                                        // column values produce the same Guid.
                                        Guid id = new Guid(myRow["swatmapid"].ToString());
                                        swatMapObsIDs.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
                // SwatMap objects are built only after the connection is closed. A failure while
                // building one still lands in the empty catch and leaves the earlier maps in the
                // returned list.
                foreach (Guid id in swatMapObsIDs)
                {
                    returnValue.Add(new SwatMap(field.DBInfo, id));
                }
            }
            catch (Exception) { }
            return returnValue;
        }
        /// <summary>
        /// Bay map counterpart of SwatMapObservationLists, with the same newest-first order and the
        /// same handling of exceptions. An error at any step returns the maps built so far instead
        /// of throwing.
        /// </summary>
        public static List<BayMap> BayMapObservationLists(this Field field, bool includeObsolete)
        {
            List<BayMap> returnValue = new List<BayMap>();
            List<Guid> bayMapObsIDs = new List<Guid>();
            try
            {
                string query = "SELECT * FROM baymaps WHERE ((fieldid=@fieldid) and (deleted = 0)) order by datecreatedticks desc;";
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        Guid id = new Guid(myRow["baymapid"].ToString());
                                        bayMapObsIDs.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
                foreach (Guid id in bayMapObsIDs)
                {
                    returnValue.Add(new BayMap(field.DBInfo, id));
                }
            }
            catch (Exception) { }

            return returnValue;
        }

        /// <summary>
        /// Returns the IDs of the field's non-deleted soil tests whose reportdate lies in the
        /// range, both ends included. The comparison is on raw ticks, so an EndDate at midnight of
        /// the last day leaves out a test stamped at 10:00 that day. An empty field ID returns an
        /// empty list.
        /// </summary>
        public static List<Guid> GetSoilTestIdsForDateRange(this Field field, DateRange dateRange)
        {
            var returnValue = new List<Guid>();

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT soiltestid FROM soiltests WHERE fieldid=@fieldid AND reportdate >= @startdate AND reportdate <= @enddate AND deleted = 0";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                            // Both bounds are bound as DateTime.Ticks, the same form in which this
                            // class reads reportdate back through new DateTime(ticks).
                            myCommand.Parameters.AddWithValue("@startdate", dateRange.StartDate.Ticks);
                            myCommand.Parameters.AddWithValue("@enddate", dateRange.EndDate.Ticks);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            // The IDs come back in whatever order SQLite yields
                                            // them, because the query has no ORDER BY.
                                            returnValue.Add(new Guid(myRow["soiltestid"].ToString()));
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Returns each distinct reportdate of the field's non-deleted soil tests as a UTC
        /// DateTime. Two tests with the same stored tick value give one date. The query has no
        /// ORDER BY, so callers cannot rely on the order.
        /// </summary>
        public static List<DateTime> GetSoilTestReportDates(this Field field)
        {
            var returnValue = new List<DateTime>();

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT DISTINCT reportdate FROM soiltests WHERE fieldid=@fieldid AND deleted = 0";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            // The unboxing cast expects reportdate to come back as
                                            // a 64-bit integer. The ticks are labelled
                                            // DateTimeKind.Utc as they are, with no time zone
                                            // conversion.
                                            returnValue.Add(new DateTime((long)myRow["reportdate"], DateTimeKind.Utc));
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Tissue test counterpart of GetSoilTestIdsForDateRange. It uses the same inclusive tick
        /// bounds, the same early return for an empty field ID, and no ordering of the returned
        /// IDs.
        /// </summary>
        public static List<Guid> GetTissueTestIdsForDateRange(this Field field, DateRange dateRange)
        {
            var returnValue = new List<Guid>();

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT tissuetestid FROM tissuetests WHERE fieldid=@fieldid AND reportdate >= @startdate AND reportdate <= @enddate AND deleted = 0";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                            myCommand.Parameters.AddWithValue("@startdate", dateRange.StartDate.Ticks);
                            myCommand.Parameters.AddWithValue("@enddate", dateRange.EndDate.Ticks);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if ((myTable != null) && (myTable.Rows.Count > 0))
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            returnValue.Add(new Guid(myRow["tissuetestid"].ToString()));
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Tissue test counterpart of GetSoilTestReportDates. It returns distinct reportdate ticks
        /// as UTC DateTimes in no set order, and an empty list when the field ID is empty.
        /// </summary>
        public static List<DateTime> GetTissueTestReportDates(this Field field)
        {
            var returnValue = new List<DateTime>();

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT DISTINCT reportdate FROM tissuetests WHERE fieldid=@fieldid AND deleted = 0";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if ((myTable != null) && (myTable.Rows.Count > 0))
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            returnValue.Add(new DateTime((long)myRow["reportdate"], DateTimeKind.Utc));
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the file reference of the newest weed observation map for the field, or
        /// Guid.Empty when none has one. Observations are matched through their crop planting's
        /// fieldid rather than the fieldid column that WeedObservations filters on.
        /// </summary>
        public static Guid GetMostRecentWeedObservationMap(this Field field)
        {
            Guid returnValue = Guid.Empty;

            const string query = "SELECT weedobservations.fieldmapfilereferenceid, weedobservations.observationdate FROM weedobservations INNER JOIN cropplantings on weedobservations.cropplantingid = cropplantings.cropplantingid WHERE ((cropplantings.fieldid=@fieldid) and (weedobservations.deleted=0) and (weedobservations.fieldmapfilereferenceid<>@emptyfieldmapfilereferenceid)) ORDER BY weedobservations.observationdate DESC;";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                    // Guid.Empty is bound as a parameter, so the <> test compares it in the same
                    // stored form as real references. This drops observations with no map file.
                    myCommand.Parameters.AddWithValue("@emptyfieldmapfilereferenceid", Guid.Empty);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                // Row 0 is the latest observation by observationdate. Its
                                // fieldmapfilereferenceid is cast directly to Guid.
                                returnValue = (Guid)myTable.Rows[0]["fieldmapfilereferenceid"];
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Creates, saves and returns a crop planting on this field for the given farm and
        /// description. Its start and end dates span the whole calendar CropYear, from January 1 to
        /// December 31.
        /// </summary>
        public static CropPlanting AddCropPlanting(this Field field, Guid FarmID,
            int CropYear, string PlantingDescription, double Acres)
        {
            var myPlanting = new CropPlanting(field.DBInfo);

            myPlanting.FieldID = field.FieldID;
            myPlanting.FarmID = FarmID;
            myPlanting.PlantingDescription = PlantingDescription;
            myPlanting.CropYear = CropYear;
            myPlanting.StartDate = new DateOnly(CropYear, 1, 1);
            myPlanting.EndDate = new DateOnly(CropYear, 12, 31);
            // A negative Acres, or one equal to the field's nominal acres, links the planting's
            // acres to the field. With AcresNominal 160, passing -1 or 160 stores 160 with
            // AcresLinkedToField true, while 80 stores 80 unlinked. Linked plantings are the ones
            // UpdateCropPlantingAcres later resets to the field's acres.
            if (Acres < 0 || Acres == Convert.ToDouble(field.AcresNominal))
            {
                myPlanting.Acres = Convert.ToDouble(field.AcresNominal);
                myPlanting.AcresLinkedToField = true;
            }
            else
            {
                myPlanting.Acres = Acres;
                myPlanting.AcresLinkedToField = false;
            }

            // Save runs before the planting is returned, so the caller receives a persisted
            // object.
            myPlanting.Save();
            return myPlanting;
        }
        /// <summary>
        /// Counts the field's active, non-deleted crop plantings by filling every column of every
        /// matching row and taking Rows.Count. It returns 0 when there are none.
        /// </summary>
        public static int CropPlantingsCount(this Field field)
        {
            int returnValue = 0;

            const string query = "SELECT * FROM cropplantings WHERE fieldid=@fieldid and (deleted = 0) and active=1";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if (myTable != null) { returnValue = myTable.Rows.Count; }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the nitrate figure for the newest non-deleted topsoil test whose usefornyear
        /// equals NYear, as computed by NutrientWeightPerAcreCalculator. It returns an empty string
        /// when no topsoil row matches.
        /// </summary>
        public static string N_ForYear(this Field field, string NYear)
        {
            string returnValue = "";

            // NYear is bound as text, so it has to match the stored usefornyear value exactly as
            // compared by SQLite.
            const string query = "SELECT no3, no3_0_6, sampledepth FROM soiltests WHERE deleted=0 and usefornyear=@usefornyear and fieldid=@fieldid ORDER BY reportdate DESC";
            lock (typeof(DatabaseLocker))
            {

                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                        myCommand.Parameters.AddWithValue("@usefornyear", NYear); {
                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            // Rows come newest reportdate first and subsoil rows
                                            // are skipped. The first row that passes
                                            // IsTopSoilSampleDepth decides the result, and the
                                            // loop then stops.
                                            if (SoilTestHelper.IsTopSoilSampleDepth(myRow["sampledepth"].ToString()))
                                            {
                                                string no3 = myRow["no3"].ToString();
                                                string no3_0_6 = myRow["no3_0_6"].ToString();
                                                var (depth_top, depth_bottom) = SoilTestHelper.GetSampleDepthInInches(myRow["sampledepth"].ToString(), 8, 24);
                                                // The no3 and no3_0_6 columns go to the calculator
                                                // as text, together with the depth pair parsed from
                                                // sampledepth. Its string result is returned
                                                // unchanged.
                                                returnValue = NutrientWeightPerAcreCalculator.GetNutrientInPounds(no3, no3_0_6, depth_top, depth_bottom);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Calculate the total N value from the first row of the table, including subsoil values. Returns 0 if the topsoil N is not a positive number.
        /// </summary>
        /// <param name="dt1">Soil test rows.</param>
        /// <returns></returns>
        private static double GetNTotal(DataTable dt1)
        {
            // Only the first row of dt1 is read, so the caller puts the wanted test first. An
            // empty table makes Rows[0] throw.
            double retval = 0;
            DataRow row = dt1.Rows[0];
            string no3 = row["no3"].ToString();
            string no3_0_6 = row["no3_0_6"].ToString();

            //  if subsoil values are present, consider them too

            string no3subsoil = row["no3subsoil"].ToString();
            string no3_6_24 = row["no3_6_24"].ToString();

            var (depth_top, depth_bottom) = SoilTestHelper.GetSampleDepthInInches(row["sampledepth"].ToString(), 8, 24);

            string nTotal = NutrientWeightPerAcreCalculator.GetNutrientInPounds(no3, no3_0_6, depth_top, depth_bottom);
            // The subsoil call starts at the depth_bottom where the topsoil call ends and uses 24
            // as its other depth. This way the two layers are computed over adjoining spans.
            string nSubSoil = NutrientWeightPerAcreCalculator.GetNutrientInPounds(no3subsoil, no3_6_24, depth_bottom, 24);

            // The subsoil figure is added only when the topsoil figure passes IsPositiveDecimal.
            // TryParse leaves 0 for text it cannot parse, so nTotal '40' with nSubSoil '' gives
            // 40, and '40' with '15' gives 55.
            if (ConvertNumbers.IsPositiveDecimal(nTotal))
            {
                double nConverted = 0;
                double.TryParse(nTotal, out nConverted);
                double nSubSoilConverted = 0;
                double.TryParse(nSubSoil, out nSubSoilConverted);
                retval = nConverted + nSubSoilConverted;
            }

            return retval;
        }



        /// <summary>
        /// Returns the field's non-deleted topsoil tests, newest first. Each test is loaded
        /// straight from its query row through LoadFromDataRow rather than read again by ID.
        /// Subsoil rows are left out.
        /// </summary>
        public static List<SoilTest> SoilTests(this Field field)
        {
            var returnValue = new List<SoilTest>();

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT * FROM soiltests WHERE fieldid=@fieldid and deleted = 0 ORDER BY reportdate Desc";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            if (SoilTestHelper.IsTopSoilSampleDepth(myRow["sampledepth"].ToString()))
                                            {
                                                Guid id = new Guid(myRow["soiltestid"].ToString());
                                                SoilTest s = new SoilTest(field.DBInfo);
                                                s.LoadFromDataRow(myRow);
                                                returnValue.Add(s);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Finds the newest non-deleted topsoil test for the field and loads it by ID. It returns
        /// null when the field ID is empty, when there are no tests, or when no row passes the
        /// topsoil check.
        /// </summary>
        public static SoilTest? MostRecentSoilTest(this Field field, bool includeVRMR)
        {

            Guid id = Guid.Empty;


            if (field.FieldID != Guid.Empty)
            {
                string query = "SELECT soiltestid, sampledepth FROM soiltests WHERE fieldid=@fieldid and deleted = 0 ORDER BY reportdate Desc";
                // Excluding VRMR imports swaps in a query with an importtype filter. Both queries
                // return rows newest reportdate first.
                if (!includeVRMR)
                {
                    query = "SELECT soiltestid, sampledepth FROM soiltests WHERE fieldid=@fieldid and deleted = 0 and importtype!='VRMR' ORDER BY reportdate Desc";
                }

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            // Only soiltestid and sampledepth are fetched, and the
                                            // loop stops at the first topsoil row. The full record
                                            // is read just once, by the SoilTest constructor after
                                            // the lock is released.
                                            if (SoilTestHelper.IsTopSoilSampleDepth(myRow["sampledepth"].ToString()))
                                            {
                                                id = (Guid)myRow["soiltestid"];
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            SoilTest returnValue = null;
            if (id != Guid.Empty)
            {
                returnValue = new SoilTest(field.DBInfo, id);
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the newest reportdate of the field's non-deleted soil tests as a UTC DateTime.
        /// It returns null when the field ID is empty or no test matches.
        /// </summary>
        public static DateTime? MostRecentSoilTestDate(this Field field, bool includeVRMR)
        {
            DateTime? mostRecentReportDate = null;
            if (field.FieldID != Guid.Empty)
            {
                string query = "SELECT reportdate as maxreportdate FROM soiltests WHERE fieldid=@fieldid and deleted = 0 ORDER BY reportdate Desc limit 1";
                // With VRMR included, the newest row is taken by ORDER BY with LIMIT 1, which
                // yields no rows when nothing matches. With VRMR excluded, max() is used, which
                // always yields one row whose value is NULL when nothing matches. Both shapes end
                // up as null below.
                if (!includeVRMR)
                {
                    query = "SELECT max(reportdate) as maxreportdate FROM soiltests WHERE fieldid=@fieldid and deleted = 0 and importtype!='VRMR'";
                }
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null && myTable.Rows.Count > 0)
                                    {
                                        string s = myTable.Rows[0]["maxreportdate"].ToString();
                                        // A NULL from max() reads back as DBNull, whose ToString
                                        // is empty, so it maps to null.
                                        if (s=="")
                                        {
                                            mostRecentReportDate = null;
                                        }
                                        else
                                        {
                                            // Otherwise the text is the stored tick count. It is
                                            // parsed back into a DateTime labelled UTC.
                                            Int64 ticks = Int64.Parse(s);
                                            mostRecentReportDate = new DateTime(ticks,DateTimeKind.Utc);
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return mostRecentReportDate;
        }


        /// <summary>
        /// Batch form of MostRecentSoilTestDate: it runs the same query once per field over one
        /// shared connection and command. It adds a (FieldID, date) pair for every field that gets
        /// a row back, and fields with an empty ID add nothing. With VRMR included, a field with no
        /// tests adds nothing, because LIMIT 1 returns no row. With VRMR excluded, such a field
        /// adds a pair with a null date.
        /// </summary>
        public static List<Tuple<Guid, DateTime?>> MostRecentSoilTestDates(DBInfo dbinfo, List<Field> fields,bool includeVRMR)
        {

            DateTime? mostRecentReportDate = null;
            List<Tuple<Guid, DateTime?>> retval = new List<Tuple<Guid, DateTime?>>();
            if (fields.Count > 0)
            {
                string query = "SELECT reportdate as maxreportdate FROM soiltests WHERE fieldid=@fieldid and deleted = 0 ORDER BY reportdate Desc limit 1";
                if (!includeVRMR)
                {
                    query = "SELECT max(reportdate) as maxreportdate FROM soiltests WHERE fieldid=@fieldid and deleted = 0 and importtype!='VRMR'";
                }
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(dbinfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand dbCommand = new SQLiteCommand(query, myConnection))
                        {
                            // One parameter is created and added once, and its Value is
                            // overwritten for each field below. A single command object therefore
                            // serves the whole loop.
                            SQLiteParameter sqliteParameter = dbCommand.CreateParameter();
                            sqliteParameter.ParameterName = "@fieldid";

                            dbCommand.Parameters.Add(sqliteParameter);

                            foreach (var field in fields)
                            {
                                // The value is assigned before the empty-ID check. A skipped field
                                // only leaves it set until the next field overwrites it.
                                dbCommand.Parameters[0].Value = field.FieldID;

                                if (field.FieldID != Guid.Empty)
                                {

                                    using (DataTable myTable = new DataTable())
                                    {
                                        // A new adapter and table for each field keep one field's
                                        // rows out of the next field's result. Each adapter gets
                                        // that field's own TimingLogger.
                                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(dbCommand, field.TimingLogger))
                                        {

                                            adapter.Fill(myTable);
                                            if ((myTable != null) && (myTable.Rows.Count > 0) && (myTable.Rows[0]["maxreportdate"] != null))
                                            {
 
                                                string s = myTable.Rows[0]["maxreportdate"].ToString();
                                               
                                                 if (s == "")
                                                {
                                                    mostRecentReportDate = null;
                                                }
                                                else
                                                {
                                                    Int64 ticks = Int64.Parse(s);
                                                    mostRecentReportDate = new DateTime(ticks, DateTimeKind.Utc);
                                                }
            
                                                // mostRecentReportDate is reassigned in both
                                                // branches just before this Add, so no date carries
                                                // over from an earlier field in the loop.
                                                retval.Add(new Tuple<Guid, DateTime?>(field.FieldID, mostRecentReportDate));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return retval;
        }
        /// <summary>
        /// Reads the field's non-deleted soil tests that have a non-deleted sample name and a field
        /// area, and groups them into lists keyed by field area name. The inner joins drop tests
        /// that lack either link. Within each list, tests keep the query order: newest reportdate
        /// first, then soiltestimportid. The list overload of MostRecentSoilTestForFieldAreaAtDate
        /// relies on that order.
        /// </summary>
        public static Dictionary<string, List<ISoilTest>> SoilTestByFieldArea(this Field field)
        {
            var returnValue = new Dictionary<string, List<ISoilTest>>();

            if (field.FieldID == Guid.Empty)
            {
                // An empty field ID returns the empty dictionary without opening a connection.
                return returnValue;
            }   
            
            const string query = @"SELECT stf.fieldarea, st.*, stn.samplename
FROM soiltests st
INNER JOIN soiltestsamplenames stn ON st.soiltestsamplenameid = stn.soiltestsamplenameid
INNER JOIN soiltestfieldareas stf on stf.soiltestfieldareaid = st.soiltestfieldareaid
WHERE st.fieldid=@fieldid and st.deleted = 0 and stn.deleted = 0
ORDER BY st.reportdate Desc, st.soiltestimportid;";

            // The using declarations dispose the adapter, table, command and connection at the end
            // of the lock block, in reverse order. The connection is therefore closed before the
            // lock is released.
            lock (typeof(DatabaseLocker))
            {
                using SQLiteConnection myConnection = new(field.DBInfo.ConnectionString);
                using SQLiteCommand myCommand = new(query, myConnection);
                myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                // The connection is opened after the command and its parameter are set up. Only
                // Fill needs it open.
                myConnection.Open();

                using DataTable myTable = new();
                using var adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger);
                adapter.Fill(myTable);

                foreach (DataRow myRow in myTable.Rows)
                {
                    var fieldArea = myRow["fieldarea"] as string;
                    List<ISoilTest> fieldAreaSoilTests;

                    // The first row for an area creates and registers its list, and later rows
                    // append to it. Areas 'North' and 'South' give two keys however their rows
                    // interleave.
                    if (!returnValue.TryGetValue(fieldArea, out fieldAreaSoilTests))
                    {
                        fieldAreaSoilTests = [];
                        returnValue.Add(fieldArea, fieldAreaSoilTests);
                    }

                    var soilTest = new SoilTest(field.DBInfo);
                    soilTest.LoadFromDataRow(myRow);
                    // The joined samplename is copied onto SoilTestSampleNameRaw in addition to
                    // what LoadFromDataRow fills from the row.
                    soilTest.SoilTestSampleNameRaw = myRow["samplename"].ToString();
                    fieldAreaSoilTests.Add(soilTest);
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Returns the non-deleted soil tests of one field area with their sample names, newest
        /// first and then by soiltestimportid. Unlike SoilTests, subsoil rows are kept. Tests whose
        /// sample name row is missing or deleted are dropped by the inner join.
        /// </summary>
        public static List<ISoilTest> SoilTestsForFieldArea(this Field field, Guid soilTestFieldAreaID)
        {
            var returnValue = new List<ISoilTest>();

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT soiltests.*, soiltestsamplenames.samplename FROM soiltests INNER JOIN soiltestsamplenames ON soiltests.soiltestsamplenameid = soiltestsamplenames.soiltestsamplenameid WHERE soiltests.fieldid=@fieldid and soiltests.soiltestfieldareaid=@soiltestfieldareaid and soiltests.deleted = 0 and soiltestsamplenames.deleted = 0 ORDER BY soiltests.reportdate Desc, soiltests.soiltestimportid";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                            myCommand.Parameters.AddWithValue("@soiltestfieldareaid", soilTestFieldAreaID);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            Guid id = new Guid(myRow["soiltestid"].ToString());
                                            SoilTest s = new SoilTest(field.DBInfo);

                                            s.LoadFromDataRow(myRow);
                                            // samplename comes from the joined soiltestsamplenames
                                            // table and is set separately after LoadFromDataRow.
                                            s.SoilTestSampleNameRaw = myRow["samplename"].ToString();
                                            returnValue.Add(s);
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Returns every non-deleted soil test of the field with the given sample name ID, at all
        /// depths, newest first and then by soiltestimportid. No name column is joined here, so
        /// SoilTestSampleNameRaw is not filled.
        /// </summary>
        public static List<SoilTest> SoilTestsForSampleName(this Field field, Guid SoilTestSampleNameID)
        {
            var returnValue = new List<SoilTest>();

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT * " +                    "FROM soiltests WHERE fieldid=@fieldid and soiltestsamplenameid = @soiltestsamplenameid and deleted = 0 ORDER BY reportdate Desc, soiltestimportid";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                            myCommand.Parameters.AddWithValue("@soiltestsamplenameid", SoilTestSampleNameID);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            Guid id = new Guid(myRow["soiltestid"].ToString());
                                            SoilTest s = new SoilTest(field.DBInfo);
                                            s.LoadFromDataRow(myRow);
                                            returnValue.Add(s);
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the newest non-VRMR topsoil test of a field area reported on or before the given
        /// day. It returns null when the field ID is empty or nothing qualifies.
        /// </summary>
        public static SoilTest MostRecentSoilTestForFieldAreaAtDate(this Field field, Guid SoilTestFieldAreaID, DateTime ReportDate)
        {
            SoilTest returnValue = null;

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT * FROM soiltests WHERE fieldid=@fieldid AND soiltestfieldareaid=@soiltestfieldareaid AND (ImportType<>'VRMR') AND reportdate<=@reportdate AND deleted=0 ORDER BY reportdate Desc";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                            myCommand.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);
                            // The bound is taken from the date part of ReportDate through
                            // CRDateTimeHelper.EndOfDayInvariant and compared with <= as ticks.
                            // The time of day in ReportDate itself has no effect on which tests
                            // qualify.
                            myCommand.Parameters.AddWithValue("@reportdate", CRDateTimeHelper.EndOfDayInvariant(ReportDate.Date).Ticks);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            // Rows come newest first and the first topsoil row
                                            // wins. A newer subsoil row is passed over in favour
                                            // of an older topsoil one.
                                            if (SoilTestHelper.IsTopSoilSampleDepth(myRow["sampledepth"].ToString()))
                                            {
                                                Guid id = new Guid(myRow["soiltestid"].ToString());
                                                SoilTest retval = new SoilTest(field.DBInfo);
                                                retval.LoadFromDataRow(myRow);  
                                                returnValue=retval;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Sample name counterpart of MostRecentSoilTestForFieldAreaAtDate. It uses the same VRMR
        /// exclusion, the same end-of-day bound on the date part, and the same first-topsoil-row
        /// choice, but filters by soiltestsamplenameid instead of field area.
        /// </summary>
        public static SoilTest MostRecentSoilTestForSampleNameAtDate(this Field field, Guid soilTestSampleNameID, DateTime reportDate)
        {
            SoilTest returnValue = null;

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT * FROM soiltests WHERE fieldid=@fieldid AND soiltestsamplenameid=@soiltestsamplenameid AND (ImportType<>'VRMR') AND reportdate<=@reportdate AND deleted=0 ORDER BY reportdate Desc";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                            myCommand.Parameters.AddWithValue("@soiltestsamplenameid", soilTestSampleNameID);
                            myCommand.Parameters.AddWithValue("@reportdate", CRDateTimeHelper.EndOfDayInvariant(reportDate.Date).Ticks);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            if (SoilTestHelper.IsTopSoilSampleDepth(myRow["sampledepth"].ToString()))
                                            {
                                                Guid id = new Guid(myRow["soiltestid"].ToString());
                                                SoilTest retval = new SoilTest(field.DBInfo);
                                                retval.LoadFromDataRow(myRow);
                                                returnValue = retval;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }


        /// <summary>
        /// In-memory variant of the field-area lookup. It picks the first test in
        /// fieldAreaSoilTests that is not VRMR, is topsoil, and has ReportDate strictly before the
        /// given ReportDate. That test is the most recent one only when the list is sorted newest
        /// first, as SoilTestByFieldArea builds it. A test at the same instant is excluded, and the
        /// time of day counts.
        /// </summary>
        public static ISoilTest MostRecentSoilTestForFieldAreaAtDate(this Field field, List<ISoilTest> fieldAreaSoilTests, DateTime ReportDate)
        {
            ISoilTest returnValue = null;

            if (field.FieldID != Guid.Empty)
            {
                returnValue = fieldAreaSoilTests
                        .FirstOrDefault(t => t.ImportType != "VRMR" && t.ReportDate < ReportDate
                                && SoilTestHelper.IsTopSoilSampleDepth(t.SampleDepth));
            }
            return returnValue;
        }
        /// <summary>
        /// Like MostRecentSoilTestForFieldAreaAtDate, but it accepts only tests whose ompercent
        /// text is neither '' nor '0'. A newer test lacking that value is skipped in favour of an
        /// older one that has it.
        /// </summary>
        public static SoilTest MostRecentCompleteSoilTestForFieldAreaAtDate(this Field field, Guid SoilTestFieldAreaID, DateTime ReportDate)
        {
            SoilTest returnValue = null;

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT * FROM soiltests WHERE fieldid=@fieldid AND soiltestfieldareaid=@soiltestfieldareaid AND (ImportType<>'VRMR') AND reportdate<=@reportdate and ompercent<>'' and ompercent<>'0' AND deleted=0 ORDER BY reportdate Desc";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                            myCommand.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);
                            // Here the bound comes from CRDateTimeHelper.EndOfDay applied to the
                            // full ReportDate, rather than EndOfDayInvariant applied to its date
                            // part as in the lookup without the ompercent filter.
                            myCommand.Parameters.AddWithValue("@reportdate", CRDateTimeHelper.EndOfDay(ReportDate).Ticks);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            if (SoilTestHelper.IsTopSoilSampleDepth(myRow["sampledepth"].ToString()))
                                            {
                                                Guid id = new Guid(myRow["soiltestid"].ToString());
                                                SoilTest retval = new SoilTest(field.DBInfo);
                                                retval.LoadFromDataRow(myRow);
                                                returnValue = retval;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Sample name counterpart of MostRecentCompleteSoilTestForFieldAreaAtDate. It has the same
        /// ompercent filter, VRMR exclusion and EndOfDay bound, and it returns the first topsoil
        /// row or null.
        /// </summary>
        public static SoilTest MostRecentCompleteSoilTestForSampleNameAtDate(this Field field, Guid soilTestSampleNameID, DateTime reportDate)
        {
            SoilTest returnValue = null;

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT * FROM soiltests WHERE fieldid=@fieldid AND soiltestsamplenameid=@soiltestsamplenameid AND (ImportType<>'VRMR') AND reportdate<=@reportdate and ompercent<>'' and ompercent<>'0' AND deleted=0 ORDER BY reportdate Desc";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                            myCommand.Parameters.AddWithValue("@soiltestsamplenameid", soilTestSampleNameID);
                            myCommand.Parameters.AddWithValue("@reportdate", CRDateTimeHelper.EndOfDay(reportDate).Ticks);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            if (SoilTestHelper.IsTopSoilSampleDepth(myRow["sampledepth"].ToString()))
                                            {
                                                Guid id = new Guid(myRow["soiltestid"].ToString());
                                                SoilTest retval = new SoilTest(field.DBInfo);
                                                retval.LoadFromDataRow(myRow);
                                                returnValue = retval;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the field's non-deleted tissue tests, newest first, without taking the
        /// DatabaseLocker lock. Each test is loaded through LoadTissueTest while this connection is
        /// still open.
        /// </summary>
        public static List<TissueTest> TissueTests(this Field field)
        {
            var returnValue = new List<TissueTest>();

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT tissuetestid FROM tissuetests WHERE fieldid=@fieldid and deleted = 0 order by reportdate Desc ";

                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (System.Data.DataTable myTable = new System.Data.DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        Guid tid = new Guid(myRow["tissuetestid"].ToString());
                                        TissueTest l = new TissueTest(field.DBInfo);
                                        // A test whose LoadTissueTest returns false is left out,
                                        // so the list can be shorter than the number of matching
                                        // rows.
                                        if (l.LoadTissueTest(tid))
                                        {
                                            returnValue.Add(l);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the field's active, non-deleted crop plantings whose StartDate to EndDate span
        /// overlaps the given range. All plantings are read, and the overlap is tested in memory
        /// against DateOnly bounds.
        /// </summary>
        public static List<CropPlanting> CropPlantingsForStartAndEndDate(this Field field, DateTime startDate,  DateTime endDate)
        {
            List<CropPlanting> returnValue = new List<CropPlanting>();

            const string query = "SELECT * FROM cropplantings WHERE fieldid=@fieldid and (deleted = 0) and active=1";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        CropPlanting c = new CropPlanting(field.DBInfo);
                                        c.LoadFromDataRow(myRow);

                                        // keep plantings that overlap the range

                                        DateOnly endDateOnly = Date.ToDateOnly(endDate);
                                        // Both bounds are converted to DateOnly, so any time of
                                        // day in startDate or endDate plays no part in the test.
                                        DateOnly startDateOnly = Date.ToDateOnly(startDate);

                                        // Two spans overlap when each starts no later than the
                                        // other ends, and touching ends count. A planting covering
                                        // a whole crop year matches a range that starts on its
                                        // last day, but not one that starts the next day.
                                        if (c.StartDate <= endDateOnly && c.EndDate >= startDateOnly)
                                        {
                                            returnValue.Add(c);
                                        }
 
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the active, non-deleted plantings whose cropyear equals CropYear, each loaded
        /// from its row. The query has no ORDER BY, so the order is not set. Several string
        /// builders below call this once per year.
        /// </summary>
        public static List<CropPlanting> CropPlantingsForYear(this Field field, int CropYear)
        {
            List<CropPlanting> returnValue = new List<CropPlanting>();

            const string query = "SELECT * FROM cropplantings WHERE fieldid=@fieldid and (deleted = 0) and (cropyear=@cropyear) and active=1";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                        myCommand.Parameters.AddWithValue("@cropyear", CropYear);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        CropPlanting c = new CropPlanting(field.DBInfo);
                                        c.LoadFromDataRow(myRow);
                                        returnValue.Add(c);
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Runs one CropPlantingsForYear query per entry in CropYears and concatenates the results
        /// in list order. A year listed twice contributes its plantings twice.
        /// </summary>
        public static List<CropPlanting> CropPlantingsForYears(this Field field, List<int> CropYears)
        {

            List<CropPlanting> returnValue = new List<CropPlanting>();

            foreach (int year in CropYears)
            {
                foreach (CropPlanting x in field.CropPlantingsForYear(year))
                {
                    returnValue.Add(x);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the distinct crop years that have an active, non-deleted planting, newest first.
        /// Several plantings can share a year, so the Contains check keeps each year once.
        /// </summary>
        public static List<int> CropYearsPlanted(this Field field)
        {
            var returnValue = new List<int>();

            const string query = "SELECT cropyear FROM cropplantings WHERE fieldid=@fieldid and (deleted = 0) and active=1 ORDER By cropyear desc";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        int id = (int)myRow["cropyear"];
                                        if (!returnValue.Contains(id))
                                        {
                                            returnValue.Add(id);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the distinct crop years that have at least one non-deleted weed observation on
        /// an active, non-deleted planting of the field, newest first. GROUP BY already makes the
        /// years unique.
        /// </summary>
        public static List<int> CropYearsWithWeedObservations(this Field field)
        {
            var returnValue = new List<int>();

            const string query = "SELECT cropplantings.cropyear FROM cropplantings INNER JOIN weedobservations on cropplantings.cropplantingid = weedobservations.cropplantingid and weedobservations.deleted=0 WHERE cropplantings.fieldid=@fieldid and (cropplantings.deleted = 0) and cropplantings.active=1 GROUP BY cropplantings.cropyear ORDER By cropplantings.cropyear desc";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        // The year arrives boxed as a 64-bit integer.
                                        // Convert.ToInt32 narrows it and throws OverflowException
                                        // for values outside the int range.
                                        int id = Convert.ToInt32((Int64)myRow["cropyear"]);
                                        if (!returnValue.Contains(id))
                                        {
                                            returnValue.Add(id);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Returns the active, non-deleted plantings, newest crop year first. Each is built by ID
        /// after the connection is closed and the lock released. A field whose DBInfo is null
        /// yields an empty list.
        /// </summary>
        public static List<CropPlanting> CropPlantings(this Field field)
        {
            var returnValue = new List<CropPlanting>();

            DBInfo dbinfo = field.DBInfo;

            if (field.DBInfo == null) { return returnValue; }

            List<Guid> cropPlantingIDs = new List<Guid>();

            const string query = "SELECT * FROM cropplantings WHERE fieldid=@fieldid and deleted=0 and active=1 ORDER BY cropyear DESC;";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        Guid id = (Guid)myRow["cropplantingid"];
                                        cropPlantingIDs.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            // The CropPlanting constructors run outside the DatabaseLocker lock taken above.
            foreach (Guid cropPlantingID in cropPlantingIDs)
            {
                returnValue.Add(new CropPlanting(dbinfo, cropPlantingID));
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the distinct planting descriptions, sorted with the default string comparer. An
        /// empty description is reported as '(no description)' and, like any other text, appears
        /// only once.
        /// </summary>
        public static List<string> CropPlantingDescriptions(this Field field)
        {
            var returnValue = new List<string>();

            List<CropPlanting> cropplantings = field.CropPlantings();

            foreach (CropPlanting p in cropplantings)
            {
                string desc = p.PlantingDescription;
                // Only the exact empty string is replaced. A description of spaces is kept as it
                // is.
                if (string.Compare(desc, "") == 0)
                {
                    desc = "(no description)";
                }

                if (!returnValue.Contains(desc))
                {
                    returnValue.Add(desc);
                }
            }
            returnValue.Sort();
            return returnValue;
        }
        /// <summary>
        /// Joins each planting's crops-planted string for CropYear with a bare comma. Two plantings
        /// giving 'Wheat' and 'Canola' produce 'Wheat,Canola', and a year with no plantings gives
        /// an empty string.
        /// </summary>
        public static string CropDescriptionForYear(this Field field, int CropYear)
        {
            var returnValue = "";

            bool first = true;

            List<CropPlanting> myCropPlantings = field.CropPlantingsForYear(CropYear);

            foreach (CropPlanting p in myCropPlantings)
            {
                // The first flag puts a comma before every entry except the first, so the string
                // never starts or ends with one.
                if (first == false)
                {
                    returnValue += ",";
                }
                else
                {
                    first = false;
                }
                returnValue += CropPlantingManager.CropsPlantedString(p);
            }
            return returnValue;
        }
        /// <summary>
        /// Uses the same comma joining as CropDescriptionForYear, but with each planting's
        /// crops-and-varieties string.
        /// </summary>
        public static string CropAndVarietyDescriptionsForYear(this Field field, int CropYear)
        {
            var returnValue = "";

            bool first = true;
            List<CropPlanting> myCropPlantings = field.CropPlantingsForYear(CropYear);

            foreach (CropPlanting p in myCropPlantings)
            {
                if (first == false)
                {
                    returnValue += ",";
                }
                else
                {
                    first = false;
                }
                returnValue += p.CropsAndVarietiesPlantedString();
            }
            return returnValue;
        }
        /// <summary>
        /// Comma-joins the distinct crop groups of the year's plantings in the order they are first
        /// seen. Plantings in groups A, B and A give 'A,B'.
        /// </summary>
        public static string CropGroupForYear(this Field field, int CropYear)
        {
            var returnValue = "";

            bool first = true;
            List<string> existing = new List<string>();
            List<CropPlanting> myCropPlantings = field.CropPlantingsForYear(CropYear);

            foreach (CropPlanting p in myCropPlantings)
            {
                string cropGroup = CropRecordsPCL.Models.ICropPlanting_Manager.CropGroup(p);
                // existing holds the groups already written, so a repeated group adds neither text
                // nor a comma.
                if (!existing.Contains(cropGroup))
                {
                    existing.Add(cropGroup);
                    if (first == false)
                    {
                        returnValue += ",";
                    }
                    else
                    {
                        first = false;
                    }
                    returnValue += cropGroup;
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Returns a list that always starts with a '(none)' entry carrying Guid.Empty, followed by
        /// the field's non-deleted sample names in samplename order. Unlike SoilTestSampleName,
        /// this query does not filter obsolete names.
        /// </summary>
        public static List<SoilTestSampleIDInfo> SoilTestSampleNames(this Field field)
        {
            var returnValue = new List<SoilTestSampleIDInfo>();

            SoilTestSampleIDInfo none = new SoilTestSampleIDInfo(Guid.Empty, "(none)");
            returnValue.Add(none);

            const string query = "SELECT soiltestsamplenameid, samplename FROM soiltestsamplenames WHERE fieldid=@fieldid and deleted = 0 ORDER BY samplename";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        Guid SoilTestSampleNameID = (Guid)myRow["soiltestsamplenameid"];
                                        string SoilTestSampleName = myRow["samplename"].ToString();
                                        // Rows with an empty sample name are skipped, so the list
                                        // can hold fewer entries than the query returned.
                                        if (string.Compare(SoilTestSampleName, "") != 0)
                                        {
                                            SoilTestSampleIDInfo info = new SoilTestSampleIDInfo(SoilTestSampleNameID, SoilTestSampleName);
                                            returnValue.Add(info);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the sorted sample names joined with ', ', leaving out the '(none)' placeholder.
        /// Names 'B2' and 'A1' give 'A1, B2', and a field with no names gives an empty string.
        /// </summary>
        public static string SoilTestSampleNamesString(this Field field)
        {
            List<SoilTestSampleIDInfo> sampleIDs = field.SoilTestSampleNames();
            List<string> sampleNames = new List<string>();
            foreach (SoilTestSampleIDInfo ID in sampleIDs)
            {
                // The placeholder is recognised by its text, so any entry whose name is exactly
                // '(none)' is left out.
                if (ID.SoilTestSampleName != "(none)")
                {
                    sampleNames.Add(ID.SoilTestSampleName);
                }
            }
            sampleNames.Sort();
            return string.Join(", ", sampleNames);
        }



        /// <summary>
        /// Returns the non-deleted, non-obsolete sample names with their field area, sampling
        /// method and sample locations. The LEFT JOIN keeps names whose field area is missing or
        /// deleted, and their fieldarea text is then empty. Rows are reordered by samplename
        /// through DataTable_Helper.ToNaturalNumericOrder before the stubs are built.
        /// </summary>
        public static List<SoilTestSampleNameAndFieldArea_Stub> SoilTestSampleNamesAndFieldAreas(this Field field, bool ShowEmptySampleNames)
        {
            var retval = new List<SoilTestSampleNameAndFieldArea_Stub>();

            const string query = "SELECT soiltestsamplenames.soiltestsamplenameid, soiltestsamplenames.samplename, soiltestsamplenames.fieldid, soiltestsamplenames.soiltestfieldareaid, soiltestsamplenames.samplingmethod, soiltestsamplenames.locations, soiltestfieldareas.fieldarea, soiltestsamplenames.deleted FROM soiltestsamplenames LEFT JOIN soiltestfieldareas ON soiltestsamplenames.SoilTestFieldAreaID = soiltestfieldareas.soiltestfieldareaid AND (soiltestfieldareas.deleted=0) WHERE ((soiltestsamplenames.fieldid=@fieldid) AND (soiltestsamplenames.deleted=0) AND (soiltestsamplenames.obsolete=0));";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if (myTable != null)
                                {
                                    using (DataTable myTable2 = DataTable_Helper.ToNaturalNumericOrder(myTable, "samplename"))
                                    {
                                        if ((myTable2 != null) && (myTable2.Rows.Count > 0))
                                        {
                                            foreach (DataRow myRow in myTable2.Rows)
                                            {
                                                Guid soiltestsamplenameid = (Guid)myRow["soiltestsamplenameid"];
                                                string samplename = myRow["samplename"].ToString();
                                                // The area ID comes from the soiltestsamplenames row
                                                // itself, so it is present even when the joined area
                                                // is missing. It is parsed from its text form.
                                                Guid soiltestfieldareaid = new Guid(myRow["soiltestfieldareaid"].ToString());
                                                string fieldarea = myRow["fieldarea"].ToString();
                                                string samplingMethod = myRow["samplingmethod"].ToString();
                                                string locationsString = myRow["locations"].ToString();

                                                List<CRPointD2> locations = new List<CRPointD2>();
                                                // Blank or whitespace-only locations leave an empty
                                                // point list. Any other text is parsed as a WKT
                                                // MULTIPOINT.
                                                if (!string.IsNullOrWhiteSpace(locationsString))
                                                {
                                                    locations = WktHelper.ParseWKTMultiPoint(locationsString);
                                                }
                                                // Rows with an empty sample name are kept only when
                                                // ShowEmptySampleNames is true. A non-empty name is
                                                // always kept.
                                                if ((string.Compare(samplename, "") != 0)
                                                    | ShowEmptySampleNames)
                                                {
                                                    SoilTestSampleNameAndFieldArea_Stub pst = new SoilTestSampleNameAndFieldArea_Stub()
                                                    {
                                                        SoilTestSampleNameID = soiltestsamplenameid,
                                                        SoilTestSampleName = samplename,
                                                        SoilTestFieldAreaID = soiltestfieldareaid,
                                                        SoilTestFieldArea = fieldarea,
                                                        SamplingMethod = samplingMethod,
                                                        Locations = locations
                                                    };
                                                    retval.Add(pst);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the alphabetically first non-deleted, non-obsolete sample name mapped to the
        /// field area. It falls back to Guid.Empty with '(none)' when there is none, or when that
        /// first name is empty; later names are not tried.
        /// </summary>
        public static SoilTestSampleIDInfo SoilTestSampleName(this Field field, Guid SoilTestFieldAreaID)
        {
            var returnValue = new SoilTestSampleIDInfo(Guid.Empty, "(none)");

            const string query = "SELECT soiltestsamplenameid,samplename FROM soiltestsamplenames WHERE fieldid=@fieldid and deleted = 0 and obsolete=0 and soiltestfieldareaid=@soiltestfieldareaid ORDER BY samplename";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                        myCommand.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    DataRow myRow = myTable.Rows[0];

                                    Guid SoilTestSampleNameID = (Guid)myRow["soiltestsamplenameid"];
                                    string SoilTestSampleName = myRow["samplename"].ToString();
                                    if (string.Compare(SoilTestSampleName, "") != 0)
                                    {
                                        returnValue = new SoilTestSampleIDInfo(SoilTestSampleNameID, SoilTestSampleName);
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Tissue test counterpart of SoilTestSampleName. Its query does not filter obsolete names,
        /// and it reads only row 0 of the samplename order.
        /// </summary>
        public static TissueTestSampleIDInfo TissueTestSampleName(this Field field, Guid TissueTestFieldAreaID)
        {
            // The default already carries the field's ID and name and the requested area. Only the
            // sample name ID and text change when a row is found.
            var returnValue = new TissueTestSampleIDInfo(Guid.Empty, "(none)", field.FieldID, field.FieldName, TissueTestFieldAreaID);

            const string query = "SELECT * FROM tissuetestsamplenames WHERE fieldid=@fieldid and deleted = 0 and tissuetestfieldareaid=@tissuetestfieldareaid ORDER BY samplename";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                        myCommand.Parameters.AddWithValue("@tissuetestfieldareaid", TissueTestFieldAreaID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    DataRow myRow = myTable.Rows[0];

                                    Guid TissueTestSampleNameID = (Guid)myRow["tissuetestsamplenameid"];
                                    string TissueTestSampleName = myRow["samplename"].ToString();
                                    if (string.Compare(TissueTestSampleName, "") != 0)
                                    {
                                        returnValue = new TissueTestSampleIDInfo(TissueTestSampleNameID, TissueTestSampleName, field.FieldID, field.FieldName, TissueTestFieldAreaID);
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Returns a '(none)' placeholder, whose IDs are Guid.Empty and whose field name is empty,
        /// followed by the non-deleted, non-obsolete tissue test sample names in samplename order.
        /// Each entry carries the field's ID and name and its own tissue test field area.
        /// </summary>
        public static List<TissueTestSampleIDInfo> TissueTestSampleNames(this Field field)
        {
            var returnValue = new List<TissueTestSampleIDInfo>();

            TissueTestSampleIDInfo none = new TissueTestSampleIDInfo(Guid.Empty, "(none)", Guid.Empty, "", Guid.Empty);
            returnValue.Add(none);

            const string query = "SELECT * FROM tissuetestsamplenames WHERE fieldid=@fieldid and deleted = 0 and obsolete=0 ORDER BY samplename";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        Guid TissueTestSampleNameID = (Guid)myRow["tissuetestsamplenameid"];
                                        string TissueTestSampleName = myRow["samplename"].ToString();
                                        // The direct cast expects tissuetestfieldareaid boxed as a
                                        // Guid, unlike the text parsing used for the same column
                                        // in TissueTestSampleNamesAndFieldAreas.
                                        Guid TissueTestFieldAreaID = (Guid)myRow["tissuetestfieldareaid"];
                                        if (string.Compare(TissueTestSampleName, "") != 0)
                                        {
                                            TissueTestSampleIDInfo info = new TissueTestSampleIDInfo(TissueTestSampleNameID, TissueTestSampleName, field.FieldID, field.FieldName, TissueTestFieldAreaID);
                                            returnValue.Add(info);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Tissue test counterpart of SoilTestSampleNamesAndFieldAreas without sampling method or
        /// locations. It is reordered by samplename through the same helper, and empty names are
        /// returned only when ShowEmptySampleNames is true, which defaults to false.
        /// </summary>
        public static List<TissueTestSampleNameAndFieldArea_Stub> TissueTestSampleNamesAndFieldAreas(this Field field,
            bool ShowEmptySampleNames = false)
        {

            var retval = new List<TissueTestSampleNameAndFieldArea_Stub>();

            // The LEFT JOIN takes field areas regardless of their deleted flag. ifnull turns a
            // NULL deleted flag into 0 before the samplenamedeleted alias is tested in the WHERE
            // clause.
            const string query = "SELECT tissuetestsamplenames.tissuetestsamplenameid, tissuetestsamplenames.samplename, tissuetestsamplenames.fieldid, tissuetestsamplenames.tissuetestfieldareaid, tissuetestfieldareas.fieldarea, ifnull(tissuetestsamplenames.deleted,0) as samplenamedeleted FROM tissuetestsamplenames LEFT JOIN tissuetestfieldareas ON tissuetestsamplenames.TissueTestFieldAreaID = tissuetestfieldareas.tissuetestfieldareaid WHERE ((tissuetestsamplenames.fieldid=@fieldid) AND (tissuetestsamplenames.deleted=0) AND (tissuetestsamplenames.obsolete=0) AND (samplenamedeleted=0));";

            lock (typeof(DatabaseLocker))            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if (myTable != null)
                                {

                                    using (DataTable myTable2 = DataTable_Helper.ToNaturalNumericOrder(myTable, "samplename"))
                                    {
                                        if ((myTable2 != null) && (myTable2.Rows.Count > 0))
                                        {
                                            foreach (DataRow myRow in myTable2.Rows)
                                            {
                                                Guid SoilTestSampleNameID = (Guid)myRow["tissuetestsamplenameid"];
                                                string SoilTestSampleName = myRow["samplename"].ToString();
                                                Guid SoilTestFieldAreaID = new Guid(myRow["tissuetestfieldareaid"].ToString());
                                                string SoilTestFieldArea = myRow["fieldarea"].ToString();

                                                if ((string.Compare(SoilTestSampleName, "") != 0)
                                                    | ShowEmptySampleNames)
                                                {
                                                    TissueTestSampleNameAndFieldArea_Stub pst = new TissueTestSampleNameAndFieldArea_Stub()
                                                    {
                                                        TissueTestSampleNameID = SoilTestSampleNameID,
                                                        TissueTestSampleName = SoilTestSampleName,
                                                        TissueTestFieldAreaID = SoilTestFieldAreaID,
                                                        TissueTestFieldArea = SoilTestFieldArea
                                                    };
                                                    retval.Add(pst);
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            return retval;
        }
        public static List<Note> FieldNotes(this Field field)
        {
            // Delegates to Note_Manager for notes of type FieldNote keyed by this field's ID. It
            // opens no connection of its own here.
            return Note_Manager.GetNotes(field.DBInfo, NoteType.FieldNote, field.FieldID);
        }
        /// <summary>
        /// Returns the field's non-deleted land locations ordered by landlocation text. Each object
        /// is constructed with an ID read from the row and then filled from the same row through
        /// LoadFromDataRow.
        /// </summary>
        public static List<FieldLandLocation> FieldLandLocations(this Field field)
        {
            var returnValue = new List<FieldLandLocation>();

            const string query = "SELECT * FROM fieldlandlocations WHERE fieldid=@fieldid and deleted=0 Order By landlocation";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    Guid fieldMapID = (Guid)myRow["fieldmapid"];

                                    FieldLandLocation m = new FieldLandLocation(field.DBInfo, fieldMapID);
                                    m.LoadFromDataRow(myRow);
                                    returnValue.Add(m);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the non-deleted field maps, newest datecreated first; GetAllMaps and
        /// GetMostRecentFieldMap depend on this order. It uses the plain SQLiteDataAdapter, so
        /// field.TimingLogger is not passed. Each FieldMap is constructed by ID while the
        /// connection is still open.
        /// </summary>
        public static List<FieldMap> FieldMaps(this Field field)
        {
            var returnValue = new List<FieldMap>();

            const string query = "SELECT * FROM fieldmaps WHERE fieldid=@fieldid and deleted=0 Order By datecreated DESC";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(myCommand))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    Guid fieldMapID = (Guid)myRow["fieldmapid"];

                                    FieldMap m = new FieldMap(field.DBInfo, fieldMapID);
                                    returnValue.Add(m);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Picks the active, non-deleted planting with the highest cropyear. Plantings that share
        /// that year fall to whichever row SQLite returns first.
        /// </summary>
        public static CropPlanting MostRecentCropPlanting(this Field field)
        {
            Guid id = Guid.Empty;

            const string query = "SELECT * FROM cropplantings WHERE ((fieldid=@fieldid) and (deleted=0) and (active=1)) ORDER BY cropyear DESC";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if (myTable != null && myTable.Rows.Count > 0)
                            {
                                // id stays Guid.Empty when the field has no such planting.
                                id = new Guid(myTable.Rows[0]["cropplantingid"].ToString());
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            // A CropPlanting is always returned, never null. With no planting it is constructed
            // with Guid.Empty, so callers check its ID or contents instead of testing for null.
            return new CropPlanting(field.DBInfo, id);
        }
        /// <summary>
        /// Returns the field's non-deleted farm field settings, each built from its
        /// farmfieldsettingid while the connection is open, in no set order.
        /// </summary>
        public static List<FarmFieldSetting_Desktop> FarmFieldSettings(this Field field)
        {
            var returnValue = new List<FarmFieldSetting_Desktop>();

            const string query = "SELECT * FROM farmfieldsettings WHERE deleted=0 and fieldid=@fieldid";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    Guid fieldSettingID = (Guid)myRow["farmfieldsettingid"];
                                    FarmFieldSetting_Desktop s = new FarmFieldSetting_Desktop(field.DBInfo, fieldSettingID);
                                    returnValue.Add(s);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Comma-joins the distinct names of the non-deleted farms linked to the field through
        /// active, non-deleted crop plantings, in descending name order. Rows 'North', 'East' and
        /// 'East' give 'North,East', and a field with no linked farm gives an empty string.
        /// </summary>
        public static string GetFarmNames(this Field field)
        {
            string returnValue = "";

            //  can have multiple crop plantings for field, so keep a list of the farm names to check for duplicates
            List<string> farmNames = new List<string>();

            const string query = "SELECT farmname FROM cropplantings inner join farms on cropplantings.farmid = farms.farmid WHERE cropplantings.fieldid=@fieldid and cropplantings.deleted=0 and cropplantings.active=1 and farms.deleted=0 order by farmname DESC;";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    string farmName = myRow["farmname"].ToString();
                                    if (!farmNames.Contains(farmName))
                                    {
                                        farmNames.Add(farmName);
                                        // The comma test uses the text built so far. A farm whose
                                        // name is empty adds no text, and the next name is then
                                        // not preceded by a comma.
                                        if (returnValue != "")
                                        {
                                            returnValue += ",";
                                        }
                                        returnValue += myRow["farmname"].ToString();
                                    }
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Always returns five strings, one for each year from FirstYear to FirstYear+4. Each joins
        /// that year's crops-and-varieties strings with ', ', and a year with no plantings gives an
        /// empty string at its position. This makes five CropPlantingsForYear queries.
        /// </summary>
        public static List<string> CropsForFiveYears(this Field field, int FirstYear)
        {
            var returnValue = new List<string>();

            for (int year = FirstYear; year <= (FirstYear + 4); year++)
            {
                string retval = "";

                bool bFirst = true;

                List<CropPlanting> thisYear = field.CropPlantingsForYear(year);

                foreach (CropPlanting planting in thisYear)
                {
                    if (!bFirst)
                    {
                        retval += ", ";
                    }

                    retval += planting.CropsAndVarietiesPlantedString();

                    bFirst = false;
                }

                returnValue.Add(retval);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the field's non-deleted prescriptions, newest prescriptiondate first. Each is
        /// constructed by ID while the connection is open. No lock is taken, and the plain
        /// SQLiteDataAdapter is used without the TimingLogger. An empty field ID returns an empty
        /// list.
        /// </summary>
        public static List<VariableRatePrescription> VariableRatePrescriptions(this Field field)
        {
            List<VariableRatePrescription> returnValue = new List<VariableRatePrescription>();

            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT variablerateprescriptionid FROM variablerateprescriptions WHERE fieldid=@fieldid and deleted = 0 ORDER BY prescriptiondate Desc";

                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(myCommand))
                            {
                                adapter.Fill(myTable);
                                if (myTable != null && myTable.Rows.Count > 0)
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        Guid vrid = new Guid(myRow["variablerateprescriptionid"].ToString());
                                        var vr = new VariableRatePrescription(field.DBInfo, vrid);
                                        returnValue.Add(vr);
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }

            }
            return returnValue;
        }


        /// <summary>
        /// Narrows the full prescription list to those for one crop planting that exist in the
        /// database, are not deleted, and have a PrescriptionType not starting with 'VR Fungicide'.
        /// Their ToData() must also be a VariableRatePrescription_Data_V1. Because &amp;&amp;
        /// short-circuits, ToData() is called only for prescriptions that pass every earlier test.
        /// </summary>
        public static List<VariableRatePrescription> VariableRatePrescriptions(this Field field, Guid cropPlantingID)
        {
            List<VariableRatePrescription> returnValue = new List<VariableRatePrescription>();

            foreach (var v in field.VariableRatePrescriptions())
            {
                if (v.ExistsInDatabase &&
                    !v.Deleted &&
                    !v.PrescriptionType.StartsWith("VR Fungicide") &&
                    v.CropPlantingID == cropPlantingID &&
                    v.ToData() is VariableRatePrescription_Data_V1)
                {
                    returnValue.Add(v);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Brings the linked plantings of the latest crop year back in line with the field's
        /// nominal acres. Only the plantings that actually changed are saved.
        /// </summary>
        public static void UpdateCropPlantingAcres(this Field field)
        {

            int mostCurrentCropYear;
            // The year starts at the current UTC year and rises to the highest planting year. With
            // current year Y and plantings in Y-1 and Y+1, Y+1 is chosen. With only past
            // plantings, year Y is used, and it may have no plantings at all.
            mostCurrentCropYear = DateTime.UtcNow.Year;

            // This loop reads all plantings only to find the highest year. The second loop below
            // queries that year again through CropPlantingsForYear.
            foreach (var cropPlanting in field.CropPlantings())
            {
                if (cropPlanting.CropYear > mostCurrentCropYear)
                {
                    mostCurrentCropYear = cropPlanting.CropYear;
                }
            }

            foreach (var cropPlanting in field.CropPlantingsForYear(mostCurrentCropYear))
            {
                // If the CropPlanting Acres isn't equal to the Field Acres, change it and save.
                if (cropPlanting.AcresLinkedToField && (cropPlanting.Acres != field.AcresNominal))
                {
                    // Unlinked plantings keep their own acres. Only plantings with
                    // AcresLinkedToField, as set by AddCropPlanting, follow the field's acres.
                    cropPlanting.Acres = field.AcresNominal;
                    cropPlanting.Save();
                }
            }
        }

        /// <summary>
        /// Builds a FieldVRDefault from the field's DBInfo and ID and also assigns FieldID in the
        /// initializer. The returned object carries this field's ID whatever the constructor sets.
        /// </summary>
        public static FieldVRDefault FieldVRDefault(this Field field)
        {
            return new FieldVRDefault(field.DBInfo, field.FieldID)
                    {FieldID = field.FieldID};
        }

        /// <summary>
        /// Returns exactly three slots holding the latest three distinct usefornyear values, none
        /// above MaxNYear, among the field's non-deleted topsoil tests. Slots not filled stay 0.
        /// </summary>
        public static List<int> GetMostRecentThreeSoilTestNYears(this Field field, int MaxNYear)
        {
            List<int> returnValue = new List<int>();
            for (int n = 0; n < 3; n++)
            {
                returnValue.Add(0);
            }
            // Sorting by usefornyear descending puts equal years side by side. Comparing each
            // value only with the previous one is therefore enough to skip repeats.
            var query = "SELECT soiltests.usefornyear, sampledepth FROM soiltests WHERE soiltests.fieldid=@fieldid and soiltests.usefornyear<=@maxnyear AND soiltests.deleted=0 ORDER BY soiltests.usefornyear desc;";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@maxnyear", MaxNYear);
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if (myTable != null)
                            {
                                int index = 0;
                                int previousValue = -1;
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    if (SoilTestHelper.IsTopSoilSampleDepth(myRow["sampledepth"].ToString()))
                                    {
                                        string NString = myRow["usefornyear"].ToString();
                                        int val = 0;
                                        if (Int32.TryParse(NString, out val))
                                        {
                                            // Example: topsoil years Y, Y, Y-1, Y-3 and Y-4 fill
                                            // [Y, Y-1, Y-3], and the loop then stops. A single
                                            // year Y gives [Y, 0, 0]. Rows whose usefornyear does
                                            // not parse are skipped without changing
                                            // previousValue.
                                            if (val != previousValue) { 
                                                returnValue[index] = val;
                                                // should always get first the soiltest with the most recent date, then the previous one
                                                index++;
                                                previousValue = val;
                                            }
                                        }
                                        // index reaches 3 after the third distinct year. Stopping
                                        // then keeps returnValue[index] within its three slots.
                                        if (index > 2)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }
        /// <summary>
        /// Formats the first item returned by N_ForYear_ForFieldArea for NYear as text in the
        /// current culture, so 45.5 gives '45.5'. A result of exactly 0 is returned as an empty
        /// string, so callers cannot tell zero from no value.
        /// </summary>
        public static string GetNForFieldAreaAndYear(this IField field, List<ISoilTest> allSoilTestsForFieldArea, int NYear)
        {
            string retval = "";
            double NResult = field.N_ForYear_ForFieldArea(allSoilTestsForFieldArea, NYear.ToString()).Item1;
            if (NResult != 0)
            {
                retval = NResult.ToString();
            }
            else
            {
                retval = "";
            }
            return retval;

        }
        public static ISoilTest GetMainSoilTest(this Field field, string zoneDescription, DateTime reportDate)
        {
            // The zone name is resolved to a soil test field area ID through
            // SoilTestFieldArea_Manager. The database lookup then returns the newest qualifying
            // topsoil test for that area and date, or null.
            Guid zoneDescriptionID = SoilTestFieldArea_Manager.GetSoilTestFieldAreaIDByName(field.DBInfo, zoneDescription);
            return field.MostRecentSoilTestForFieldAreaAtDate(zoneDescriptionID, reportDate);
        }
        /// <summary>
        /// Returns the names of field areas that have non-deleted soil tests on this field, sorted
        /// by name. An empty string stands for tests whose area is missing or has no name. GROUP BY
        /// with the HAVING filter yields one row per distinct area value of this field.
        /// </summary>
        public static List<string> GetActiveFieldAreas(this Field field)
        {
            var returnValue = new List<string>();

            // The field and deleted filters sit in HAVING rather than WHERE. They still apply,
            // because both columns are part of the GROUP BY.
            const string query = "SELECT soiltests.fieldid, CASE WHEN soiltestfieldareas.fieldarea is null THEN '' ELSE soiltestfieldareas.fieldarea END as fieldarea2 , soiltests.deleted FROM soiltests LEFT OUTER JOIN soiltestfieldareas ON soiltests.soiltestfieldareaid = soiltestfieldareas.soiltestfieldareaid GROUP BY soiltests.fieldid, soiltestfieldareas.fieldarea, soiltests.deleted HAVING soiltests.fieldid=@fieldid AND soiltests.deleted=0 ORDER BY soiltests.fieldid, fieldarea2;";

            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    string id = myRow["fieldarea2"].ToString();
                                    returnValue.Add(id);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Loads the file sync topics recorded for this field from the user's file sync database,
        /// not from field.DBInfo. Topic IDs come from the query. Each topic is then loaded by its
        /// own awaited Load call, one after another, while this connection stays open.
        /// </summary>
        public static async Task<List<FileSyncTopicDesktop>> FileSyncTopics(this Field field, ClientDeviceUser clientDeviceUser)
        {
            var retval = new List<FileSyncTopicDesktop>();

            // The connection string comes from clientDeviceUser.FileSyncDB, so the caller's user
            // decides which file sync database is read.
            DBInfo dbinfo = clientDeviceUser.FileSyncDB.dbinfo;

            const string query = "SELECT * FROM filesynctopics where fieldid=@fieldid";

            using (SQLiteConnection dbConnection = new SQLiteConnection(dbinfo.ConnectionString))
            {
                dbConnection.Open();

                using (SQLiteCommand dbCommand = new SQLiteCommand(query, dbConnection))
                {
                    dbCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using SRSQLiteDataAdapter adapter = new(dbCommand, field.TimingLogger);
                    DataTable myTable = new DataTable();
                    adapter.Fill(myTable);
                    if ((myTable != null) && (myTable.Rows.Count > 0))
                    {
                        foreach (DataRow myRow in myTable.Rows)
                        {


                            Guid filesynctopicid = (Guid)myRow["filesynctopicid"];

                            FileSyncTopicDesktop fileSyncTopic = new FileSyncTopicDesktop(dbinfo);

                            // ConfigureAwait(false) lets the rest of the loop resume on any thread
                            // rather than the caller's synchronization context.
                            await fileSyncTopic.Load(filesynctopicid).ConfigureAwait(false);

                            retval.Add(fileSyncTopic);
                        }
                    }
                    adapter.Dispose();

                    
                } 
                dbConnection.Close();
                dbConnection.Dispose();
            }
            return retval;
        }

        /// <summary>
        /// The file sync topics of this field on the farm that belong to the company, read from the
        /// file sync database kept beside the user database; none when there is no such database.
        /// </summary>
        public static List<FileSyncTopicDesktop> FileSyncTopicsForCompany(this Field field, IFarm farm, ICompany company)
        {
            var retval = new List<FileSyncTopicDesktop>();
            // A missing file returns an empty list before any FileSyncDB or connection is created.
            if (!System.IO.File.Exists(field.DBInfo.FileSyncDBPath)) { return retval; }

            // A FileSyncDB is built from the path and event source kept on field.DBInfo. Only its
            // dbinfo is used, for the connection string and for the topic objects.
            DBInfo dbinfo = new FileSyncDB(field.DBInfo.FileSyncDBPath, field.DBInfo.CREventSource).dbinfo;
            const string query = "SELECT * FROM filesynctopics where fieldid=@fieldid and farmid=@farmid and companyid=@companyid";
            using (SQLiteConnection dbConnection = new SQLiteConnection(dbinfo.ConnectionString))
            {
                dbConnection.Open();
                using (SQLiteCommand dbCommand = new SQLiteCommand(query, dbConnection))
                {
                    dbCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                    dbCommand.Parameters.AddWithValue("@farmid", farm.FarmID);
                    dbCommand.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using SRSQLiteDataAdapter adapter = new(dbCommand, field.TimingLogger);
                    DataTable myTable = new DataTable();
                    adapter.Fill(myTable);
                    // Unlike FileSyncTopics, each topic is filled straight from its row, so no
                    // further reads or awaits happen for each topic.
                    foreach (DataRow myRow in myTable.Rows)
                    {
                        var fileSyncTopic = new FileSyncTopicDesktop(dbinfo);
                        fileSyncTopic.LoadFromDataRow(myRow);
                        retval.Add(fileSyncTopic);
                    }
                }
                dbConnection.Close();
            }
            return retval;
        }

        /// <summary>
        /// Returns the first active topic of type 'GK-Field' for the given farm among this field's
        /// topics, or null. The whole topic list is loaded before filtering.
        /// </summary>
        public static async Task<FileSyncTopicDesktop> GKFieldTopic(this Field field, Farm_Desktop farm, ClientDeviceUser clientDeviceUser)
        {
            return (await FileSyncTopics(field, clientDeviceUser).ConfigureAwait(false)).FirstOrDefault(fst => fst.Active && fst.TopicType == "GK-Field" && fst.FarmID == farm.FarmID);
        }

        /// <summary>
        /// Returns the field's non-deleted 3D maps, newest datecreatedticks first. It handles
        /// exceptions like SwatMapObservationLists: any exception is discarded, and the maps built
        /// so far are returned.
        /// </summary>
        public static List<Map3D> Map3DLists(this Field field, bool includeObsolete)
        {
            List<Map3D> returnValue = new List<Map3D>();
            try
            {
                string query = "SELECT * FROM map3ds WHERE ((fieldid=@fieldid) and (deleted = 0)) order by datecreatedticks desc;";

                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                        using (System.Data.DataTable myTable = new System.Data.DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        Guid id = new Guid(myRow["map3did"].ToString());
                                        returnValue.Add(new Map3D(field.DBInfo, id));
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
            catch (Exception) { }
            return returnValue;
        }

        /// <summary>
        /// Returns the mapping work orders for the field in the given season, newest first, each
        /// loaded from its row. A work order counts for the company when its companyid matches or
        /// is Guid.Empty, so unassigned jobs are returned for every company.
        /// </summary>
        public static List<FieldWorkOrder> MappingJobs(this Field field, ICompany company, string season)
        {
            var returnValue = new List<FieldWorkOrder>();

            const string query = "SELECT * FROM fieldworkorders WHERE fieldworkorders.fieldid=@fieldid and fieldworkorders.deleted=0 and fieldworkorders.ismappingworkorder=1 and season=@season and(companyid = @companyid or companyid = @emptyguid) ORDER BY workorderdate DESC;";
               using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                    myCommand.Parameters.AddWithValue("@season", season);
                    myCommand.Parameters.AddWithValue("@companyid", company.CompanyID);
                    // Guid.Empty is bound as a parameter, so it is compared in the same stored
                    // form as real company IDs.
                    myCommand.Parameters.AddWithValue("@emptyguid", Guid.Empty);
                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    FieldWorkOrder retval = new FieldWorkOrder(field.DBInfo);
                                    retval.LoadFromDataRow(myRow);
                                    returnValue.Add(retval);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Creates and saves a mapping work order for the field, contact, season and company, and
        /// passes sourceScreen to Save. A null season returns null, and nothing is written. No work
        /// order date or other column is set here.
        /// </summary>
        public static FieldWorkOrder? AddMappingJob(this Field field,
            Company company, FarmContact farmContact, string? season, Guid sourceScreen)
        {
            FieldWorkOrder retval = null;

            if (season != null)
            {
                retval = new FieldWorkOrder(field.DBInfo);
                retval.FieldID = field.FieldID;
                retval.FarmContactID = farmContact.FarmContactID;
                retval.IsMappingWorkOrder = true;
                retval.Season = season;
                retval.CompanyID = company.CompanyID;
                retval.Save(sourceScreen);
            }
            return retval;
        }

        /// <summary>
        /// Swat maps counterpart of MappingJobs, selecting isswatmapsworkorder=1 with the same
        /// season filter and the same rule that a company ID or Guid.Empty matches.
        /// </summary>
        public static List<FieldWorkOrder> SwatMapsJobs(this Field field, ICompany company, string season)
        {
            var returnValue = new List<FieldWorkOrder>();

            const string query = "SELECT * FROM fieldworkorders WHERE fieldworkorders.fieldid=@fieldid and fieldworkorders.deleted=0 and fieldworkorders.isswatmapsworkorder=1 and season=@season and(companyid = @companyid or companyid = @emptyguid) ORDER BY workorderdate DESC;";
            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                    myCommand.Parameters.AddWithValue("@season", season);
                    myCommand.Parameters.AddWithValue("@companyid", company.CompanyID);
                    myCommand.Parameters.AddWithValue("@emptyguid", Guid.Empty);
                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    FieldWorkOrder retval = new FieldWorkOrder(field.DBInfo);
                                    retval.LoadFromDataRow(myRow);
                                    returnValue.Add(retval);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Ground truth counterpart of MappingJobs for a concrete Company. It uses the same season
        /// filter and the same rule for unassigned jobs.
        /// </summary>
        public static List<FieldWorkOrder> GroundTruthJobs(this Field field, Company company, string season)
        {
            var returnValue = new List<FieldWorkOrder>();

            const string query = "SELECT * FROM fieldworkorders WHERE fieldworkorders.fieldid=@fieldid and fieldworkorders.deleted=0 and fieldworkorders.isgroundtruthworkorder=1 and season=@season and(companyid = @companyid or companyid = @emptyguid) ORDER BY workorderdate DESC;";
            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                    myCommand.Parameters.AddWithValue("@season", season);
                    myCommand.Parameters.AddWithValue("@companyid", company.CompanyID);
                    myCommand.Parameters.AddWithValue("@emptyguid", Guid.Empty);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    FieldWorkOrder retval = new FieldWorkOrder(field.DBInfo);
                                    retval.LoadFromDataRow(myRow);
                                    returnValue.Add(retval);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }
        /// <summary>
        /// Returns every non-deleted ground truth work order of the field, newest first, with no
        /// season or company filter.
        /// </summary>
        public static List<FieldWorkOrder> GroundTruthJobs(this Field field)
        {
            var returnValue = new List<FieldWorkOrder>();

            const string query = "SELECT * FROM fieldworkorders WHERE fieldworkorders.fieldid=@fieldid and fieldworkorders.deleted=0 and fieldworkorders.isgroundtruthworkorder=1 ORDER BY workorderdate DESC;";
            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable myTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    FieldWorkOrder retval = new FieldWorkOrder(field.DBInfo);
                                    retval.LoadFromDataRow(myRow);
                                    returnValue.Add(retval);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Soil sampling counterpart of MappingJobs, returned as IFieldWorkOrder. It uses the plain
        /// SQLiteDataAdapter, so the TimingLogger is not passed.
        /// </summary>
        public static List<IFieldWorkOrder> SoilSamplingJobs(this Field field, ICompany company, string season)
        {
            var returnValue = new List<IFieldWorkOrder>();

            const string query = "SELECT * FROM fieldworkorders WHERE fieldworkorders.fieldid=@fieldid and fieldworkorders.deleted=0 and fieldworkorders.issoiltestworkorder=1 and season=@season and (companyid = @companyid or companyid=@emptyguid) ORDER BY workorderdate DESC;";
            using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                myConnection.Open();

                using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                    myCommand.Parameters.AddWithValue("@season", season);
                    myCommand.Parameters.AddWithValue("@companyid", company.CompanyID);
                    myCommand.Parameters.AddWithValue("@emptyguid", Guid.Empty);

                    using (System.Data.DataTable myTable = new System.Data.DataTable())
                    {
                        using (var adapter = new SQLiteDataAdapter(myCommand))
                        {
                            adapter.Fill(myTable);
                            if ((myTable != null) && (myTable.Rows.Count > 0))
                            {
                                foreach (DataRow myRow in myTable.Rows)
                                {
                                    FieldWorkOrder retval = new FieldWorkOrder(field.DBInfo);
                                    retval.LoadFromDataRow(myRow);
                                    returnValue.Add(retval);
                                }
                            }
                        }
                    }
                }
                myConnection.Close();
            }
            return returnValue;
        }
            /// <summary>
            /// Creates and saves a soil sampling work order for the field, contact, season and
            /// company. A null season returns null, and nothing is written.
            /// </summary>
            public static FieldWorkOrder? AddSoilSamplingJob(this Field field, ICompany company, IFarmContact farmContact, string? season, Guid sourceScreen)
        {
            FieldWorkOrder retval = null;

            if (season != null)
            {
                retval = new FieldWorkOrder(field.DBInfo);
                retval.FieldID = field.FieldID;
                retval.FarmContactID = farmContact.FarmContactID;
                retval.IsSoilTestWorkOrder = true;
                retval.Season = season;
                retval.CompanyID = company.CompanyID;
                retval.Save(sourceScreen);
            }
            return retval;
        }

        /// <summary>
        /// Returns the reporting work orders for the field in one season, newest first, under the
        /// DatabaseLocker lock. No company filter is applied.
        /// </summary>
        public static List<FieldWorkOrder> ReportingJobs(this Field field, string season)
        {
            var returnValue = new List<FieldWorkOrder>();

            const string query = "SELECT * FROM fieldworkorders WHERE fieldworkorders.fieldid=@fieldid and fieldworkorders.deleted=0 and fieldworkorders.isreportingworkorder=1 and season=@season ORDER BY workorderdate DESC;";
            lock (typeof(DatabaseLocker))            {
                using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    myConnection.Open();

                    using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                    {
                        myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);
                        myCommand.Parameters.AddWithValue("@season", season);

                        using (DataTable myTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                            {
                                adapter.Fill(myTable);
                                if ((myTable != null) && (myTable.Rows.Count > 0))
                                {
                                    foreach (DataRow myRow in myTable.Rows)
                                    {
                                        FieldWorkOrder retval = new FieldWorkOrder(field.DBInfo);
                                        retval.LoadFromDataRow(myRow);
                                        returnValue.Add(retval);
                                    }
                                }
                            }
                        }
                    }
                    myConnection.Close();
                }
            }
                return returnValue;
        }

        /// <summary>
        /// Creates and saves a reporting work order that also stores reportType as WorkOrderSubType
        /// and workOrderSubTypeID1. season is declared non-nullable but is still tested, so a null
        /// passed at run time returns null without saving.
        /// </summary>
        public static FieldWorkOrder? AddReportingJob(this Field field,
            ICompany company, IFarmContact farmContact, string season, Guid sourceScreen, 
            string? reportType, Guid workOrderSubTypeID1)
        {
            FieldWorkOrder retval = null;

            if (season != null)
            {
                retval = new FieldWorkOrder(field.DBInfo);
                retval.FieldID = field.FieldID;
                retval.FarmContactID = farmContact.FarmContactID;
                retval.IsReportingWorkOrder = true;
                retval.Season = season;
                retval.WorkOrderSubType = reportType;
                retval.WorkOrderSubTypeID1 = workOrderSubTypeID1;
                retval.CompanyID = company.CompanyID;
                retval.Save(sourceScreen);
            }
            return retval;
        }

        /// <summary>
        /// Returns the field's non-deleted regions, each loaded from its row, in no set order. An
        /// empty field ID returns an empty list without opening a connection.
        /// </summary>
        public static List<IFieldRegion> FieldRegions(this Field field)
        {
            List<IFieldRegion> returnValue = new List<IFieldRegion>();
            if (field.FieldID != Guid.Empty)
            {
                const string query = "SELECT * FROM fieldregions WHERE fieldid=@fieldid and deleted=0 ";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection myConnection = new SQLiteConnection(field.DBInfo.ConnectionString))
                    {
                        myConnection.Open();

                        using (SQLiteCommand myCommand = new SQLiteCommand(query, myConnection))
                        {
                            myCommand.Parameters.AddWithValue("@fieldid", field.FieldID);

                            using (DataTable myTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(myCommand, field.TimingLogger))
                                {
                                    adapter.Fill(myTable);
                                    if (myTable != null)
                                    {
                                        foreach (DataRow myRow in myTable.Rows)
                                        {
                                            var fieldRegionID = new Guid(myRow["fieldregionid"].ToString());
                                            var t = new FieldRegion(field.DBInfo);
                                            t.LoadFromDataRow(myRow);
                                            returnValue.Add(t);
                                        }
                                    }
                                }
                            }
                        }
                        myConnection.Close();
                    }
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Finds the field's 'GK-Field' topic for the farm and returns its files that are
        /// downloaded and not directories. The files must also sit under a relative path starting
        /// with 'MobileApp' and have names ending, without regard to case, in 'ZoneMap.kmz',
        /// 'SwatMap.kmz' or 'Swat Map.kmz'. Both repository calls are waited on synchronously.
        /// </summary>
        public static List<IFileSyncFile> GetSwatMapsInMobileAppFolder(this Field field, Farm_Desktop farm, IFileSyncTopicRepository fileSyncTopicRepository)
        {
            var retval = new List<IFileSyncFile>();
            var topic = fileSyncTopicRepository.FileSyncTopics(farm, field).GetAwaiter().GetResult().FirstOrDefault(t => t.TopicType == "GK-Field");

            if (topic != null)
            {
                // A downloaded 'North ZoneMap.KMZ' under a MobileApp path is returned, while the
                // same file under any other top folder, or not yet downloaded, is not.
                return fileSyncTopicRepository.GetFileSyncFiles(topic, false).GetAwaiter().GetResult().Where(t => t.Downloaded && t.RelativePath.ToString().StartsWith("MobileApp") && t.IsDirectory == false && ((t.FileName.EndsWith("ZoneMap.kmz", StringComparison.OrdinalIgnoreCase)) || (t.FileName.EndsWith("SwatMap.kmz", StringComparison.OrdinalIgnoreCase)) || (t.FileName.EndsWith("Swat Map.kmz", StringComparison.OrdinalIgnoreCase)))).ToList();
            }
            // Reached only when no 'GK-Field' topic exists, and returns the empty list.
            return retval;
        }

        public static IFieldRegion GetFieldBoundary(this Field field, Farm_Desktop farm)
        {
            // Returns the first region of type 'Field Border', or null. A field with several such
            // regions returns whichever FieldRegions lists first.
            return field.FieldRegions().FirstOrDefault(t => t.FieldRegionType == "Field Border");
        }

        /// <summary>
        /// Totals the nutrient quantities at one zone's rates across every qualifying prescription.
        /// A prescription qualifies when it exists, is not deleted, is not 'VR Fungicide', has a
        /// nonzero NPKSTotalsCropYear equal to npksTotalsCropYear, is for the given crop planting,
        /// and has V1 data.
        /// </summary>
        public static NPKS_lbsPerAcre GetVrZoneNpksTotal(this Field field, Guid cropPlantingID, int npksTotalsCropYear, int zoneNumber, VRMRProductCalculator vrmrProductCalculator,
            IFertilizer_LazyLoader fertilizerLazyLoader = null, IBlend_LazyLoader blendLazyLoader = null, List<VariableRatePrescription> variableRatePrescriptions = null)
        {
            NutrientQuantitySet nqs = new NutrientQuantitySet(new UnknownWeightUnit());

            if (variableRatePrescriptions == null)
            {
                // Prescriptions are read from the database only when the caller passes none. A
                // caller looping over zones can pass one list and avoid a query for each zone.
                variableRatePrescriptions = field.VariableRatePrescriptions();
            }

            // calculating rates  so I'll use the metric
            bool metric = IFertilizer_Manager.IsMetric(field.AcresUnit);

            foreach (var v in variableRatePrescriptions)
            {
                if (v.ExistsInDatabase &&
                    !v.Deleted &&
                    !v.PrescriptionType.StartsWith("VR Fungicide") &&
                    v.NPKSTotalsCropYear != 0 && v.NPKSTotalsCropYear == npksTotalsCropYear
                    && v.CropPlantingID == cropPlantingID)
                {
                    if (v.ToData() is VariableRatePrescription_Data_V1 myVR)
                    {
                        foreach (var product in myVR.Products)
                        {
                            // Null products and products naming neither a fertilizer nor a blend
                            // are skipped. Each remaining product's quantities at zoneNumber are
                            // added into the one running set.
                            if (product != null && (product.FertilizerID != Guid.Empty || product.BlendID != Guid.Empty))
                            {
                                var thisNQS = vrmrProductCalculator.GetNutrientQuantitySet_AtRate(product,
                                    zoneNumber, metric, fertilizerLazyLoader, blendLazyLoader);
                                nqs.AddNutrientQuantitySet(thisNQS);
                            }
                        }
                    }
                }
            }
            // The running set, which starts with an UnknownWeightUnit, is converted once at the
            // end into per-acre NPKS.
            return new NPKS_lbsPerAcre(nqs);
        }

        /// <summary>
        /// Sums, across qualifying prescriptions, each prescription's acre-weighted average NPKS
        /// per acre over all its zones. The filter is the same as in GetVrZoneNpksTotal, and the
        /// list is queried only when none is passed.
        /// </summary>
        public static NPKS_lbsPerAcre GetVrYearlyNPKSTotal(this Field field, Guid cropPlantingID, int npksTotalsCropYear,
            VRMRProductCalculator vrmrProductCalculator, IVariableRatePrescription_Manager variableRatePrescriptionManager,
            IFertilizer_LazyLoader fertilizerLazyLoader = null, IBlend_LazyLoader blendLazyLoader = null, List<VariableRatePrescription> prescriptions = null)
        {
            NPKS_lbsPerAcre retval = new NPKS_lbsPerAcre();

            // calculating rates so I'll use the metric
            bool metric = IFertilizer_Manager.IsMetric(field.AcresUnit);

            if (prescriptions == null)
            {
                prescriptions = field.VariableRatePrescriptions();
            }

            foreach (var v in prescriptions)
            {
                if (v.ExistsInDatabase
                    && !v.Deleted
                    && !v.PrescriptionType.StartsWith("VR Fungicide")
                    && v.NPKSTotalsCropYear != 0 && v.NPKSTotalsCropYear == npksTotalsCropYear
                    && v.CropPlantingID == cropPlantingID)
                {
                    if (v.ToData() is VariableRatePrescription_Data_V1 myVR)
                    {

                        // I add zone by zone to be able to get the output per zone
                        NutrientQuantitySet nqs = new NutrientQuantitySet(new UnknownWeightUnit());
                        double totalAcres = 0;

                        // Zones are indexed from 0 in ZoneAcres but from 1 in the product
                        // calculation, hence i + 1. Index 0 uses zone number 1's rates together
                        // with ZoneAcres[0].
                        for (int i = 0; i < myVR.NumberOfZones; i++)
                        {
                            NPKS_lbsPerAcre thisZonesNPKSTotal = new NPKS_lbsPerAcre();
                            foreach (VRMRProduct product in myVR.Products)
                            {
                                NPKS_lbsPerAcre amount = IVariableRatePrescription_Manager.GetNPKS_LbsPerAcre(vrmrProductCalculator, product, i + 1,
                                    metric, fertilizerLazyLoader, blendLazyLoader);
                                thisZonesNPKSTotal += amount;
                            }
                            // Each zone's per-acre total is multiplied by that zone's acres into
                            // an absolute quantity, so larger zones weigh more in the average.
                            NutrientQuantitySet thisNQS = new NutrientQuantitySet(new Weight(), thisZonesNPKSTotal * myVR.ZoneAcres[i]);

                            // add the zone to the NQS Total
                            nqs.AddNutrientQuantitySet(thisNQS);
                            totalAcres += myVR.ZoneAcres[i];
                        }
                        // Dividing by the summed acres turns the absolute total back into a
                        // per-acre average. Zones of 30 acres at 100 lbs N and 10 acres at 50 lbs
                        // N give (3000 + 500) / 40 = 87.5 lbs N per acre.
                        if (totalAcres != 0)
                        {
                            nqs.MultiplyBy(1.0 / totalAcres);
                        }
                        else
                        {
                            // With zero total acres, the set is multiplied by 0 rather than
                            // divided, so that prescription contributes nothing.
                            nqs.MultiplyBy(0);
                        }
                        NPKS_lbsPerAcre thisVRNPKS = new NPKS_lbsPerAcre(nqs);
                        // Per-acre results of separate prescriptions are added together. Two
                        // prescriptions averaging 87.5 and 20 lbs N give 107.5.
                        retval += thisVRNPKS;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns false for every field and contact; neither argument is examined.
        /// </summary>
        public static bool UserHasWriteAccess(this Field field, Contact contact)
        {
            return false;
        }

    }


}
