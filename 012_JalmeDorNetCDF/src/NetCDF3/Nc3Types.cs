/*
 * Holders for the parsed parts of a NetCDF-3 header: dimensions, attributes kept as raw bytes, and
 * variables that name their dimensions by index into the header's dimension list.
 */
namespace JalmeDor.NetCDF.NetCDF3;

internal sealed class Nc3Dimension
{
    public required string Name        { get; init; }
    public required long   Length      { get; init; }
    public required bool   IsUnlimited { get; init; }
}

internal sealed class Nc3Attribute
{
    public required string Name     { get; init; }
    public required int    TypeCode { get; init; }
    public required long   Nelems   { get; init; }
    /// <summary>Raw bytes of the attribute value. Interpretation depends on TypeCode.</summary>
    public required byte[] RawData  { get; init; }
}

internal sealed class Nc3Variable
{
    public required string         Name         { get; init; }
    public required int[]          DimensionIds { get; init; }
    public required List<Nc3Attribute> Attributes { get; init; }
    public required int            TypeCode     { get; init; }
    public required long           VSize        { get; init; }
    public required long           BeginOffset  { get; init; }

    /// <summary>
    /// True only when the first dimension is unlimited, so a scalar with no dimension ids is never
    /// a record variable; the ids index into dims, which must be the list they were read against.
    /// </summary>
    public bool IsRecordVariable(List<Nc3Dimension> dims) =>
        DimensionIds.Length > 0 && dims[DimensionIds[0]].IsUnlimited;
}
