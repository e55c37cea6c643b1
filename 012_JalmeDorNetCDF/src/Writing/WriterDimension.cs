namespace JalmeDor.NetCDF.Writing;

/// <summary>
/// A resolved dimension ready for file persistence.
/// </summary>
internal sealed class WriterDimension
{
    public required string Name { get; init; }
    public required long Length { get; init; }
    /// <summary>
    /// A negative length marks the dimension as unlimited, so zero is a valid fixed length.
    /// </summary>
    public bool IsUnlimited => Length < 0;
}
