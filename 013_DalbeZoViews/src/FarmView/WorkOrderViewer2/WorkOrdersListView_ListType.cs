namespace DalbeZo.Views.FarmView.WorkOrderViewer2
{
    /// <summary>
    /// Which kind of work orders a work order list shows.
    /// </summary>
    public enum WorkOrdersListView_ListType
    {
        Seeding,
        Spray,
        Fertilize,
        FieldWork,
        Harvest,
        Scouting
    }
}
