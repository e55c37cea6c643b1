/*
 * Extension methods that manage the prescriptions linked to a variable rate map report: listing,
 * adding, reordering, deleting and access checks. Order within a report is held in each link's
 * sortorder column. VariableRateMapReportPrescriptions returns the live links in that order, and
 * MoveUp, MoveDown, GetPrecedingPrescription, CheckAndFixPrescriptionSortOrder and DeleteFull all
 * work on its result. Reordering swaps sortorder values between neighbours and saves both rows at
 * once, so each call reloads the list from the database. AddPrescription combines the add step
 * with repeated MoveUp calls to place a new link by field.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public static class VariableRateMapReport_Manager
    {
        /// <summary>
        /// Returns the report's non-deleted links ordered by sortorder. A link is left out when its
        /// VariableRatePrescription does not exist or is deleted, so positions used by the
        /// reordering methods count only the links that remain.
        /// </summary>
        public static List<VariableRateMapReportPrescription> VariableRateMapReportPrescriptions(this VariableRateMapReport variableratemapReport)
        {
            /* on Client*/
            List<VariableRateMapReportPrescription> sl = new List<VariableRateMapReportPrescription>();
            string sqlTxt =
               "SELECT " +
               "variableratemapreportprescriptions.variableratemapreportprescriptionid " +
               "FROM variableratemapreportprescriptions " +
               "WHERE " +
               "(variableratemapreportprescriptions.deleted=0) and " +
                "(variableratemapreportprescriptions.variableratemapreportid=@variableratemapreportid) " +
               "ORDER BY variableratemapreportprescriptions.sortorder;";

            using (SQLiteConnection cnSQLite = new SQLiteConnection(variableratemapReport.DBInfo.ConnectionString))
            {
                cnSQLite.Open();
                using (SQLiteCommand cmdSQLite = new SQLiteCommand(sqlTxt, cnSQLite))
                {
                    cmdSQLite.Parameters.AddWithValue("@variableratemapreportid", variableratemapReport.VariableRateMapReportID);

                    using (DataTable dataTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmdSQLite,
                            variableratemapReport.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);
                            // An empty result leaves the list empty; the caller gets an empty
                            // list, not null.
                            if ((dataTable != null) && (dataTable.Rows.Count > 0))
                            {
                                foreach (DataRow dataRow in dataTable.Rows)
                                {
                                    Guid variableRateMapReportPrescriptionID = (Guid)dataRow["variableratemapreportprescriptionid"];
                                    VariableRateMapReportPrescription variableRateMapReportPrescription =
                                        new VariableRateMapReportPrescription(variableratemapReport.DBInfo, variableRateMapReportPrescriptionID);

                                    // Each link constructs its VariableRatePrescription here.
                                    // Links whose prescription is missing or soft-deleted are
                                    // dropped even though the link row itself is live.
                                    if (variableRateMapReportPrescription.VariableRatePrescription.ExistsInDatabase &&
                                        !variableRateMapReportPrescription.VariableRatePrescription.Deleted)
                                    {
                                        sl.Add(variableRateMapReportPrescription);
                                    }

                                }
                            }
                        }
                    }
                }
                cnSQLite.Close();
            }
            return sl;
        }

        /// <summary>
        /// Returns the report's non-deleted links sorted by the name of the field their
        /// prescription belongs to. The inner joins drop a link whose prescription or field row is
        /// absent. Unlike VariableRateMapReportPrescriptions, this method does not check the
        /// prescription's Deleted flag.
        /// </summary>
        public static List<VariableRateMapReportPrescription> VariableRateMapReportPrescriptionsOrderByFieldName(this VariableRateMapReport variableratemapReport)
        {
            /* on Client*/
            List<VariableRateMapReportPrescription> vrmrps = new List<VariableRateMapReportPrescription>();
            string sqlTxt =
               "SELECT fields.fieldname, " +
               "variableratemapreportprescriptions.variableratemapreportprescriptionid " +
               "FROM variableratemapreportprescriptions " +
               "inner join variablerateprescriptions on variableratemapreportprescriptions.variablerateprescriptionid = variablerateprescriptions.variablerateprescriptionid " +
               "INNER JOIN fields on variablerateprescriptions.fieldid = fields.fieldid " +
               "WHERE " +
               "(variableratemapreportprescriptions.deleted=0) and " +
                "(variableratemapreportprescriptions.variableratemapreportid=@variableratemapreportid) " +
               "ORDER BY fields.fieldname, variableratemapreportprescriptions.sortorder;";

            using (SQLiteConnection cnSQLite = new SQLiteConnection(variableratemapReport.DBInfo.ConnectionString))
            {
                cnSQLite.Open();
                using (SQLiteCommand cmdSQLite = new SQLiteCommand(sqlTxt, cnSQLite))
                {
                    cmdSQLite.Parameters.AddWithValue("@variableratemapreportid", variableratemapReport.VariableRateMapReportID);

                    using (DataTable dataTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmdSQLite,
                            variableratemapReport.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);
                            if ((dataTable != null) && (dataTable.Rows.Count > 0))
                            {
                                // The SQL ORDER BY is replaced by reordering the rows through
                                // DataTable_Helper.ToNaturalNumericOrder on fieldname.
                                foreach (DataRow dataRow in DataTable_Helper.ToNaturalNumericOrder(dataTable, "fieldname").Rows)
                                {
                                    Guid variableRateMapReportPrescriptionID = (Guid)dataRow["variableratemapreportprescriptionid"];

                                    vrmrps.Add(new VariableRateMapReportPrescription(variableratemapReport.DBInfo, variableRateMapReportPrescriptionID));

                                }
                            }
                        }
                    }
                }
                cnSQLite.Close();
            }
            return vrmrps;
        }

        /// <summary>
        /// Filters the farm's prescriptions that are on no report, keeping those dated within the
        /// range and whose file name matches the wildcard filter. Matching prescriptions are
        /// returned as new objects reloaded by ID; nothing is saved.
        /// </summary>
        public static List<VariableRatePrescription> GetPrescriptionsNotOnAnyReportByDate(this Farm_Desktop farm, DateTime startDate, DateTime endDate, String DescriptionFilter)
        {
            List<VariableRatePrescription> returnValue = new List<VariableRatePrescription>();
            List<VariableRatePrescription> unreportedPrescriptions = Farm_Manager.GetPrescriptionsNotOnAnyReport(farm);
            if (unreportedPrescriptions.Count > 0)
            {
                foreach (VariableRatePrescription variableratesoilsample in unreportedPrescriptions)
                {
                    DateTime testDateTime = variableratesoilsample.PrescriptionDate;
                    // Both ends of the range are inclusive. A prescription dated exactly at
                    // endDate is kept, while one a moment after it is not.
                    if (testDateTime >= startDate && testDateTime <= endDate)
                    {
                        bool addItem = true;

                        // An empty filter turns off name matching; otherwise the file name must
                        // match the wildcard pattern, ignoring case.
                        if (DescriptionFilter != "")
                        {
                            Wildcard wildcardPhrase = new Wildcard(DescriptionFilter, RegexOptions.IgnoreCase);
                            if (!wildcardPhrase.IsMatch(variableratesoilsample.PrescriptionFileName))
                            {
                                addItem = false;
                            }
                        }
                        if (addItem)
                        {
                            returnValue.Add(new VariableRatePrescription(variableratesoilsample.DBInfo, variableratesoilsample.VariableRatePrescriptionID));
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Uses the same date and wildcard tests as GetPrescriptionsNotOnAnyReportByDate, but saves
        /// a new link to this report for each match instead of returning them. Links are saved one
        /// by one in the order the unreported list gives, with no sortorder set here.
        /// </summary>
        public static void AddPrescriptionsByDate(this VariableRateMapReport variableRateMapReport, DateTime StartDate, DateTime EndDate, String DescriptionFilter)
        {
            List<VariableRatePrescription> unreportedPrescriptions = Farm_Manager.GetPrescriptionsNotOnAnyReport(variableRateMapReport.Farm);
            if (unreportedPrescriptions.Count > 0)
            {
                foreach (VariableRatePrescription variableratesoilsample in unreportedPrescriptions)
                {
                    DateTime testDateTime = variableratesoilsample.PrescriptionDate;
                    if (testDateTime >= StartDate & testDateTime <= EndDate)
                    {
                        bool addItem = true;
                        if (String.Compare(DescriptionFilter, "") != 0)
                        {
                            Wildcard wildcardPhrase = new Wildcard(DescriptionFilter, RegexOptions.IgnoreCase);
                            if (!wildcardPhrase.IsMatch(variableratesoilsample.PrescriptionFileName))
                            {
                                addItem = false;
                            }
                        }
                        if (addItem)
                        {
                            // Each match becomes a new link row saved immediately, so a failure
                            // partway leaves the earlier links saved.
                            VariableRateMapReportPrescription variableratemapReportPrescription = new VariableRateMapReportPrescription(variableRateMapReport.DBInfo);
                            variableratemapReportPrescription.VariableRateMapReportID = variableRateMapReport.VariableRateMapReportID;
                            variableratemapReportPrescription.VariableRatePrescriptionID = variableratesoilsample.VariableRatePrescriptionID;
                            variableratemapReportPrescription.Save(Guid.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves a link from this report to the prescription, then moves it up until the link
        /// before it does not have a later field. For example, with existing links for fields B and
        /// D and a new link for C, one MoveUp swaps C above D, and the loop stops because B does
        /// not compare after C.
        /// </summary>
        public static void AddPrescription(this VariableRateMapReport variableRateMapReport, VariableRatePrescription variableRatePrescription)
        {
            List<VariableRatePrescription> unreportedPrescriptions = Farm_Manager.GetPrescriptionsNotOnAnyReport(variableRateMapReport.Farm);

            VariableRateMapReportPrescription variableratemapReportPrescription = new VariableRateMapReportPrescription(variableRateMapReport.DBInfo);
            variableratemapReportPrescription.VariableRateMapReportID = variableRateMapReport.VariableRateMapReportID;
            variableratemapReportPrescription.VariableRatePrescriptionID = variableRatePrescription.VariableRatePrescriptionID;
            variableratemapReportPrescription.Save(Guid.Empty);

            // move the newly added field to the right location in the list before returning. 
            // This requires that the newly added field be moved up the list until the previous field is no longer after the 
            // next field in the list
            bool done = false;
            // Each pass reloads the list inside GetPrecedingPrescription and MoveUp, so the loop
            // sees the sortorder values saved by the previous swap.
            while (!done)
            {
                VariableRateMapReportPrescription variableratemapReportPrescription_prev = GetPrecedingPrescription(variableRateMapReport, variableratemapReportPrescription);
                if (variableratemapReportPrescription_prev != null)
                {
                    // Fields are compared through Field.CompareTo; a tie or an earlier preceding
                    // field ends the loop, so links for the same field keep their relative order.
                    if (variableratemapReportPrescription_prev.VariableRatePrescription.CropPlanting.Field.CompareTo(variableratemapReportPrescription.VariableRatePrescription.CropPlanting.Field) > 0)
                    {
                        MoveUp(variableRateMapReport, variableratemapReportPrescription);
                    }
                    else
                    {
                        done = true;
                    }
                }
                else
                {
                    done = true;
                }
            }
        }

        /// <summary>
        /// Deletes the links returned by VariableRateMapReportPrescriptions, then the report
        /// itself, and returns the report delete result. Links left out of that list because their
        /// prescription is missing or deleted are not touched here.
        /// </summary>
        public static Boolean DeleteFull(this VariableRateMapReport variableRateMapReport, Guid sourceScreen)
        {
            List<VariableRateMapReportPrescription> prescriptions = variableRateMapReport.VariableRateMapReportPrescriptions();

            foreach (VariableRateMapReportPrescription ps in prescriptions)
            {
                ps.Delete(Guid.Empty);
            }
            return variableRateMapReport.Delete(sourceScreen);
        }

        /// <summary>
        /// Swaps the given link's sortorder with the link before it in
        /// VariableRateMapReportPrescriptions, saves both, and returns the link that is now below.
        /// It returns null when the link is first or is not in the list. The match is by ID, so the
        /// caller's object is not modified.
        /// </summary>
        public static VariableRateMapReportPrescription? MoveUp(this VariableRateMapReport variableRateMapReport,
            VariableRateMapReportPrescription variableRateMapReportPrescriptionToMoveUp)
        {
            Boolean didSomething = false;
            List<VariableRateMapReportPrescription> variableRateMapReportPrescriptions = variableRateMapReport.VariableRateMapReportPrescriptions();
            VariableRateMapReportPrescription? variableRateMapReportPrescriptionBelowPrevious = null;
            VariableRateMapReportPrescription? prevsr = null;
            foreach (VariableRateMapReportPrescription variableRateMapReportPrescription in variableRateMapReportPrescriptions)
            {
                if (variableRateMapReportPrescription.VariableRateMapReportPrescriptionID == variableRateMapReportPrescriptionToMoveUp.VariableRateMapReportPrescriptionID)
                {
                    if (prevsr != null)
                    {
                        long prevSortOrder = prevsr.SortOrder;
                        long aftSortOrder = variableRateMapReportPrescription.SortOrder;
                        // Equal values would make the swap a no-op. For example, with 3 and 3 the
                        // moved link gets 3 and the former predecessor gets 4, so the predecessor
                        // now sorts after it; with 2 and 5 they simply become 5 and 2.
                        if (prevSortOrder == aftSortOrder)
                        {
                            aftSortOrder += 1;
                        }
                        variableRateMapReportPrescription.SortOrder = prevSortOrder;
                        prevsr.SortOrder = aftSortOrder;
                        variableRateMapReportPrescription.Save(Guid.Empty);
                        prevsr.Save(Guid.Empty);
                        didSomething = true;
                        variableRateMapReportPrescriptionBelowPrevious = prevsr;
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
                prevsr = variableRateMapReportPrescription;
            }
            if (didSomething)
            {
                return variableRateMapReportPrescriptionBelowPrevious;

            }
            else { return null; }
        }

        /// <summary>
        /// Finds the given link by ID, then swaps sortorder with the next link in the list, saves
        /// both, and returns the link now above. It returns null when the link is last or absent.
        /// The caller's object is updated and saved here, so its SortOrder changes in place.
        /// </summary>
        public static VariableRateMapReportPrescription? MoveDown(this VariableRateMapReport variableRateMapReport,
            VariableRateMapReportPrescription variableRateMapReportPrescriptionToMoveDown)
        {
            Boolean didSomething = false;
            List<VariableRateMapReportPrescription> variableRateMapReportPrescriptions = variableRateMapReport.VariableRateMapReportPrescriptions();
            VariableRateMapReportPrescription? aftsr = null;
            Boolean previousMatches = false;
            foreach (VariableRateMapReportPrescription variableRateMapReportPrescription in variableRateMapReportPrescriptions)
            {
                if (previousMatches)
                {
                    long prevSortOrder = variableRateMapReportPrescription.SortOrder;
                    long aftSortOrder = variableRateMapReportPrescriptionToMoveDown.SortOrder;
                    // With equal values, such as 3 and 3, the following link takes 3 and the moved
                    // link gets 4, so the moved link ends below.
                    if (prevSortOrder == aftSortOrder)
                    {
                        prevSortOrder += 1;
                    }
                    variableRateMapReportPrescription.SortOrder = aftSortOrder;
                    variableRateMapReportPrescriptionToMoveDown.SortOrder = prevSortOrder;
                    variableRateMapReportPrescription.Save(Guid.Empty);
                    variableRateMapReportPrescriptionToMoveDown.Save(Guid.Empty);
                    aftsr = variableRateMapReportPrescription;
                    didSomething = true;
                    break;
                }
                if (variableRateMapReportPrescription.VariableRateMapReportPrescriptionID == variableRateMapReportPrescriptionToMoveDown.VariableRateMapReportPrescriptionID)
                {
                    previousMatches = true;
                    continue;
                }
                else { continue; }
            }
            if (didSomething)
            {
                return aftsr;

            }
            else { return null; }
        }

        /// <summary>
        /// Returns the link just before the given one in VariableRateMapReportPrescriptions,
        /// matched by ID, or null when it is first or not found.
        /// </summary>
        public static VariableRateMapReportPrescription? GetPrecedingPrescription(this VariableRateMapReport variableRateMapReport,
            VariableRateMapReportPrescription variableRateMapReportPrescription)
        {
            VariableRateMapReportPrescription? returnValue = null;
            int iCount = 0;
            List<VariableRateMapReportPrescription> variableRateMapReportPrescriptions = variableRateMapReport.VariableRateMapReportPrescriptions();
            foreach (VariableRateMapReportPrescription vrmrp in variableRateMapReportPrescriptions)
            {
                if (vrmrp.VariableRateMapReportPrescriptionID == variableRateMapReportPrescription.VariableRateMapReportPrescriptionID)
                {
                    if (iCount > 0)
                    {
                        returnValue = variableRateMapReportPrescriptions[iCount - 1];
                        break;
                    }
                    else { break; }
                }
                iCount++;
            }
            return returnValue;
        }

        /// <summary>
        /// Walks the links in sortorder order and renumbers any link whose value is not greater
        /// than the last, saving only those links. This restores strictly increasing values while
        /// leaving larger gaps alone.
        /// </summary>
        public static void CheckAndFixPrescriptionSortOrder(this VariableRateMapReport variableRateMapReport)
        {
            long lastPriorityNumber = -1;
            List<VariableRateMapReportPrescription> variableRateMapReportPrescriptions = variableRateMapReport.VariableRateMapReportPrescriptions();
            foreach (VariableRateMapReportPrescription variableRateMapReportPrescription in variableRateMapReportPrescriptions)
            {
                // Example: values 0, 0, 1, 5 become 0, 1, 2, 5. The second 0 becomes 1, the
                // following 1 becomes 2, and 5 is kept because 5 is greater than 2.
                if (lastPriorityNumber < variableRateMapReportPrescription.SortOrder)
                {
                    lastPriorityNumber = variableRateMapReportPrescription.SortOrder;
                }
                else
                {
                    variableRateMapReportPrescription.SortOrder = lastPriorityNumber + 1;
                    variableRateMapReportPrescription.Save(Guid.Empty);
                    lastPriorityNumber++;
                }
            }
        }

        /// <summary>
        /// Grants write access only when the contact has a farm contact record for the report's
        /// farm that exists in the database and is a consultant or a farmer. Every other case
        /// returns false.
        /// </summary>
        public static bool UserHasWriteAccess(this VariableRateMapReport variableratemapreport,
            Contact contact)
        {
            bool returnvalue = false;
            FarmContact farmcontact = Farm_Manager.GetFarmContact(new Farm_Desktop(variableratemapreport.DBInfo, variableratemapreport.FarmID), contact);
            if (farmcontact != null)
            {
                if (farmcontact.ExistsInDatabase)
                {
                    if (farmcontact.IsConsultant ||
                        farmcontact.IsFarmer)
                    {
                        returnvalue = true;
                    }
                }
            }
            return returnvalue;
        }
    }
}
