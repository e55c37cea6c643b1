/*
 * Reads a fertility plan's blends and crop plantings from the local SQLite database and wraps each
 * result in small private holder classes that satisfy the repository's generic "full" interfaces.
 * FullBlends and FullCropPlantings each open their own connection, fill a DataTable from one
 * joined query, and build model objects row by row, with further lookups through the Blend,
 * Fertilizer and CropPlanting constructors. FullCropPlantingBlends calls both of those first, then
 * queries the blend associations once per planting and joins them to the blends in memory.
 * RemoveCropPlantingBlendDuplicates does nothing, and the remaining repository members throw
 * NotSupportedException. The only shared state is the injected data context, whose UserDBInfo
 * supplies the connection details for every query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB;

/// <summary>
/// Desktop implementation of the fertility plan async repository, reading directly
/// from the local SQLite database with DBInfo constructed once per call.
/// </summary>
[SRDISingletonAsInterfaces]
public class FertilityPlanAsyncRepository_Desktop : IFertilityPlanAsyncRepository
{
    /// <summary>
    /// Injected data context. Each method reads UserDBInfo from it when the method starts rather
    /// than caching it in a field, so every call uses whatever user database the context points to
    /// at that moment.
    /// </summary>
    private CRDataContext adx;

    public FertilityPlanAsyncRepository_Desktop(CRDataContext dataContext)
    {
        adx = dataContext;
    }

    /// <summary>
    /// Property bag returned by FullBlends. FertilityPlanBlend is always set here. Blend and
    /// Fertilizer stay null when the row has no usable blend id or fertilizer id.
    /// </summary>
    private class DesktopFullBlend : IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties>
    {
        public IFertilityPlanBlendProperties FertilityPlanBlend { get; set; } = null!;
        public IBlendProperties? Blend { get; set; }
        public IFertilizerProperties? Fertilizer { get; set; }
    }

    /// <summary>
    /// Holder returned by FullCropPlantings. FullCropPlantingBlends casts the results back to this
    /// exact type, so FullCropPlantings must keep building this class.
    /// </summary>
    private class DesktopFullCropPlanting : IFertilityPlanFullCropPlanting<IFertilityPlanCropPlantingProperties, ICropPlantingProperties>
    {
        public IFertilityPlanCropPlantingProperties FertilityPlanCropPlanting { get; set; } = null!;
        public ICropPlantingProperties CropPlanting { get; set; } = null!;
    }

    /// <summary>
    /// Implements all three "full" interfaces, so one object can be used as a blend entry, as a
    /// planting entry or as the combined association. FullCropPlantingBlends fills the blend half
    /// from a matched full blend and the planting half from the current planting.
    /// </summary>
    private class DesktopFullCropPlantingBlend
        : IFertilityPlanFullCropPlantingBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties, IFertilityPlanCropPlantingProperties, ICropPlantingProperties, IFertilityPlanCropPlantingBlendProperties>,
          IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties>,
          IFertilityPlanFullCropPlanting<IFertilityPlanCropPlantingProperties, ICropPlantingProperties>
    {
        public IFertilityPlanBlendProperties FertilityPlanBlend { get; set; } = null!;
        public IBlendProperties? Blend { get; set; }
        public IFertilizerProperties? Fertilizer { get; set; }
        public IFertilityPlanCropPlantingProperties FertilityPlanCropPlanting { get; set; } = null!;
        public ICropPlantingProperties CropPlanting { get; set; } = null!;
        public IFertilityPlanCropPlantingBlendProperties FertilityPlanCropPlantingBlend { get; set; } = null!;
    }

    // =========================================================================
    // IFertilityPlanAsyncRepository — Bulk Fluent API methods
    // =========================================================================

    /// <summary>
    /// Returns all full blends (blend + fertilizer) for a fertility plan in one call.
    /// </summary>
    public async Task<IEnumerable<IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties>>> FullBlends(
        Guid fertilityPlanId, CancellationToken? cancellationToken = default)
    {
        var results = new List<IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties>>();

        var dbInfo = adx.UserDBInfo;
        // A new connection is opened for each call and disposed by await using when the method
        // returns.
        await using var connection = new SQLiteConnection(dbInfo.ConnectionString);
        connection.Open();

        // The LEFT JOINs keep plan blends whose blend or fertilizer row is missing or deleted;
        // those rows still come back, with the joined columns null. The deleted=0 filter on fpb
        // itself drops deleted plan lines.
        await using var command = new SQLiteCommand(@"
            SELECT fpb.*, b.*, f.*
            FROM fertilityplanblends fpb
            LEFT JOIN blends b ON fpb.blendid = b.blendid AND b.deleted = 0
            LEFT JOIN fertilizers f ON fpb.fertilizerid = f.fertilizerid AND f.deleted = 0
            WHERE fpb.fertilityplanid = @fertilityplanid AND fpb.deleted = 0
            ORDER BY fpb.sortorder", connection);
        command.Parameters.AddWithValue("@fertilityplanid", fertilityPlanId);

        using var dataTable = new DataTable();
        using var adapter = new SQLiteDataAdapter(command);
        // Fill loads the whole result set into the DataTable at once, and the loop below then
        // works from memory.
        adapter.Fill(dataTable);

        foreach (DataRow dataRow in dataTable.Rows)
        {
            // The plan blend is loaded from the joined row itself, so its own columns need no
            // second query.
            var fpBlend = new FertilityPlanBlend(dbInfo);
            fpBlend.LoadFromDataRow(dataRow);

            IBlendProperties? blend = null;
            // DBNull is checked before the cast because casting DBNull.Value to Guid throws. A row
            // with a null or empty blendid, such as a fertilizer-only line, leaves Blend null.
            if (dataRow["blendid"] != DBNull.Value && (Guid)dataRow["blendid"] != Guid.Empty)
                blend = new Blend(dbInfo, (Guid)dataRow["blendid"]);

            IFertilizerProperties? fert = null;
            // The fertilizer is chosen from the loaded plan blend's FertilizerID rather than from
            // the raw row, and Guid.Empty there means "no fertilizer".
            if (fpBlend.FertilizerID != Guid.Empty)
                fert = new Fertilizer(dbInfo, fpBlend.FertilizerID);

            results.Add(new DesktopFullBlend
            {
                FertilityPlanBlend = fpBlend,
                Blend = blend,
                Fertilizer = fert,
            });
        }

        // Entries follow fpb.sortorder. A plan with no undeleted blends yields an empty list, not
        // null.
        return results;
    }

    /// <summary>
    /// Returns all full crop plantings (fertility plan crop planting + crop planting)
    /// for a fertility plan in one call.
    /// </summary>
    public async Task<IEnumerable<IFertilityPlanFullCropPlanting<IFertilityPlanCropPlantingProperties, ICropPlantingProperties>>> FullCropPlantings(
        Guid fertilityPlanId, CancellationToken? cancellationToken = default)
    {
        var results = new List<IFertilityPlanFullCropPlanting<IFertilityPlanCropPlantingProperties, ICropPlantingProperties>>();

        var dbInfo = adx.UserDBInfo;
        await using var connection = new SQLiteConnection(dbInfo.ConnectionString);
        connection.Open();

        // An inner JOIN is used here, unlike the blend query, so plan plantings whose crop
        // planting is deleted or missing are left out entirely rather than returned with a null
        // planting.
        await using var command = new SQLiteCommand(@"
            SELECT fpcp.*, cp.*
            FROM fertilityplancropplantings fpcp
            JOIN cropplantings cp ON fpcp.cropplantingid = cp.cropplantingid AND cp.deleted = 0
            WHERE fpcp.fertilityplanid = @fertilityplanid AND fpcp.deleted = 0
            ORDER BY fpcp.sortorder", connection);
        command.Parameters.AddWithValue("@fertilityplanid", fertilityPlanId);

        using var dataTable = new DataTable();
        using var adapter = new SQLiteDataAdapter(command);
        adapter.Fill(dataTable);

        foreach (DataRow dataRow in dataTable.Rows)
        {
            var fpCp = new FertilityPlanCropPlanting(dbInfo);
            fpCp.LoadFromDataRow(dataRow);

            // The crop planting is constructed by id from the loaded plan planting, not from the
            // cp.* columns already in the row.
            var cp = new CropPlanting(dbInfo, fpCp.CropPlantingID);

            results.Add(new DesktopFullCropPlanting
            {
                FertilityPlanCropPlanting = fpCp,
                CropPlanting = cp,
            });
        }

        // Entries follow fpcp.sortorder and are empty when the plan has no matching plantings.
        return results;
    }

    /// <summary>
    /// Returns full crop planting blends for all crop plantings in a fertility plan,
    /// built from two bulk queries, one blend-association query per planting and in-memory joins.
    /// </summary>
    public async Task<IEnumerable<IFertilityPlanFullCropPlantingBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties, IFertilityPlanCropPlantingProperties, ICropPlantingProperties, IFertilityPlanCropPlantingBlendProperties>>> FullCropPlantingBlends(
        Guid fertilityPlanId, CancellationToken? cancellationToken = default)
    {
        // One call to get all blends
        var allFullBlends = await FullBlends(fertilityPlanId, cancellationToken);

        // One call to get all plantings
        var allFullCropPlantings = await FullCropPlantings(fertilityPlanId, cancellationToken);

        // One call per planting to get its blend associations
        var results = new List<IFertilityPlanFullCropPlantingBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties, IFertilityPlanCropPlantingProperties, ICropPlantingProperties, IFertilityPlanCropPlantingBlendProperties>>();

        // FullBlends and FullCropPlantings above each read UserDBInfo themselves; this copy serves
        // only the per-planting association queries below.
        var dbInfo = adx.UserDBInfo;
        // The cast succeeds because FullCropPlantings only ever adds DesktopFullCropPlanting. Any
        // other element type would make Cast throw InvalidCastException here.
        foreach (var plantingItem in allFullCropPlantings.Cast<DesktopFullCropPlanting>())
        {
            // The await using is scoped to the loop body, so each planting gets its own
            // connection, which is disposed before the next iteration.
            await using var connection = new SQLiteConnection(dbInfo.ConnectionString);
            connection.Open();

            // There is no ORDER BY, so the associations within one planting come back in whatever
            // order SQLite returns them.
            await using var command = new SQLiteCommand(@"
                SELECT * FROM fertilityplancropplantingblends
                WHERE fertilityplancropplantingid = @fpCpId AND deleted = 0", connection);
            command.Parameters.AddWithValue("@fpCpId", plantingItem.FertilityPlanCropPlanting.FertilityPlanCropPlantingID);

            using var dataTable = new DataTable();
            using var adapter = new SQLiteDataAdapter(command);
            adapter.Fill(dataTable);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                var fpCpBlend = new FertilityPlanCropPlantingBlend(dbInfo);
                fpCpBlend.LoadFromDataRow(dataRow);

                // In-memory join against allFullBlends
                IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties>? matchingBlend = null;
                // Linear scan over all plan blends for each association, so the cost grows as
                // associations times blends. The first plan blend that satisfies either rule is
                // taken.
                foreach (var fullBlend in allFullBlends)
                {
                    // Blend associations match on BlendID alone. The Guid.Empty guard stops a
                    // fertilizer-only association (empty BlendID) from matching the first
                    // fertilizer-only plan blend, which also has an empty BlendID.
                    if (fpCpBlend.BlendID != Guid.Empty && fullBlend.FertilityPlanBlend.BlendID == fpCpBlend.BlendID)
                    {
                        matchingBlend = fullBlend;
                        break;
                    }
                    // Fertilizer associations need both FertilizerID and ApplicationPeriod to
                    // agree. For example, fertilizer F planned in "Spring" and in "Fall" gives two
                    // plan blends, and an F/"Fall" association pairs only with the second.
                    if (fpCpBlend.FertilizerID != Guid.Empty &&
                        fullBlend.FertilityPlanBlend.FertilizerID == fpCpBlend.FertilizerID &&
                        fpCpBlend.ApplicationPeriod == fullBlend.FertilityPlanBlend.ApplicationPeriod)
                    {
                        matchingBlend = fullBlend;
                        break;
                    }
                }

                // Associations that match no plan blend are dropped from the results without any
                // error.
                if (matchingBlend != null)
                {
                    results.Add(new DesktopFullCropPlantingBlend
                    {
                        FertilityPlanBlend = matchingBlend.FertilityPlanBlend,
                        Blend = matchingBlend.Blend,
                        Fertilizer = matchingBlend.Fertilizer,
                        FertilityPlanCropPlanting = plantingItem.FertilityPlanCropPlanting,
                        CropPlanting = plantingItem.CropPlanting,
                        FertilityPlanCropPlantingBlend = fpCpBlend,
                    });
                }
            }
        }

        // Results are grouped by planting in planting sort order, and each group lists its
        // associations in query order.
        return results;
    }

    /// <summary>
    /// No-op on Desktop.
    /// </summary>
    public async Task RemoveCropPlantingBlendDuplicates(Guid fertilityPlanId, CancellationToken? cancellationToken = default)
    {
        // Completes immediately without touching the database.
        await Task.CompletedTask;
    }

    // =========================================================================
    // IAsyncRepository<IFertilityPlanProperties> — remaining interface members.
    // Not supported by this repository.
    // =========================================================================

    public Task<IFertilityPlanProperties> ConstructAsync()
    {
        // This and every member below throws, so callers can use this repository only through the
        // four bulk methods above.
        throw new NotSupportedException();
    }

    public Task<bool> SaveAsync(IFertilityPlanProperties obj)
    {
        throw new NotSupportedException();
    }

    public Task<bool> DeleteAsync(IFertilityPlanProperties obj)
    {
        throw new NotSupportedException();
    }

    public Task<(bool, IFertilityPlanProperties)> CreateFromAsync(IFertilityPlanProperties instance, bool includeId = false)
    {
        throw new NotSupportedException();
    }

    public Task<(bool, IFertilityPlanProperties)> UpdateFromAsync(Guid id, IFertilityPlanProperties instance)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<IFertilityPlanProperties>> BulkUpdateFromAsync(IEnumerable<IFertilityPlanProperties> targets)
    {
        throw new NotSupportedException();
    }

    public Task<IFertilityPlanProperties?> GetAsync(Guid id, bool returnDeleted = false)
    {
        throw new NotSupportedException();
    }

    public Task<IFertilityPlanProperties> GetByIdAsync(Guid id)
    {
        throw new NotSupportedException();
    }

    public IAsyncEnumerable<IFertilityPlanProperties> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<IFertilityPlanProperties>> InPlantingRange(Guid farmId, CropRecordsPCL.Helper.DateRange planted, CancellationToken? cancellationToken)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<IFertilityPlanProperties>> ForPlanting(Guid plantingId, CancellationToken? cancellationToken)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<IFertilityPlanProperties>> EmptyPlans(Guid farmId, CancellationToken? cancellationToken)
    {
        throw new NotSupportedException();
    }
}
