/*
 * Extends the generic async repository for soil test properties with queries by import type and
 * date range, by field and import date, by field, and by rx field area, plus N-year helpers,
 * current tests and a consolidated DTO. Three synchronous members remain, marked obsolete and
 * hidden from editor completion, and each has an async counterpart here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilTest.SoilTest;

public interface ISoilTestAsyncRepository : IAsyncRepository<ISoilTestProperties>
{
    Task<IEnumerable<ISoilTestProperties>> GetByImportType(DateRange range, string importType, CancellationToken? cancellationToken = null);
    Task<IEnumerable<ISoilTestProperties>> GetForFieldAndDate(Guid fieldId, DateTime importDate, CancellationToken? cancellationToken = null);
    Task<IEnumerable<ISoilTestProperties>> GetForField(Guid fieldId, CancellationToken? cancellationToken = null);
    Task<IEnumerable<DateTime>> GetImportDatesForField(Guid fieldId, CancellationToken? cancellationToken = null);

    /// <summary>
    /// VrRxId and FieldAreaId are capitalised, so named arguments must use that casing.
    /// </summary>
    Task<IEnumerable<ISoilTestProperties>> ForRxFieldAreaAsync(Guid VrRxId, Guid FieldAreaId, CancellationToken? cancellationToken = null);
    [Obsolete("Use ForRxFieldAreaAsync instead")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    IEnumerable<ISoilTestProperties> ForRxFieldArea(Guid VrRxId, Guid FieldAreaId);
    Task<IEnumerable<int>> GetNYearsForFieldAsync(Guid fieldId, int maxYear, int yearCount, CancellationToken? cancellationToken = null);
       
    [Obsolete("Use ForRxFieldAreaAsync instead")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    IEnumerable<int> GetNYearsForField(Guid fieldId, int maxYear, int yearCount);

    Task<int> MaxSoilTestNYearForFieldAreasAsync(IEnumerable<Guid> areaIds, CancellationToken? cancellationToken = null);

    [Obsolete("Use MaxSoilTestNYearAsync instead")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    int MaxSoilTestNYearForFieldAreas(IEnumerable<Guid> areaIds);

    /// <summary>
    /// cutoffDate is optional and nullable, and the token is optional as well.
    /// </summary>
    Task<IEnumerable<ISoilTestProperties>> GetCurrentForField(Guid fieldId, DateTime? cutoffDate = null, CancellationToken? cancellationToken = null);
    /// <summary>
    /// Requires a default depth unit; cutoffDate is optional and backfill defaults to true.
    /// </summary>
    Task<SoilTestConsolidatedDTO> GetConsolidatedForField(Guid fieldId, string defaultDepthUnit, DateTime? cutoffDate = null, bool backfill = true, CancellationToken? cancellationToken = null);
}
