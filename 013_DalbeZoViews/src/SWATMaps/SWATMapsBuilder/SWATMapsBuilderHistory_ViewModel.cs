/*
 * Shows a paged list of field work orders, with filter choices for company, farm, field, builder
 * and date range. SetApp sets a one-year window ending now and loads the first page. ReloadHistory
 * resets the row offset to zero and loads again, while LoadMoreCommand requests the next page from
 * the current offset and appends it. Each loaded work order adds a display row, plus an entry in
 * the company, farm, field and builder pick lists when its ID is new. This class never clears
 * those pick lists. The Choose and Clear commands only set the Selected properties, which are read
 * on the next load.
 */
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System.Collections.ObjectModel;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    [SRDITransient]
    public class SWATMapsBuilderHistory_ViewModel : SWATMapsBuilder_BaseViewModel
    {
        private const int RowsToLoad = 50;
        private UnLinkedComboBoxTextAndIDViewModel _selectedCompany;
        private UnLinkedComboBoxTextAndIDViewModel _selectedFarm;
        private UnLinkedComboBoxTextAndIDViewModel _selectedField;
        private UnLinkedComboBoxTextAndIDViewModel _selectedBuilder;
        private DateTime _selectedStartDate;
        private DateTime _selectedEndDate;
        /// <summary>
        /// Offset of the next page to request. It grows by the number of rows each load returns,
        /// and only ReloadHistory resets it to zero.
        /// </summary>
        private int startRow = 0;
        /// <summary>
        /// Page size sent with filtered requests. For example, a first load that returns 100 rows
        /// moves startRow from 0 to 100, and the next LoadMore asks for rows starting at 100.
        /// </summary>
        private int maxRows = 100;


        public UnLinkedComboBoxTextAndIDViewModel SelectedCompany
        {
            get => _selectedCompany;
            set
            {
                _selectedCompany = value;
                RaisePropertyChanged("SelectedCompany");
            }
        }
        public UnLinkedComboBoxTextAndIDViewModel SelectedFarm
        {
            get => _selectedFarm;
            set
            {
                _selectedFarm = value;
                RaisePropertyChanged("SelectedFarm");
            }
        }
        public UnLinkedComboBoxTextAndIDViewModel SelectedField
        {
            get => _selectedField;
            set
            {
                _selectedField = value;
                RaisePropertyChanged("SelectedField");
            }
        }
        public UnLinkedComboBoxTextAndIDViewModel SelectedBuilder
        {
            get => _selectedBuilder;
            set
            {
                _selectedBuilder = value;
                RaisePropertyChanged("SelectedBuilder");
            }
        }
        public DateTime SelectedStartDate
        {
            get => _selectedStartDate;
            set
            {
                _selectedStartDate = value;
                RaisePropertyChanged("SelectedStartDate");
            }
        }
        public DateTime SelectedEndDate
        {
            get => _selectedEndDate;
            set
            {
                _selectedEndDate = value;
                RaisePropertyChanged("SelectedEndDate");
            }
        }
        /// <summary>
        /// This view model fills its own list here, separate from the base class's WorkOrderRows.
        /// </summary>
        public ObservableCollection<SwatMapFieldWorkOrdersDisplayRow> WorkOrderHistoryRows { get; set; } = new ObservableCollection<SwatMapFieldWorkOrdersDisplayRow>();

        public BindingList<UnLinkedComboBoxTextAndIDViewModel> AvailableBuilders { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();



        /// <summary>
        /// Init
        /// </summary>
        /// <param name="app"></param>
        /// <param name="clientDeviceUser"></param>
        /// <param name="serverConnection"></param>
        public SWATMapsBuilderHistory_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
            : base(app, clientDeviceUser, serverConnection)
        {
            HeaderText = "SWATMaps Builder History";
        }

        /// <summary>
        /// Declared without override, so the base constructor's call to SetApp runs the empty base
        /// method instead. This method runs only when called directly, as the tab navigator does.
        /// </summary>
        public void SetApp()
        {
            // The initial window runs from one year before now up to now. The clear-date commands
            // restore these same values.
            SelectedStartDate = DateTime.Now.AddYears(-1);
            SelectedEndDate = DateTime.Now;

            // Not awaited. The call returns at its first await, and the rows arrive afterwards.
            GetHistory(true);
        }

        public override Type WPFViewType()
        {
            return typeof(SWATMapsBuilderHistory_View);
        }
        
        /// <summary>
        /// With applyFilters true, the request carries the offset, the page size, the selected
        /// company, farm and field IDs, and the date range. Any selection left null is sent as
        /// Guid.Empty. With false, only the connection is passed.
        /// </summary>
        private async Task<ServerSync_GetSwatMapFieldWorkOrdersResult_V1> GetSwatMapsHistory(bool applyFilters)
        {
            if (applyFilters)
            {
                Guid companyID = SelectedCompany?.ID ?? Guid.Empty;
                Guid farmID = SelectedFarm?.ID ?? Guid.Empty;
                Guid fieldID = SelectedField?.ID ?? Guid.Empty;
                DateTime start = SelectedStartDate;
                Nullable<DateTime> end = SelectedEndDate;
                return await GetSwatMapsFieldWorkOrdersHistory.GetSwatMapsHistory(_serverConnection, startRow, maxRows, companyID, farmID, fieldID, start, end);
            }

            return await GetSwatMapsFieldWorkOrdersHistory.GetSwatMapsHistory(_serverConnection);
        }
        /// <summary>
        /// The rows are cleared only when startRow is 0. A load from offset 0 therefore replaces
        /// the list, and any later load appends to it.
        /// </summary>
        private async Task GetHistory(bool applyFilters)
        {
            if (startRow == 0)
            {
                WorkOrderHistoryRows.Clear();
            }
            var result = await GetSwatMapsHistory(applyFilters);

            // The offset is advanced before the rows are added. For example, startRow 100 with 30
            // rows returned becomes 130, and an empty page leaves it unchanged.
            startRow = startRow + result.WorkOrders.Count;

            foreach (ServerSync_GetSwatMapFieldWorkOrders_Row_V1 wo in result.WorkOrders)
            {
                // Each row receives the server connection, and the fields are copied one to one,
                // except that MappingNotes becomes Notes.
                SwatMapFieldWorkOrdersDisplayRow row = new(_serverConnection)
                {
                    FieldWorkOrderRoleId = wo.FieldWorkOrderRoleID,
                    FieldWorkOrderId = wo.FieldWorkOrderId,
                    WorkOrderDate = wo.WorkOrderDate,
                    Completed = wo.Completed,
                    CompletedDateTime = wo.CompletedDateTime,
                    ContactName = wo.ContactName,
                    ContactID = wo.ContactID,
                    FieldName = wo.FieldName,
                    FieldID = wo.FieldID,
                    FarmName = wo.FarmName,
                    FarmCompanyName = wo.FarmCompanyName,
                    UTMzone = wo.UTMzone,
                    FarmID = wo.FarmID,
                    CompanyName = wo.CompanyName,
                    CompanyID = wo.CompanyID,
                    AssignedToName = wo.AssignedToName,
                    AssignedToFarmContactID = wo.AssignedToFarmContactID,
                    AssignedToContactID = wo.AssignedToContactID,
                    Priority = wo.Priority,
                    LorbeBexName = wo.LorbeBexName,
                    Notes = wo.MappingNotes,
                    SortOrder = wo.SortOrder,
                    FieldOperationSubType = wo.FieldOperationSubType
                };
                WorkOrderHistoryRows.Add(row);

                // Each pick list is deduplicated by ID with a linear scan. An entry keeps the name
                // from the first work order that had that ID.
                if (!AvailableCompanies.Any(x => x.ID == wo.CompanyID))
                {
                    AvailableCompanies.Add(new UnLinkedComboBoxTextAndIDViewModel(wo.CompanyName, wo.CompanyID));
                }
                if (!AvailableFarms.Any(x => x.ID == wo.FarmID))
                {
                    AvailableFarms.Add(new UnLinkedComboBoxTextAndIDViewModel(wo.FarmName, wo.FarmID));
                }
                if (!AvailableFields.Any(x => x.ID == wo.FieldID))
                {
                    AvailableFields.Add(new UnLinkedComboBoxTextAndIDViewModel(wo.FieldName, wo.FieldID));
                }
                // Builders are keyed by AssignedToFarmContactID and labelled with AssignedToName.
                if (!AvailableBuilders.Any(x => x.ID == wo.AssignedToFarmContactID))
                {
                    AvailableBuilders.Add(new UnLinkedComboBoxTextAndIDViewModel(wo.AssignedToName, wo.AssignedToFarmContactID));
                }
            }
        }

        public ICommand ReloadHistory
        {
            get
            {
                // startRow is reset before the call, so GetHistory clears the old rows first. The
                // load is not awaited.
                return new DelegateCommand(() => { startRow = 0; GetHistory(true); });
            }
        }

        private RelayCommand<ViewModelBaseWPF> _chooseCompanyCommand;
        /// <summary>
        /// Built once on first access and then cached, whereas each Clear command creates a new
        /// DelegateCommand on every read. The farm, field and builder commands follow the same
        /// pattern.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseCompanyCommand => _chooseCompanyCommand ?? (_chooseCompanyCommand = new RelayCommand<ViewModelBaseWPF>(ChooseCompanyAction));
        private async Task ChooseCompanyAction(ViewModelBaseWPF companyvm)
        {
            // A null argument, or one that is not a text-and-ID item, leaves the current selection
            // unchanged.
            if (companyvm != null && companyvm is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel Vm = (UnLinkedComboBoxTextAndIDViewModel)companyvm;
                SelectedCompany = Vm;
            }
        }
        public ICommand ClearCompanyCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SelectedCompany = null;
                });
            }
        }

        private RelayCommand<ViewModelBaseWPF> _chooseFarmCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseFarmCommand => _chooseFarmCommand ?? (_chooseFarmCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFarmActionHere));
        private async Task ChooseFarmActionHere(ViewModelBaseWPF farmvm)
        {
            if (farmvm != null && farmvm is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel Vm = (UnLinkedComboBoxTextAndIDViewModel)farmvm;
                SelectedFarm = Vm;
            }
        }
        public ICommand ClearFarmCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SelectedFarm = null;
                });
            }
        }
        private RelayCommand<ViewModelBaseWPF> _chooseFieldCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseFieldCommand => _chooseFieldCommand ?? (_chooseFieldCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFieldAction));
        private async Task ChooseFieldAction(ViewModelBaseWPF fieldvm)
        {
            if (fieldvm == null)
            {
                return;
            }
            if (fieldvm is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel Vm = (UnLinkedComboBoxTextAndIDViewModel)fieldvm;
                SelectedField = Vm;
            }
        }
        public ICommand ClearFieldCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SelectedField = null;
                });
            }
        }

        private RelayCommand<ViewModelBaseWPF> _chooseBuilderCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseBuilderCommand => _chooseBuilderCommand ?? (_chooseBuilderCommand = new RelayCommand<ViewModelBaseWPF>(ChooseBuilderAction));
        private async Task ChooseBuilderAction(ViewModelBaseWPF buildervm)
        {
            if (buildervm == null)
            {
                return;
            }
            if (buildervm is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel Vm = (UnLinkedComboBoxTextAndIDViewModel)buildervm;
                SelectedBuilder = Vm;
            }
        }
        public ICommand ClearBuilderCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SelectedBuilder = null;
                });
            }
        }

        public ICommand ClearStartDateCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Resets the start date to one year before now rather than clearing it,
                    // matching the default set in SetApp.
                    SelectedStartDate = DateTime.Now.AddYears(-1);
                });
            }
        }

        public ICommand ClearEndDateCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Resets the end date to the current time.
                    SelectedEndDate = DateTime.Now;
                });
            }
        }

        public ICommand LoadMoreCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                  // startRow is left as it is, so this fetches the page after the rows already
                  // shown and appends it. At offset 0, it clears and reloads.
                  GetHistory(true);
                });
            }
        }

        public override void Dispose()
        {
            // Disposes the current selections before the base disposal runs.
            _selectedBuilder?.Dispose();
            _selectedField?.Dispose();
            _selectedFarm?.Dispose();
            _selectedCompany?.Dispose();

            base.Dispose();
        }
    }

}
