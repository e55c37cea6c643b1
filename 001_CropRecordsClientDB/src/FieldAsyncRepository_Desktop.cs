/*
 * Reads field data for a farm from the user's SQLite database. ForFarmAsync and ActiveForFarmAsync
 * differ only in their SQL, which they hand to LoadFields; LoadFields fills a DataTable and builds
 * one Field per row, each bound to the same DBInfo. The existence checks each open their own
 * connection from the context's UserDBInfo and report whether at least one row came back. Every
 * member in the IAsyncRepository region throws NotSupportedException, so only the query methods
 * here do any work. The CancellationToken arguments are accepted but not passed to any database
 * call.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
using Microsoft.Extensions.Logging;
using System.Data.SQLite;
using System.Data;
using System.Security.Cryptography;

namespace CropRecordsClientDB;


[SRDISingletonAsInterfaces]
public partial class FieldAsyncRepository_Desktop:IFieldAsyncRepository {


	/// <summary>
	/// Read afresh on every call, so each query uses whatever UserDBInfo the context holds at that
	/// moment.
	/// </summary>
	CRDataContext _dataContext;

	public FieldAsyncRepository_Desktop(CRDataContext dataContext) {
		_dataContext = dataContext;

	}

    /// <summary>
    /// The inner join returns a field once per matching farmfieldsettings row, so two link rows for
    /// the same farm and field would list that field twice.
    /// </summary>
    public async Task<IEnumerable<IFieldProperties>> ForFarmAsync(Guid farmId, CancellationToken? cancellationToken) {
        // Only non-deleted fields with a farm-field link for the farm.
        return await LoadFields(
            "SELECT f.* FROM fields f " +
            "INNER JOIN farmfieldsettings ffs ON ffs.fieldid = f.fieldid " +
            "WHERE ffs.farmid = @farmid AND f.deleted = 0",
            farmId);
    }

    /// <summary>
    /// The active flag lives on the farm-field link row, not on the field itself, so one field can
    /// be active for one farm and inactive for another.
    /// </summary>
    public async Task<IEnumerable<IFieldProperties>> ActiveForFarmAsync(Guid farmId, CancellationToken? cancellationToken) {
        // Only active, non-deleted fields for the farm.
        return await LoadFields(
            "SELECT f.* FROM fields f " +
            "INNER JOIN farmfieldsettings ffs ON ffs.fieldid = f.fieldid " +
            "WHERE ffs.farmid = @farmid AND f.deleted = 0 AND ffs.active = 1",
            farmId);
    }

    /// <summary>
    /// Returns true if the given field has a completed SWAT Maps fieldworkorder
    /// with companyid = <paramref name="companyId"/> (or empty guid).
    /// </summary>
    public async Task<bool> HasCompletedSwatMapsJobAsync(Guid fieldId, Guid companyId, CancellationToken? cancellationToken) {
        DBInfo DBInfo = _dataContext.UserDBInfo;
        // A work order whose companyid is Guid.Empty matches whatever companyId is passed. The
        // join also requires at least one fieldoperations row, so a completed work order with no
        // operations does not count. LIMIT 1 stops at the first hit because only existence
        // matters.
        string sql =
            "SELECT 1 FROM fieldworkorders FWO " +
            "INNER JOIN fieldoperations FO ON FO.fieldworkorderid = FWO.fieldworkorderid " +
            "WHERE FWO.fieldid = @fieldid AND FWO.deleted = 0 AND FWO.isswatmapsworkorder = 1 " +
            "AND FWO.completed = 1 AND (companyid = @companyid OR companyid = @emptyguid) LIMIT 1;";

        await using var connection = new SQLiteConnection(DBInfo.ConnectionString);
        connection.Open();
        await using var cmd = new SQLiteCommand(sql, connection);
        cmd.Parameters.AddWithValue("@fieldid", fieldId);
        cmd.Parameters.AddWithValue("@companyid", companyId);
        cmd.Parameters.AddWithValue("@emptyguid", Guid.Empty);
        // HasRows answers the question without reading the row's value.
        using var reader = cmd.ExecuteReader();
        return reader.HasRows;
    }

    /// <summary>
    /// Returns true if the given field has any 'Made SWAT Maps' operation recorded against it.
    /// </summary>
    public async Task<bool> HasMadeSwatMapsOperationAsync(Guid fieldId, CancellationToken? cancellationToken) {
        DBInfo DBInfo = _dataContext.UserDBInfo;
        // An operation counts only when neither it nor its work order is flagged deleted, and its
        // subtype text equals the literal in the query.
        string sql =
            "SELECT 1 FROM fieldworkorders FWO " +
            "INNER JOIN fieldoperations FO ON FO.fieldworkorderid = FWO.fieldworkorderid " +
            "WHERE FWO.fieldid = @fieldid AND FWO.deleted = 0 AND FO.deleted = 0 " +
            "AND FO.fieldoperationsubtype = 'Made SWAT Maps' LIMIT 1;";

        await using var connection = new SQLiteConnection(DBInfo.ConnectionString);
        connection.Open();
        await using var cmd = new SQLiteCommand(sql, connection);
        cmd.Parameters.AddWithValue("@fieldid", fieldId);
        using var reader = cmd.ExecuteReader();
        return reader.HasRows;
    }

    private async Task<IEnumerable<IFieldProperties>> LoadFields(string sql, Guid farmId) {
        List<IFieldProperties> fields = new List<IFieldProperties>();
        DBInfo DBInfo = _dataContext.UserDBInfo;
        await using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString)) {
            connection.Open();
            await using (SQLiteCommand cmd = new SQLiteCommand(sql, connection)) {
                cmd.Parameters.AddWithValue("@farmid", farmId);
                using (DataTable dt = new DataTable()) {
                    using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd)) {
                        // Fill reads every matching row into the table first; the Field objects
                        // are then built from the table's rows.
                        da.Fill(dt);
                        foreach (DataRow row in dt.Rows) {
                            // Each Field gets the DBInfo used for this query, and its values come
                            // from LoadFromDataRow.
                            Field field = new Field(DBInfo);
                            field.LoadFromDataRow(row);
                            fields.Add(field);
                        }
                        return fields;
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when the field has a farm-field link row for the farm.
    /// </summary>
    public async Task<bool> BelongsToFarmAsync(Guid fieldId, Guid farmId, CancellationToken? cancellationToken) {
        DBInfo DBInfo = _dataContext.UserDBInfo;
        await using var connection = new SQLiteConnection(DBInfo.ConnectionString);
        connection.Open();
        // Unlike the farm queries, this one does not check any deleted flag; any link row for the
        // pair counts.
        await using var command = new SQLiteCommand("SELECT 1 FROM farmfieldsettings WHERE fieldid = @fieldid AND farmid = @farmid LIMIT 1;", connection);
        command.Parameters.AddWithValue("@fieldid", fieldId);
        command.Parameters.AddWithValue("@farmid", farmId);
        // ExecuteScalarAsync yields null when the query returns no row and 1 when it finds one, so
        // the null check alone decides the answer.
        return await command.ExecuteScalarAsync() != null;
    }

    #region IAsyncRepository

    /// <summary>
    /// All members of this region throw NotSupportedException, so callers must not route saves or
    /// id lookups for fields through this repository.
    /// </summary>
    public Task<IFieldProperties> ConstructAsync()
    {
        throw new NotSupportedException();
    }

    public Task<bool> SaveAsync(IFieldProperties obj)
    {
        throw new NotSupportedException();
    }

    public Task<bool> DeleteAsync(IFieldProperties obj)
    {
        throw new NotSupportedException();
    }

    public Task<(bool, IFieldProperties)> CreateFromAsync(IFieldProperties instance, bool includeId = false)
    {
        throw new NotSupportedException();
    }

    public Task<(bool, IFieldProperties)> UpdateFromAsync(Guid id, IFieldProperties instance)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<IFieldProperties>> BulkUpdateFromAsync(IEnumerable<IFieldProperties> targets)
    {
        throw new NotSupportedException();
    }

    public Task<IFieldProperties> GetAsync(Guid id, bool returnDeleted = false)
    {
        throw new NotSupportedException();
    }

    public Task<IFieldProperties> GetByIdAsync(Guid id)
    {
        throw new NotSupportedException();
    }

    public IAsyncEnumerable<IFieldProperties> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = null)
    {
        throw new NotSupportedException();
    }

    #endregion
}
