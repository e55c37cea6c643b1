#if DESKTOP
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsClientDB;

[SRDISingletonAsInterfaces]
public class SprayReportWorkOrderAsyncRepository_Desktop : ISprayReportWorkOrderAsyncRepository
{
    CRDataContext _db;

    public SprayReportWorkOrderAsyncRepository_Desktop(CRDataContext dataContext)
    {
        _db = dataContext;
    }

    public async Task<IEnumerable<ISprayReportWorkOrder>> ForSprayReportAsync(Guid sprayReportId, CancellationToken? cancellationToken = null)
    {
        List<ISprayReportWorkOrder> Results = new();

        var dbinfo = _db.UserDBInfo;
        await using var sqliteConnection = new SQLiteConnection(dbinfo.ConnectionString);
        sqliteConnection.Open();
        await using var sqliteCommand = new SQLiteCommand($"SELECT * FROM sprayreportworkorders WHERE deleted=0 AND sprayreportid=@sprayreportid ORDER BY sortorder;", sqliteConnection);
        sqliteCommand.Parameters.AddWithValue("@sprayreportid", sprayReportId);
        using var dataTable = new DataTable();
        using var sqlDataAdapter = new SQLiteDataAdapter(sqliteCommand);
        sqlDataAdapter.Fill(dataTable);

        foreach (DataRow row in dataTable.Rows)
        {
            var item = new SprayReportWorkOrder(dbinfo);
            item.SprayReportWorkOrderID = (Guid)row["sprayreportworkorderid"];
            item.SprayReportID = (Guid)row["sprayreportid"];
            item.FieldWorkOrderID = (Guid)row["fieldworkorderid"];
            item.SortOrder = (long)row["sortorder"];
            Results.Add(item);
        }

        sqliteConnection.Close();

        return Results;
    }

    public Task<ISprayReportWorkOrder> ConstructAsync()
    {
        throw new NotImplementedException();
    }

    public Task<bool> SaveAsync(ISprayReportWorkOrder obj)
    {
        throw new NotImplementedException();
    }

    public Task<bool> DeleteAsync(ISprayReportWorkOrder obj)
    {
        throw new NotImplementedException();
    }

    public Task<(bool, ISprayReportWorkOrder)> CreateFromAsync(ISprayReportWorkOrder instance, bool includeId = false)
    {
        throw new NotImplementedException();
    }

    public Task<(bool, ISprayReportWorkOrder)> UpdateFromAsync(Guid id, ISprayReportWorkOrder instance)
    {
        throw new NotImplementedException();
    }

    public Task<IEnumerable<ISprayReportWorkOrder>> BulkUpdateFromAsync(IEnumerable<ISprayReportWorkOrder> targets)
    {
        throw new NotImplementedException();
    }

    public Task<ISprayReportWorkOrder> GetAsync(Guid id, bool returnDeleted = false)
    {
        throw new NotImplementedException();
    }

    public Task<ISprayReportWorkOrder> GetByIdAsync(Guid id)
    {
        throw new NotImplementedException();
    }

    public IAsyncEnumerable<ISprayReportWorkOrder> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = null)
    {
        throw new NotImplementedException();
    }
}
#endif
