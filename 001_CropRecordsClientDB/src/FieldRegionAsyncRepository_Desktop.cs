/*
 * Reads a field's border region from the user database. FieldBorder runs one query and maps the
 * first matching row to a FieldRegion. FieldBorderMultipolygon turns that region, or its absence,
 * into geometry, and FieldBorderGeoJsonAsync passes that geometry on as GeoJSON. Each call opens
 * its own connection from the context's UserDBInfo, so no connection is shared between calls.
 */
using CropRecordsPCL.Models.Field.FieldRegion;
using CropRecordsPCL;
using NetTopologySuite.Geometries;
using System.Data.SQLite;
using System.Data;

namespace CropRecordsClientDB;

/// <summary>
/// Field regions over the user database; a field's border is its "Field Border" region, or with
/// allowTemp its "Temporary Field Border" when it has no other.
/// </summary>
[SRDISingletonAsInterfaces]
public class FieldRegionAsyncRepository_Desktop : IFieldRegionAsyncRepository {

	/// <summary>
	/// The context is read again at every query rather than cached, so each call uses whatever
	/// UserDBInfo it holds at that moment.
	/// </summary>
	CRDataContext _dataContext;

	public FieldRegionAsyncRepository_Desktop(CRDataContext dataContext) {
		_dataContext = dataContext;
	}

    public async Task<IFieldRegionProperties> FieldBorder(Guid fieldId, bool allowTemp = false, CancellationToken? cancellationToken = default) {
        // The same DBInfo serves the connection and the FieldRegion built below, so the row and
        // its object refer to one database.
        DBInfo DBInfo = _dataContext.UserDBInfo;
        await using var connection = new SQLiteConnection(DBInfo.ConnectionString);
        connection.Open();
        // Deleted regions are never returned. The ORDER BY expression is 1 for a real border and 0
        // for a temporary one, so DESC puts the real border first and LIMIT 1 keeps only it. With
        // both present, the real one wins. With only a temporary one and allowTemp false, the OR
        // fails and no row comes back.
        await using var cmd = new SQLiteCommand(
            "SELECT * FROM fieldregions WHERE fieldid = @fieldid AND deleted = 0 " +
            "AND (fieldregiontype = @border OR (@allowtemp = 1 AND fieldregiontype = @tempborder)) " +
            "ORDER BY fieldregiontype = @border DESC LIMIT 1;", connection);
        cmd.Parameters.AddWithValue("@fieldid", fieldId);
        cmd.Parameters.AddWithValue("@border", SwatConstants.FieldRegionTypes.FieldBorder);
        cmd.Parameters.AddWithValue("@tempborder", SwatConstants.FieldRegionTypes.TempFieldBorder);
        // The query tests @allowtemp = 1, so the flag is passed as 1 or 0.
        cmd.Parameters.AddWithValue("@allowtemp", allowTemp ? 1 : 0);
        using var dt = new DataTable();
        using var da = new SQLiteDataAdapter(cmd);
        da.Fill(dt);
        // No matching region gives null, which FieldBorderMultipolygon relies on.
        if (dt.Rows.Count == 0)
            return null;
        FieldRegion fieldRegion = new FieldRegion(DBInfo);
        // Only the first row is loaded; the query's LIMIT means there is at most one.
        fieldRegion.LoadFromDataRow(dt.Rows[0]);
        return fieldRegion;
    }

    /// <summary>
    /// An empty MultiPolygon when the field has no border.
    /// </summary>
    public async Task<MultiPolygon> FieldBorderMultipolygon(Guid fieldId, bool allowTemp = false, CancellationToken? cancellationToken = default) {
        var border = await FieldBorder(fieldId, allowTemp, cancellationToken);
        // Absence becomes MultiPolygon.Empty, so callers and the GeoJSON step get a geometry
        // instead of null.
        return border == null ? MultiPolygon.Empty : border.ToMultiPolygon();
    }

    public async Task<string> FieldBorderGeoJsonAsync(Guid fieldId, bool allowTemp = false, CancellationToken? cancellationToken = default) {
        // A field without a border still reaches ToGeoJson, as the empty geometry from
        // FieldBorderMultipolygon.
        return (await FieldBorderMultipolygon(fieldId, allowTemp, cancellationToken)).ToGeoJson();
    }

    public Task<IEnumerable<IFieldRegionProperties>> ForField(Guid fieldId, bool deleted = false, CancellationToken? cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<IFieldRegionProperties>> FarmBorders(Guid farmId, bool allowTemp = false, CancellationToken? cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    #region IAsyncRepository

    public Task<IFieldRegionProperties> ConstructAsync()
    {
        throw new NotSupportedException();
    }

    public Task<bool> SaveAsync(IFieldRegionProperties obj)
    {
        throw new NotSupportedException();
    }

    public Task<bool> DeleteAsync(IFieldRegionProperties obj)
    {
        throw new NotSupportedException();
    }

    public Task<(bool, IFieldRegionProperties)> CreateFromAsync(IFieldRegionProperties instance, bool includeId = false)
    {
        throw new NotSupportedException();
    }

    public Task<(bool, IFieldRegionProperties)> UpdateFromAsync(Guid id, IFieldRegionProperties instance)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<IFieldRegionProperties>> BulkUpdateFromAsync(IEnumerable<IFieldRegionProperties> targets)
    {
        throw new NotSupportedException();
    }

    public Task<IFieldRegionProperties> GetAsync(Guid id, bool returnDeleted = false)
    {
        throw new NotSupportedException();
    }

    public Task<IFieldRegionProperties> GetByIdAsync(Guid id)
    {
        throw new NotSupportedException();
    }

    public IAsyncEnumerable<IFieldRegionProperties> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = null)
    {
        throw new NotSupportedException();
    }

    #endregion
}
