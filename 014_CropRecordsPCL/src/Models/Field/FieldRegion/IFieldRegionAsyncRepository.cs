/*
 * Declares async field region queries: the regions of one field with a deleted flag, one field's
 * border, the borders of a farm's fields, and one field's border as a NetTopologySuite
 * MultiPolygon or as a GeoJSON string. Every border query takes an allowTemp flag defaulting to
 * false, and every token is nullable.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using NetTopologySuite.Geometries;

namespace CropRecordsPCL.Models.Field.FieldRegion;

public interface IFieldRegionAsyncRepository : IAsyncRepository<IFieldRegionProperties>
{
    public Task<IEnumerable<IFieldRegionProperties>> ForField(
        Guid fieldId,
        bool deleted = false,
        CancellationToken? cancellationToken = default);
    public Task<IFieldRegionProperties> FieldBorder(
        Guid fieldId,
        bool allowTemp = false,
        CancellationToken? cancellationToken = default);
    public Task<IEnumerable<IFieldRegionProperties>> FarmBorders(
        Guid farmId,
        bool allowTemp = false,
        CancellationToken? cancellationToken = default);

    /// <summary>
    /// A MultiPolygon can hold several disjoint polygons, so a border split into separate pieces
    /// still comes back as one value.
    /// </summary>
    public Task<MultiPolygon> FieldBorderMultipolygon(
        Guid fieldId,
        bool allowTemp = false,
        CancellationToken? cancellationToken = default);

    public Task<string> FieldBorderGeoJsonAsync(
        Guid fieldId,
        bool allowTemp = false,
        CancellationToken? cancellationToken = default);
}
