/*
 * One page of items plus the overall total count; both must be set at initialization.
 */
namespace CropRecordsPCL.ServerConnection;

public sealed class PageResult<T>
{
    public required IReadOnlyList<T> Items { get; init; }
    public required int TotalCount  { get; init; }
}
