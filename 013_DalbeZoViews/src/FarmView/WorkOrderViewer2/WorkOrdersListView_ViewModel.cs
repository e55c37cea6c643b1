/*
 * Builds the rows for one kind of work order list and carries approval edits back to the database.
 * The list type and sort flag are fixed at construction. SetFarm supplies the app, farm, year and
 * completed filter, then rebuilds Items through ReloadData, which picks the Farm_Manager query for
 * the type and converts each order into a WorkOrderViewer_Item. Every row is subscribed to
 * item1_PropertyChanged, which saves changed approval flags, and RaiseFieldWorkOrderSelectedEvent
 * passes a chosen order's ID to subscribers. In WorkOrderViewer_Item, only the two approval flags
 * raise change notifications.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DalbeZo.Views.FarmView.WorkOrderViewer2
{
    // ListView model
    public class WorkOrdersListView_ViewModel
    {
        private CropRecordsApp _App;
        private Farm_Desktop _Farm;
        private int _CropYear;
        private bool _ShowCompleted;
        private WorkOrdersListView_ListType _ListType;
        private bool _SortByFieldName;
        /// <summary>
        /// ReloadData replaces this list wholesale, and this class raises no change notification.
        /// Bindings therefore see the new rows only if they read Items after SetFarm has run.
        /// </summary>
        public List<WorkOrderViewer_Item> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
            }
        }

        /// <summary>
        /// Header for the date column. Open orders show "Job Date". When completed orders are
        /// shown, the wording depends on the list type: Harvest gives "Date Harvested", for
        /// example. Unmatched types fall back to "Date Completed".
        /// </summary>
        public string DateColumnText
        {
            get
            {
                if (_ShowCompleted)
                {
                    if (_ListType == WorkOrdersListView_ListType.Fertilize)
                    {
                        return "Date Fertilized";
                    }
                    else if (_ListType == WorkOrdersListView_ListType.FieldWork)
                    {
                        return "Date Completed";
                    }
                    else if (_ListType == WorkOrdersListView_ListType.Harvest)
                    {
                        return "Date Harvested";
                    }
                    else if (_ListType == WorkOrdersListView_ListType.Scouting)
                    {
                        return "Date Scouted";
                    }
                    else if (_ListType == WorkOrdersListView_ListType.Seeding)
                    {
                        return "Date Seeded";
                    }
                    else if (_ListType == WorkOrdersListView_ListType.Spray)
                    {
                        return "Date Sprayed";
                    }
                    else
                    {
                        return "Date Completed";
                    }
                }
                else
                {
                    return "Job Date";
                }
            }
        }

        private List<WorkOrderViewer_Item> _Items = new List<WorkOrderViewer_Item>();
        /// <summary>
        /// Type and sort order are fixed for the object's life; the sort flag only reaches the
        /// Spray query.
        /// </summary>
        public WorkOrdersListView_ViewModel(WorkOrdersListView_ListType listType, bool sortByFieldName)
        {
            _ListType = listType;
            _SortByFieldName = sortByFieldName;
        }
        /// <summary>
        /// Items stays empty until this runs; each further call rebuilds the list from scratch.
        /// </summary>
        public void SetFarm(CropRecordsApp app, Farm_Desktop farm, int CropYear, bool showCompleted)
        {
            _App = app;
            _Farm = farm;
            _CropYear = CropYear;
            _ShowCompleted = showCompleted;
            ReloadData();
        }
        /// <summary>
        /// A list type with no matching branch leaves workOrders empty, which gives no rows.
        /// </summary>
        private void ReloadData()
        {
            _Items = new List<WorkOrderViewer_Item>();
            List<FieldWorkOrder> workOrders = new List<FieldWorkOrder>();
            if (_ListType == WorkOrdersListView_ListType.Seeding)
            {
                workOrders = Farm_Manager.FieldWorkOrdersWithSeeding(_Farm, _CropYear, _ShowCompleted);
            }
            else if (_ListType == WorkOrdersListView_ListType.Spray)
            {
                workOrders = Farm_Manager.FieldWorkOrdersWithSpray(_Farm, _CropYear, _ShowCompleted, _SortByFieldName);
            }
            else if (_ListType == WorkOrdersListView_ListType.Fertilize)
            {
                workOrders = Farm_Manager.FieldWorkOrdersWithFertilizerOnly(_Farm, _CropYear, _ShowCompleted);
            }
            else if (_ListType == WorkOrdersListView_ListType.FieldWork)
            {
                workOrders = Farm_Manager.FieldWorkOrdersWithFieldWork(_Farm, _CropYear, _ShowCompleted);
            }
            else if (_ListType == WorkOrdersListView_ListType.Harvest)
            {
                workOrders = Farm_Manager.FieldWorkOrdersWithHarvest(_Farm, _CropYear, _ShowCompleted);
            }
            else if (_ListType == WorkOrdersListView_ListType.Scouting)
            {
                workOrders = Farm_Manager.FieldWorkOrdersWithScouting(_Farm, _CropYear, _ShowCompleted);
            }

            // Looked up once per reload; its consultant and farmer flags are copied to every row.
            FarmContact farmContact = Farm_Manager.GetFarmContact(_Farm, _App.NavigationState.ClientDeviceUser.Contact);
            foreach (FieldWorkOrder wo in workOrders)
            {
                CropPlanting cp = wo.CropPlanting;
                Field field = cp.Field;
                WorkOrderViewer_Item item = new WorkOrderViewer_Item();
                item.CropYear = _CropYear;
                item.FieldName = field.FieldName;
                item.FieldCrop = cp.CropsAndVarietiesPlantedString();
                // Starts from the scheduled date, converted to local time and formatted as
                // abbreviated month, day and four-digit year.
                item.WorkOrderDate = wo.WorkOrderDate.ToLocalTime().ToString("MMM d, yyyy");
                // Orders that are completed, including those completed with changes, show the
                // completion date instead. A DateTime.MinValue result means no date was found, and
                // the cell is left blank rather than showing the scheduled date.
                if (wo.Completed == true || wo.CompletedWithChanges == true)
                {
                    DateTime td = FieldWorkOrder_Manager.GetWorkOrderDateCompleted(wo);

                    if (td != DateTime.MinValue)
                    {
                        item.WorkOrderDate = td.ToLocalTime().ToString("MMM d, yyyy");
                    }
                    else
                    {
                        item.WorkOrderDate = "";
                    }
                }
                item.Window = wo.WindowText;
                item.Priority = wo.PriorityString;
                item.Status = FieldWorkOrder_Manager.StatusString(wo);
                item.FieldWorkOrderID = wo.FieldWorkOrderID;
                item.ApprovedByConsultant = wo.ApprovedByConsultant;
                item.ApprovedByFarmer = wo.ApprovedByFarmer;
                item.IsConsultant = farmContact.IsConsultant;
                item.IsFarmer = farmContact.IsFarmer;
                // Subscribing here ties each row's approval edits to database saves through
                // item1_PropertyChanged.
                item.PropertyChanged += item1_PropertyChanged;
                item.PreviewDetails = FieldWorkOrder_Manager.PreviewDetailsString(wo);
                _Items.Add(item);
            }
        }

        /// <summary>
        /// Reloads the order by ID and saves only when it still exists and its stored flag differs
        /// from the row's, so a repeated notification writes nothing. The names matched here are
        /// the backing-field names used in the item's SetProperty lambdas, so both must be kept in
        /// step when either is renamed.
        /// </summary>
        private void item1_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "_ApprovedByConsultant")
            {
                if (sender is WorkOrderViewer_Item)
                {
                    WorkOrderViewer_Item item = sender as WorkOrderViewer_Item;
                    FieldWorkOrder fwo = new FieldWorkOrder(_App.NavigationState.dbinfo, item.FieldWorkOrderID);
                    if (fwo.ExistsInDatabase == true)
                    {
                        if (fwo.ApprovedByConsultant != item.ApprovedByConsultant)
                        {
                            fwo.ApprovedByConsultant = item.ApprovedByConsultant;
                            fwo.Save();
                        }
                    }
                }
            }
            else if (e.PropertyName == "_ApprovedByFarmer")
            {
                if (sender is WorkOrderViewer_Item)
                {
                    WorkOrderViewer_Item item = sender as WorkOrderViewer_Item;
                    FieldWorkOrder fwo = new FieldWorkOrder(_App.NavigationState.dbinfo, item.FieldWorkOrderID);
                    if (fwo.ExistsInDatabase == true)
                    {
                        if (fwo.ApprovedByFarmer != item.ApprovedByFarmer)
                        {
                            fwo.ApprovedByFarmer = item.ApprovedByFarmer;
                            fwo.Save();
                        }
                    }
                }
            }
        }

        public delegate void FieldWorkOrderSelectedEvent(Guid fieldWorkOrderID);

        public event FieldWorkOrderSelectedEvent onFieldWorkOrderSelected;
        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        public void RaiseFieldWorkOrderSelectedEvent(Guid fieldWorkOrderID)
        {
            if (onFieldWorkOrderSelected != null)
            {
                onFieldWorkOrderSelected(fieldWorkOrderID);
            }
        }
    }

    /// <summary>
    /// One display row. Most fields are plain values that ReloadData sets once; only the two
    /// approval flags notify on change.
    /// </summary>
    public class WorkOrderViewer_Item : ViewModelBase
    {
        public int CropYear { get; set; }
        public string FieldName { get; set; }
        public string FieldCrop { get; set; }
        public string WorkOrderDate { get; set; }

        private bool _ApprovedByConsultant;
        public bool ApprovedByConsultant
        {
            get
            {
                return _ApprovedByConsultant;
            }
            set
            {
                SetProperty(ref _ApprovedByConsultant, value, () => _ApprovedByConsultant);
            }
        }
        private bool _ApprovedByFarmer;
        public bool ApprovedByFarmer
        {
            get
            {
                return _ApprovedByFarmer;
            }
            set
            {
                SetProperty(ref _ApprovedByFarmer, value, () => _ApprovedByFarmer);
            }
        }

        public string Window { get; set; }


        public string Priority { get; set; }
        public string Status { get; set; }
        public Guid FieldWorkOrderID { get; set; }

        public bool IsConsultant { get; set; }
        public bool IsFarmer { get; set; }
        public string PreviewDetails { get; set; }

        /// <summary>
        /// True when the current contact is a farmer, a consultant or both.
        /// </summary>
        public bool IsConsultantOrFarmer
        {
            get
            {
                return IsFarmer || IsConsultant;
            }
        }

        /// <summary>
        /// Sets every string to empty and the ID to Guid.Empty, so a row built without data binds
        /// no null text.
        /// </summary>
        public WorkOrderViewer_Item()
        {
            FieldName = "";
            FieldCrop = "";
            WorkOrderDate = "";
            _ApprovedByConsultant = false;
            _ApprovedByFarmer = false;
            IsConsultant = false;
            Window = "";
            Priority = "";
            Status = "";
            FieldWorkOrderID = new Guid();
            PreviewDetails = "";
        }
    }
}
