/*
 * Two view modes: items grouped by date, or one full list.
 */
namespace DalbeZo.Views.Sentinel;

public enum SentinelViewMode
{
    GroupedByDate, FullList
}
