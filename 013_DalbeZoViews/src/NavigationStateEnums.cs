namespace DalbeZo.Views
{
    /// <summary>
    /// How far this build has been released; screens still being tried out show only in internal
    /// builds.
    /// </summary>
    public enum ReleaseState
    {
        Internal,
        Release
    }

    /// <summary>
    /// What the work order screens list: the fields, or the open or completed work orders.
    /// </summary>
    public enum WorkOrderViewListType
    {
        Fields,
        OpenWorkOrders,
        CompletedWorkOrders
    }

    /// <summary>
    /// Which work order jobs the work order screens show.
    /// </summary>
    public enum WorkOrderViewJobStatus
    {
        Open,
        All
    }
}
