/*
 * Handles a spray report's work orders in the client SQLite database. It lists them in sortorder,
 * lists the fields they reach, attaches field work orders without repeating ones already present,
 * and moves one up or down by swapping sortorder with its neighbour. SprayReportWorkOrders is the
 * shared read path: AddFieldWorkOrders, MoveUp and MoveDown each call it first and then save rows
 * one at a time.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB;

[SRDISingleton]
public class SprayReport_Manager
{
    /// <summary>
    /// Write access follows the report's farm.
    /// </summary>
    public static bool UserHasWriteAccess(SprayReport sprayReport, Contact contact)
    {
        // A Farm_Desktop is built from the report's DBInfo and FarmID and the check is handed to
        // Farm_Manager.
        return Farm_Manager.UserHasWriteAccess(new Farm_Desktop(sprayReport.DBInfo, sprayReport.FarmID), contact);
    }

    ILogger<SprayReport_Manager> _logger;

    public SprayReport_Manager(ILogger<SprayReport_Manager> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Only the IDs of non-deleted rows are read, and each SprayReportWorkOrder is built from its
    /// ID with the report's DBInfo. If none match, the list is empty.
    /// </summary>
    public static List<SprayReportWorkOrder> SprayReportWorkOrders(SprayReport sprayReport)
    {
        List<SprayReportWorkOrder> Results = new List<SprayReportWorkOrder>();
        string sql = "SELECT sprayreportworkorders.sprayreportworkorderid FROM sprayreportworkorders WHERE (sprayreportworkorders.deleted=0) and (sprayreportworkorders.sprayreportid=@sprayreportid) ORDER BY sprayreportworkorders.sortorder;";
        using (var sqliteConnection = new SQLiteConnection(sprayReport.DBInfo.ConnectionString))
        {
            sqliteConnection.Open();
            using var sqliteCommand = new SQLiteCommand(sql, sqliteConnection);
            sqliteCommand.Parameters.AddWithValue("@sprayreportid", sprayReport.SprayReportID); //don't bind runtime inputs in text you'll regret it later sql
            using var dataTable = new DataTable();
            using CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sqlDataAdapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqliteCommand, sprayReport.TimingLogger);
            sqlDataAdapter.Fill(dataTable);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    Guid sprayReportWorkOrder = (Guid)row["sprayreportworkorderid"];
                    Results.Add(new SprayReportWorkOrder(sprayReport.DBInfo, sprayReportWorkOrder));
                }
            }
            sqliteConnection.Close();
        }
        //NOTE: data is order by sortorder ascending
        return Results;
    }

    /// <summary>
    /// Follows each non-deleted work order of the report through its field work order and crop
    /// planting to the field. DISTINCT applies to the (fieldid, fieldname) pair, and there is no
    /// ORDER BY. If TryQuery fails, the list is empty.
    /// </summary>
    public List<(Guid FieldID, string FieldName)> GetFieldList(SprayReport sprayReport)
    {
        var Sql = "SELECT distinct(f.fieldid), f.fieldname " +
            "FROM sprayreportworkorders swo " +
            "INNER JOIN fieldworkorders fwo ON fwo.fieldworkorderid = swo.fieldworkorderid " +
            "INNER JOIN cropplantings cp ON cp.cropplantingid = fwo.cropplantingid " +
            "INNER JOIN fields f ON f.fieldid = cp.fieldid " +
            "WHERE swo.deleted = 0 AND swo.sprayreportid = @sprayreportid;";
        var Results = new List<(Guid FieldID, string FieldName)>();
        var parameters = new List<(string, object)> { ("@sprayreportid", sprayReport.SprayReportID) };
        if (SQLiteHelper.TryQuery(sprayReport.DBInfo, Sql, parameters, out DataTable Table))
        {
            foreach (DataRow row in Table.Rows)
            {
                Guid fieldID = (Guid)row["fieldid"];
                string fieldname = row["fieldname"].ToString();
                Results.Add((fieldID, fieldname));
            }
            // The table is disposed only on the success path, since it is only used there.
            Table.Dispose();
        }
        return Results;
    }

    /// <summary>
    /// Saves a new SprayReportWorkOrder for each given field work order not already on the report.
    /// Returns true when the loop finishes, or false after logging an exception. Saves made before
    /// an exception are not undone here.
    /// </summary>
    public bool AddFieldWorkOrders(SprayReport sprayReport, List<FieldWorkOrder> fieldworkorders)
    {
        //add field workorders to spray
        bool Results = false;
        try
        {
            List<Guid> existingFWOID = new();
            foreach (var item in SprayReportWorkOrders(sprayReport))
            {
                if (!existingFWOID.Contains(item.FieldWorkOrderID))
                {
                    existingFWOID.Add(item.FieldWorkOrderID);
                }
            }

            foreach (FieldWorkOrder fwo in fieldworkorders)
            {
                // existingFWOID is not extended inside this loop, so an ID repeated in
                // fieldworkorders is added once per repetition.
                if (!existingFWOID.Contains(fwo.FieldWorkOrderID))
                {
                    SprayReportWorkOrder newSRWO = new SprayReportWorkOrder(sprayReport.DBInfo);
                    newSRWO.SprayReportID = sprayReport.SprayReportID;
                    newSRWO.FieldWorkOrderID = fwo.FieldWorkOrderID;
                    newSRWO.Save();
                }
            }
            Results = true;
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex.ToString());
        }
        return Results;
    }

    /// <summary>
    /// Swaps sortorder with the item directly above the target in the freshly read order and saves
    /// both. For example, sort orders 10, 20, 30: moving the 20 item gives it 10 and the former
    /// first item 20.
    /// </summary>
    public SprayReportWorkOrder MoveUp(SprayReport sprayReport, SprayReportWorkOrder sprayReportWorkOrderToMoveUp)
    {
        bool Moved = false;
        List<SprayReportWorkOrder> sprayReportWorkOrders = SprayReportWorkOrders(sprayReport);
        SprayReportWorkOrder PreviousSpraySRWO = null;
        foreach (var sprayReportWorkOrder in sprayReportWorkOrders)
        {
            if (sprayReportWorkOrder.SprayReportWorkOrderID == sprayReportWorkOrderToMoveUp.SprayReportWorkOrderID)
            {
                //moving up the list is the same as swapping sort orders with the previous.
                //if this is first record, no point in swapping, it will become a noop
                if (PreviousSpraySRWO == null)
                {
                    //break the loop we found what we need
                    break;
                }

                //swap sortorder
                long temp = PreviousSpraySRWO.SortOrder;
                long temp2 = sprayReportWorkOrder.SortOrder;

                //swap check, to avoid dirty down the road. upon edit and save later this one is not made dirty
                if (temp == temp2)
                {
                    // With equal values the swap would change nothing. Bumping the value given to
                    // the previous item puts it after the target. For example, both at 5 becomes
                    // target 5 and previous 6.
                    temp2++;
                }

                sprayReportWorkOrder.SortOrder = temp;
                PreviousSpraySRWO.SortOrder = temp2;

                // Two separate saves. The order shown only takes full effect once both succeed.
                sprayReportWorkOrder.Save();
                PreviousSpraySRWO.Save();

                Moved = true;
                break;
            }
            PreviousSpraySRWO = sprayReportWorkOrder;
        }
        if(!Moved)
        {
            // Null when the target is first in the list or is not among the report's work orders.
            return null;
        }
        // The neighbour it swapped with, now holding the target's old position.
        return PreviousSpraySRWO;
    }

    /// <summary>
    /// Swaps sortorder with the item directly after the target and saves both. Returns that item,
    /// or null when the target is last or not found.
    /// </summary>
    public SprayReportWorkOrder MoveDown(SprayReport sprayReport, SprayReportWorkOrder sprayReportWorkOrderToMoveDown)
    {
        bool Moved = false;
        List<SprayReportWorkOrder> sprayReportWorkOrders = SprayReportWorkOrders(sprayReport);
        SprayReportWorkOrder NextSpraySRWO = null;
        bool foundCut = false;
        //this is the cheapest(less allocations) way of doing it at sacrifice of more loops
        foreach (var sprayReportWorkOrder in sprayReportWorkOrders)
        {
            // foundCut is set after this check, so the swap runs on the iteration after the target
            // is seen, which is its next neighbour.
            if (foundCut)
            {
                //swap sortorder with next one and save either to db. order by this after db query in subsequent queries to get info
                long temp = sprayReportWorkOrder.SortOrder;
                long temp2 = sprayReportWorkOrderToMoveDown.SortOrder;

                //swap check, to avoid dirty down the road
                if (temp == temp2)
                {
                    // With equal values the target gets one more than the next item. For example,
                    // both at 7 becomes next 7 and target 8.
                    temp++;
                }

                sprayReportWorkOrder.SortOrder = temp2;
                // Here the caller's instance, not the freshly read copy, receives the new
                // sortorder and is saved.
                sprayReportWorkOrderToMoveDown.SortOrder = temp;

                sprayReportWorkOrder.Save();
                sprayReportWorkOrderToMoveDown.Save();

                NextSpraySRWO = sprayReportWorkOrder;
                Moved = true;
                //break the loop we found what we need
                break;
            }
            if (sprayReportWorkOrder.SprayReportWorkOrderID == sprayReportWorkOrderToMoveDown.SprayReportWorkOrderID)
            {
                foundCut = true;
            }
        }
        if(!Moved)
        {
            return null;
        }
        return NextSpraySRWO;
    }
}
