namespace DalbeZo.Views.FarmList
{
    /// <summary>
    /// The order the farm list is kept in; the list sorts its farms by name.
    /// </summary>
    public enum FarmListSortType
    {
        FarmName
    }
}
