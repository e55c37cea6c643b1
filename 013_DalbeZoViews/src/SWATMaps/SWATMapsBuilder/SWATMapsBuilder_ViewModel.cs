/*
 * Backs a screen that lists pending SWAT map field work orders. Users can filter them by company,
 * farm and field, delete one or many, and reorder rows by dragging, with each new order sent to
 * the server. SetApp starts two background server loads, for map builders and work orders, and
 * each load finishes in a continuation on the captured synchronization context.
 * FilterWorkOrderRows rebuilds the visible WorkOrderRows and the three dropdowns from
 * UnfilteredWorkOrderRows. The CollectionChanged handler pairs each row's Remove with its later
 * Add, and when none are pending it calls ReorderList and posts a bulk priority update.
 * _inhibitCollectionChangedEvents keeps bulk rebuilds from being taken as drags.
 */
using DalbeZo;
using DalbeZo.Views;
using DalbeZo.Views.SWATMaps.SWATMapsBuilder;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.CropRecordsServerSync;
using SetFieldWorkOrderPriority = CropRecordsPCL.Sync.CropRecordsServerSync.SetFieldWorkOrderPriority;
using CropRecordsWPF;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    /// <summary>
    /// Display rows are built with this instance passed to their constructor (see
    /// GetSwatMapsWorkOrders), which is how a row reaches back into this view model.
    /// </summary>
    [SRDITransient]
    public class SWATMapsBuilder_ViewModel : SWATMapsBuilder_BaseViewModel, ISwatMapsBuilder_ViewModel_Refresher
    {
        /// <summary>
        /// Used only by SwatMapsBuilderHistoryCommand to open the history view in the current
        /// TabbedView.
        /// </summary>
        private readonly SWATMapsBuilderHistory_TabNavigator _swatMapsBuilderHistoryTabNavigator;
        /// <summary>
        /// Backing field for IsLoading; no code in this class assigns it.
        /// </summary>
        private bool _isLoading = false;
        /// <summary>
        /// Farm and field pickers are enabled in a cascade: choosing a company enables the farm
        /// picker, and choosing a farm enables the field picker.
        /// </summary>
        private bool _canSelectFarm = false;
        private bool _canSelectField = false;
        /// <summary>
        /// A null selection means no filter at that level in FilterWorkOrderRows.
        /// </summary>
        private UnLinkedComboBoxTextAndIDViewModel _selectedCompany = null;
        private UnLinkedComboBoxTextAndIDViewModel _selectedFarm = null;
        private UnLinkedComboBoxTextAndIDViewModel _selectedField = null;
        /// <summary>
        /// True while SelectedWorkOrderRows holds at least one row;
        /// SelectedWorkOrderRows_ListChanged recomputes it.
        /// </summary>
        private bool _enableMultiDelete = false;
        /// <summary>
        /// Raised during loads and FilterWorkOrderRows, so the Clear and Add calls they make on
        /// WorkOrderRows are not taken as a drag. Without it, a rebuild would fill itemsToMove and
        /// could send priority updates.
        /// </summary>
        private bool _inhibitCollectionChangedEvents = false;
        /// <summary>
        /// ClearFarmCommand sets this to true; no code in this class sets it to false.
        /// </summary>
        private bool _canReorderRows = true;
        /// <summary>
        /// False while GetSwatMapsWorkOrders is waiting on the server. RefreshSwatMapsWorkOrders
        /// checks it, so a second load cannot clear UnfilteredWorkOrderRows while the first is
        /// still filling it.
        /// </summary>
        private bool _canRefresh = true;
        //List of SWAT map builders to populate dropdown menu, {GUID, DisplayName}
        private BindingList<UnLinkedComboBoxTextAndIDViewModel> _swatMapBuilders = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
        /// <summary>
        /// Maps a builder's ContactID to the dropdown text built in GetMapBuilders.
        /// GetSwatMapsWorkOrders uses it to show the same text in each row's assigned-to name.
        /// </summary>
        private Dictionary<Guid, String> SwatMapDisplayNames = new Dictionary<Guid, string>();
        /// <summary>
        /// Grid's current multi-selection; changes to it drive EnableMultiDelete through
        /// SelectedWorkOrderRows_ListChanged.
        /// </summary>
        private BindingList<SwatMapFieldWorkOrdersDisplayRow> _selectedWorkOrderRows = new BindingList<SwatMapFieldWorkOrdersDisplayRow>();

        /// <summary>
        /// The Choose and Delete commands are created on first access and cached in these fields,
        /// so bindings keep getting the same instance.
        /// </summary>
        private RelayCommand<ViewModelBaseWPF> _chooseCompanyCommand;
        private RelayCommand<ViewModelBaseWPF> _chooseFarmCommand;
        private RelayCommand<ViewModelBaseWPF> _chooseFieldCommand;
        private RelayCommand<Guid> _deleteWorkOrderCommand;

        //Stores rows and their indices when we move them temporarily when under a filtered view
        Dictionary<SwatMapFieldWorkOrdersDisplayRow, int> itemsToMove = new Dictionary<SwatMapFieldWorkOrdersDisplayRow, int>();
        public bool IsLoading
        {
            get
            {
                return this._isLoading;
            }
            set
            {
                this._isLoading = value;
                this.RaisePropertyChanged(nameof(this.IsLoading));
            }
        }

        public bool CanReorderRows
        {
            get
            {
                return this._canReorderRows;
            }
            set
            {
                this._canReorderRows = value;
                this.RaisePropertyChanged(nameof(this.CanReorderRows));
            }
        }

        public bool CanSelectFarm
        {
            get { return this._canSelectFarm; }
            private set
            {
                this._canSelectFarm = value;
                this.RaisePropertyChanged(nameof(this.CanSelectFarm));
            }
        }
        public bool CanSelectField
        {
            get { return this._canSelectField; }
            private set
            {
                this._canSelectField = value;
                this.RaisePropertyChanged(nameof(this.CanSelectField));
            }
        }

        public bool CanRefresh
        {
            get { return this._canRefresh; }
            private set
            {
                this._canRefresh = value;
                this.RaisePropertyChanged(nameof(this.CanRefresh));
            }
        }
        public UnLinkedComboBoxTextAndIDViewModel SelectedCompany
        {
            get
            {
                return this._selectedCompany;
            }
            set
            {
                this._selectedCompany = value;
                this.RaisePropertyChanged(nameof(this.SelectedCompany));
            }
        }
        public UnLinkedComboBoxTextAndIDViewModel SelectedFarm
        {
            get
            {
                return this._selectedFarm;
            }
            set
            {
                this._selectedFarm = value;
                this.RaisePropertyChanged(nameof(this.SelectedFarm));
            }
        }
        public UnLinkedComboBoxTextAndIDViewModel SelectedField
        {
            get
            {
                return this._selectedField;
            }
            set
            {
                this._selectedField = value;
                this.RaisePropertyChanged(nameof(this.SelectedField));
            }
        }
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> SwatMapBuilders
        {
            get
            {
                return this._swatMapBuilders;
            }
            set
            {
                this._swatMapBuilders = value;
                this.RaisePropertyChanged(nameof(this.SwatMapBuilders));
            }
        }


        public bool EnableMultiDelete
        {
            get
            {
                return this._enableMultiDelete;
            }
            set
            {
                this._enableMultiDelete= value;
                this.RaisePropertyChanged(nameof(this.EnableMultiDelete));
            }
        }

        /// <summary>
        /// The setter moves the ListChanged subscription from the old list to the new one, so only
        /// the list currently assigned drives EnableMultiDelete.
        /// </summary>
        public BindingList<SwatMapFieldWorkOrdersDisplayRow> SelectedWorkOrderRows
        {
            get { return this._selectedWorkOrderRows; }
            set
            {
                if (this._selectedWorkOrderRows != null)
                {
                    this._selectedWorkOrderRows.ListChanged -= SelectedWorkOrderRows_ListChanged;
                }

                this._selectedWorkOrderRows = value;

                if (this._selectedWorkOrderRows != null) {
                    this._selectedWorkOrderRows.ListChanged += SelectedWorkOrderRows_ListChanged;
                }

                this.RaisePropertyChanged("SelectedWorkOrderRows");
            }
        }

        /// <summary>
        /// Runs on any change to the selection list. It recomputes EnableMultiDelete and re-raises
        /// the property so bindings that read the list, such as the count, refresh.
        /// </summary>
        private void SelectedWorkOrderRows_ListChanged(object? sender, ListChangedEventArgs e)
        {
            this.EnableMultiDelete = _selectedWorkOrderRows.Count > 0;
            this.RaisePropertyChanged("SelectedWorkOrderRows");
        }

        /// <summary>
        /// Only stores the navigator and header text; no data is loaded until SetApp runs.
        /// </summary>
        public SWATMapsBuilder_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection, SWATMapsBuilderHistory_TabNavigator swatMapsBuilderHistoryTabNavigator) :
            base(app, clientDeviceUser, serverConnection)
        {
            _swatMapsBuilderHistoryTabNavigator = swatMapsBuilderHistoryTabNavigator;

            base.HeaderText = "SWAT Map Builder";
        }

        /// <summary>
        /// Both loads return at once because their work runs in continuations. The order in which
        /// they complete is not fixed, so a work order row may be built before SwatMapDisplayNames
        /// is filled; it then keeps the server's assigned-to name. GetSwatMapsWorkOrders raises the
        /// inhibit flag before this method subscribes, so the first fill of WorkOrderRows is
        /// ignored by the handler.
        /// </summary>
        protected override void SetApp()
        {
            GetMapBuilders();
            this.GetSwatMapsWorkOrders();

            TrackForDisposal(WorkOrderRows);
            TrackForDisposal(AvailableCompanies);
            TrackForDisposal(AvailableFarms);
            TrackForDisposal(AvailableFields);
            TrackForDisposal(SwatMapBuilders);

            // From here on, user-driven removes and adds on the visible rows feed the drag
            // tracking in SwatMapsWorkOrders_CollectionChanged.
            this.WorkOrderRows.CollectionChanged += SwatMapsWorkOrders_CollectionChanged;
            _selectedWorkOrderRows.ListChanged += SelectedWorkOrderRows_ListChanged;
        }

        /// <summary>
        /// Event listener to handle when the WorkOrderRows collection is changed. Specifically handling ensuring we can update the ordering of tasks
        /// and also we can reinsert removed rows into the WorkOrderRows collection at their previous index
        /// </summary>
        /// <param name="sender">IGNORE</param>
        /// <param name="e">Event Arguments, what value changed and how</param>
        private async void SwatMapsWorkOrders_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The flag is raised during loads and FilterWorkOrderRows, so any change made while it
            // is true is dropped and no entry is added to itemsToMove.
            if (_inhibitCollectionChangedEvents) return; //Ignore when flag is set

            //We need to store indexes when we move elements for whatever reason, so we can re-add it to the proper spot when re-ordering

            switch (e.Action)
            {
                //This is fun, we're going to rely on some client state
                //Basically, when an element is removed we store its index
                //on the added packet, we'll eventually get it down to 0 when all the elements have been re-added
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Only the first new item is examined. For example, dragging a row from index
                    // 3 to index 1 gives a Remove event, which stores the row with 3. Then an Add
                    // event finds that row, removes the entry, sees the count is 0, and sends the
                    // reorder. An added row that was never removed has no entry, so nothing
                    // happens for it.
                    if (e.NewItems.Count > 0)
                    {
                        // Check our dictionary to see if this was what we removed.
                        SwatMapFieldWorkOrdersDisplayRow? itemBeingMoved = e.NewItems[0] as SwatMapFieldWorkOrdersDisplayRow;
                        // FirstOrDefault on a dictionary yields a default KeyValuePair whose Key
                        // is null when no entry matches, which is what the null check below tests
                        // for.
                        KeyValuePair<SwatMapFieldWorkOrdersDisplayRow, int> itemMovedPair = itemsToMove.FirstOrDefault(x => x.Key == itemBeingMoved);
                        if (itemMovedPair.Key != null)
                        {
                            //Remove from our dictionary, so we know we got it back into the list!
                            itemsToMove.Remove(itemMovedPair.Key);

                            // With several rows dragged together, the send waits until the last of
                            // them has been re-added, so ReorderList sees a settled order.
                            if (itemsToMove.Count == 0)
                            {
                                //Reorder the list for the server to handle
                                List<SetFieldWorkOrderPriority.SetFieldWorkOrderPriorityBulk> list2send = ReorderList();
                                // A drop that leaves sort orders already ascending produces an
                                // empty list and no server call.
                                if (list2send.Count > 0)
                                {
                                    // ReorderList has already changed the local SortOrder values
                                    // before this call; the returned result is not examined.
                                    await SetFieldWorkOrderPriorityBulkRequest.SetFieldWorkOrderPriorityBulk(this._serverConnection, list2send);
                                }
                            }
                        }
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // Records the removed row with the index it had. Dictionary.Add throws if the
                    // same row is already pending, that is, removed twice before being re-added.
                    if (e.OldItems.Count > 0)
                    {
                        //Add the item and index to our dictionary
                        //We'll know to add it back in properly
                        itemsToMove.Add(e.OldItems[0] as SwatMapFieldWorkOrdersDisplayRow, e.OldStartingIndex);
                    }
                    break;
                // Replace, Move and Reset are ignored, so only a Remove followed by an Add of the
                // same row counts as a reorder; a Move notification does not.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    break;
            }
        }

        /// <summary>
        /// Writes each visible row to the console as field name, a colon, then its sort order, in
        /// the grid's current order.
        /// </summary>
        private void DisplayFarmsDebug()
        {
            foreach (SwatMapFieldWorkOrdersDisplayRow row in this.WorkOrderRows)
            {
                Console.WriteLine(row.FieldName + ":" + row.SortOrder);
            }
        }

        /// <summary>
        /// Clears both the dropdown list and the name map first, then queries the server on the
        /// thread pool. The continuation runs on the captured synchronization context whether or
        /// not the task faulted. With a null or error result it returns early, leaving both
        /// collections empty.
        /// </summary>
        private void GetMapBuilders()
        {
            this.SwatMapBuilders.Clear();
            this.SwatMapDisplayNames.Clear();
            UserManagementGetSwatMapBuilderUsersResultDTO? result = null;
            var task = Task.Run(async () =>
            {
                result = await UserManagementGetSwatMapBuilderUsersRequest.UserManagementGetSwatMapBuilderUsers(_serverConnection);
            }).ContinueWith(t =>
            {
                if (result == null) { return; }
                if (result.Errors) { return; }
                foreach (ServerSync_GetSwatMapBuilderUsers_Row_V1 r in result.SwatMapBuilders)
                {
                    // Built as first name, last name, username in parentheses, then a dash and the
                    // company name; the same string goes into both the dropdown and
                    // SwatMapDisplayNames.
                    string itemText = $"{r.ContactFirstName} {r.ContactLastName} ({r.Username}) - {r.CompanyName}";
                    this._swatMapBuilders.Add(new UnLinkedComboBoxTextAndIDViewModel(itemText, r.ContactID));
                    // A ContactID that appears twice in the result makes Dictionary.Add throw
                    // here, so builders after it are not added.
                    this.SwatMapDisplayNames.Add(r.ContactID, itemText);
                }
                // Items go into the backing field directly, so the property change is raised once
                // at the end rather than per item.
                this.RaisePropertyChanged("SwatMapBuilders");
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Tells the view framework which WPF view to create for this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(SWATMapsBuilder_View);
        }

        /// <summary>
        /// A new DelegateCommand is built on each get; it has no state of its own.
        /// </summary>
        public ICommand SwatMapsBuilderHistoryCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    this._swatMapsBuilderHistoryTabNavigator.DisplaySwatMapsBuilderHistory(TabbedView);
                });
            }
        }

        public ICommand SwatMapsBuilderDefaultAssignmentCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                });
            }
        }

        /// <summary>
        /// Deletes each selected row with its own request, one after another. Rows the server
        /// reports as already completed are also dropped locally, since they are no longer pending;
        /// other failures stay in the list. Example: 5 selected, 3 deleted, 1 already completed, 1
        /// failing → 4 rows leave UnfilteredWorkOrderRows, and two message boxes appear.
        /// </summary>
        public ICommand MultiDeleteCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Copies the selection before any delete, because the grid may change
                    // SelectedWorkOrderRows as rows disappear during the loop.
                    List<SwatMapFieldWorkOrdersDisplayRow> rows = SelectedWorkOrderRows.ToList();
                    if (MessageBox.Show($"Are you sure you want to delete the selected work orders? ({this.SelectedWorkOrderRows.Count}",
                        $"Delete {this.SelectedWorkOrderRows.Count}",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        int errorCount = 0;
                        int completedCount = 0;

                        foreach (SwatMapFieldWorkOrdersDisplayRow row in rows)
                        {
                            // On success deleteWorkOrder has already removed the row from
                            // UnfilteredWorkOrderRows; only the failure cases are handled here.
                            DeleteSwatMapFieldWorkOrderResultDTO? result = await deleteWorkOrder(row.FieldWorkOrderId);
                            if (result == null || result.Errors)
                            {
                                // result is null-checked with ?., so a null result counts as a
                                // plain error.
                                if (result?.ErrorCode == DeleteSwatMapFieldWorkOrderErrorCode.AlreadyCompleted)
                                {
                                    completedCount++;
                                    this.UnfilteredWorkOrderRows.RemoveAll(r => r.FieldWorkOrderId == row.FieldWorkOrderId);
                                }
                                else
                                {
                                    errorCount++;
                                }
                            }
                        }

                        if (completedCount > 0)
                        {
                            MessageBox.Show($"{completedCount} work order(s) were already completed and cannot be deleted.",
                                "Cannot Delete Completed Work Orders",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
                        }
                        if (errorCount > 0)
                        {
                            MessageBox.Show($"{errorCount} field work orders were unable to be deleted", "Failed to delete work orders", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        // Rebuilds the visible rows once, after all requests, so the grid reflects
                        // every removal; the inhibit flag keeps that rebuild from being taken as a
                        // drag.
                        FilterWorkOrderRows();
                    }
                });
            }
        }

        /// <summary>
        /// Raises the inhibit flag and clears CanRefresh before the request, and restores both only
        /// in the continuation. It empties UnfilteredWorkOrderRows at once. On a null or error
        /// result FilterWorkOrderRows is not called, so the grid keeps the rows it already showed
        /// while the unfiltered list stays empty.
        /// </summary>
        protected void GetSwatMapsWorkOrders()
        {
            this._inhibitCollectionChangedEvents = true;
            GetPendingSwatmapFieldWorkOrdersResultDTO result = null;

            CanRefresh = false;
            this.UnfilteredWorkOrderRows.Clear();

            var task = Task.Run(async () =>
            {
                // The two numeric arguments are passed as 0 and 0.
                result = await GetPendingSwatmapFieldWorkOrdersRequest.GetPendingSwatmapFieldWorkOrders(_serverConnection, 0, 0);
            }).ContinueWith(t =>
            {
                if (result != null)
                {
                    if (!result.Errors)
                    {
                        foreach (ServerSync_GetSwatMapFieldWorkOrders_Row_V1 r in result.WorkOrders)
                        {
                            string assignedToName = r.AssignedToName;

                            // An empty Guid is treated as no assignee, and the server's name is
                            // kept. For a known builder, the dropdown text replaces it so the
                            // row's name matches the mapper list.
                            if (r.AssignedToContactID != Guid.Empty)
                            {
                                if (SwatMapDisplayNames.ContainsKey(r.AssignedToContactID))
                                {
                                    assignedToName = SwatMapDisplayNames[r.AssignedToContactID];
                                }
                            }

                            // Each row gets the builder list as AvailableMappers, and gets this
                            // view model through its constructor.
                            SwatMapFieldWorkOrdersDisplayRow row = new SwatMapFieldWorkOrdersDisplayRow(_serverConnection, this)
                            {
                                AvailableMappers = SwatMapBuilders,
                                FieldWorkOrderRoleId = r.FieldWorkOrderRoleID,
                                FieldWorkOrderId = r.FieldWorkOrderId,
                                WorkOrderDate = r.WorkOrderDate,
                                Completed = r.Completed,
                                ContactName = r.ContactName,
                                ContactID = r.ContactID,
                                FieldName = r.FieldName,
                                FieldID = r.FieldID,
                                FarmName = r.FarmName,
                                FarmCompanyName = r.FarmCompanyName,
                                FarmID = r.FarmID,
                                UTMzone = r.UTMzone,
                                CompanyName = r.CompanyName,
                                CompanyID = r.CompanyID,
                                AssignedToName = assignedToName,
                                AssignedToFarmContactID = r.AssignedToFarmContactID,
                                AssignedToContactID = r.AssignedToContactID,
                                Priority = r.Priority,
                                LorbeBexName = r.LorbeBexName,
                                Notes = r.MappingNotes,
                                SortOrder = r.SortOrder
                            };

                            this.UnfilteredWorkOrderRows.Add(row);
                        }

                        // Visible rows and dropdowns are built only after every row is in the
                        // unfiltered list, with the inhibit flag still raised.
                        FilterWorkOrderRows();

                        UpdateDisplayNames();
                    }
                }

                // Reached on success and on a failed result alike, so refresh is enabled again
                // either way.
                this._inhibitCollectionChangedEvents = false;
                CanRefresh = true;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Sets the text of every builder whose ID is in SwatMapDisplayNames back to the stored
        /// display string; builders missing from the map keep their current text.
        /// </summary>
        private void UpdateDisplayNames()
        {
            foreach (var b in this.SwatMapBuilders)
            {
                if (this.SwatMapDisplayNames.ContainsKey(b.ID))
                {
                    b.Text = this.SwatMapDisplayNames[b.ID];
                }
            }
        }

        /// <summary>
        /// Farm and field choices come from rows of the chosen company, so clearing the company
        /// clears all three filters. It also disables both lower pickers until a company is chosen
        /// again.
        /// </summary>
        public ICommand ClearCompanyCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    this.SelectedCompany = null;
                    this.SelectedFarm = null;
                    this.SelectedField = null;

                    FilterWorkOrderRows();
                    CanSelectFarm = false;
                    CanSelectField = false;
                });
            }
        }

        /// <summary>
        /// Ignored while a load is running; see CanRefresh.
        /// </summary>
        public ICommand RefreshSwatMapsWorkOrders
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (CanRefresh)
                    {
                        GetSwatMapsWorkOrders();
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseCompanyCommand
        {
            get
            {
                return _chooseCompanyCommand ?? (_chooseCompanyCommand = new RelayCommand<ViewModelBaseWPF>(ChooseCompanyAction));
            }
        }
        /// <summary>
        /// The method has no await, so it runs synchronously. Null is ignored. Any other non-null
        /// value enables the farm picker, but only an UnLinkedComboBoxTextAndIDViewModel sets the
        /// filter.
        /// </summary>
        private async Task ChooseCompanyAction(ViewModelBaseWPF companyvm)
        {
            if (companyvm != null)
            {
                if (companyvm is UnLinkedComboBoxTextAndIDViewModel c)
                {
                    SelectedCompany = c;
                    FilterWorkOrderRows();
                }
                CanSelectFarm = true;
            }
        }

        /// <summary>
        /// Keeps the company filter and clears only farm and field. It disables the field picker
        /// and enables row reordering.
        /// </summary>
        public ICommand ClearFarmCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    this.SelectedFarm = null;
                    this.SelectedField = null;
                    FilterWorkOrderRows();

                    CanReorderRows = true;

                    CanSelectField = false;
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseFarmCommand
        {
            get
            {
                return _chooseFarmCommand ?? (_chooseFarmCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFarmActionHere));
            }
        }
        /// <summary>
        /// The field picker is enabled even when the argument is null or of another type.
        /// </summary>
        private async Task ChooseFarmActionHere(ViewModelBaseWPF farmvm)
        {
            if (farmvm != null)
            {
                if (farmvm is UnLinkedComboBoxTextAndIDViewModel f)
                {
                    this.SelectedFarm = f;
                    FilterWorkOrderRows();
                }
            }
            CanSelectField = true;
        }

        /// <summary>
        /// Leaves the company and farm filters and the CanSelectField state unchanged.
        /// </summary>
        public ICommand ClearFieldCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    this.SelectedField = null;

                    FilterWorkOrderRows();
                });
            }
        }
        public RelayCommand<ViewModelBaseWPF> ChooseFieldCommand
        {
            get
            {
                return this._chooseFieldCommand ?? (this._chooseFieldCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFieldAction));
            }
        }
        /// <summary>
        /// Null or non-matching arguments leave the field filter unchanged.
        /// </summary>
        private async Task ChooseFieldAction(ViewModelBaseWPF fieldvm)
        {
            if (fieldvm == null) return;
            if (fieldvm is UnLinkedComboBoxTextAndIDViewModel f)
            {
                this.SelectedField = f;
                FilterWorkOrderRows();
            }
        }

        public RelayCommand<Guid> DeleteWorkOrderCommand
        {
            get
            {
                return _deleteWorkOrderCommand ?? (_deleteWorkOrderCommand = new RelayCommand<Guid>(DeleteWorkOrderAction));
            }
        }
        /// <summary>
        /// An empty Guid is ignored. After a Yes answer, the view is refiltered whether the delete
        /// worked or not. Any exception from the dialog or request is caught and dropped, which
        /// also skips the refilter.
        /// </summary>
        private async Task DeleteWorkOrderAction(Guid fieldWorkOrderId)
        {
            if (fieldWorkOrderId == Guid.Empty) return;
            try
            {
                if (MessageBox.Show($"Are you sure you want to delete this work order?", "Delete Work Order", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    DeleteSwatMapFieldWorkOrderResultDTO? result = await deleteWorkOrder(fieldWorkOrderId);

                    if(result == null || result.Errors)
                    {
                        handleDeleteWorkOrderError(result, fieldWorkOrderId);
                    }
                    FilterWorkOrderRows();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// An AlreadyCompleted code removes the row locally after telling the user. Every other
        /// failure, including a null result, shows a generic error and keeps the row.
        /// </summary>
        private void handleDeleteWorkOrderError(DeleteSwatMapFieldWorkOrderResultDTO result, Guid fieldWorkOrderId)
        {
            if (result != null && result.ErrorCode == DeleteSwatMapFieldWorkOrderErrorCode.AlreadyCompleted)
            {
                MessageBox.Show($"This work order has already been completed and cannot be deleted.", 
                    "Cannot Delete Work Order", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Information);

                this.UnfilteredWorkOrderRows.RemoveAll(r => r.FieldWorkOrderId == fieldWorkOrderId);
            }
            else
            {
                MessageBox.Show("Field work order could not be deleted", "Error", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Removes the row only from UnfilteredWorkOrderRows and only on success; WorkOrderRows is
        /// untouched, so each caller must run FilterWorkOrderRows afterwards. A null or error
        /// result is passed back unchanged.
        /// </summary>
        private async Task<DeleteSwatMapFieldWorkOrderResultDTO?> deleteWorkOrder(Guid fieldWorkOrderId)
        {
            DeleteSwatMapFieldWorkOrderResultDTO? result = await DeleteSwatMapFieldWorkOrderRequest.DeleteSwatMapFieldWorkOrder(_serverConnection, fieldWorkOrderId);

            if (result == null || result.Errors)
            {
                return result;
            }

            //Remove the row from the collection
            this.UnfilteredWorkOrderRows.RemoveAll(r => r.FieldWorkOrderId == fieldWorkOrderId);

            return result;
        }

        /// <summary>
        /// Sorts the unfiltered rows by SortOrder and replaces that list with the sorted copy; LINQ
        /// OrderBy is stable, so ties keep their order. It then refills WorkOrderRows with the rows
        /// that pass all three filters. Each dropdown is rebuilt only when nothing is selected in
        /// it, so a selected entry stays in its list.
        /// </summary>
        public void FilterWorkOrderRows()
        {
            this._inhibitCollectionChangedEvents = true;
            //Resort our selectables
            this.UnfilteredWorkOrderRows = this.UnfilteredWorkOrderRows.OrderBy(x => x.SortOrder).ToList();

            this.WorkOrderRows.Clear();

            //Dropdown lists are only recreated when nothing is selected in them.
            //Should contain a union of all shown companies, farms, and fields
            if (this.SelectedCompany == null) { this.AvailableCompanies.Clear(); }
            // Example: company A selected, farm and field unselected. AvailableCompanies is kept,
            // while farms and fields are rebuilt only from rows of company A.
            if (this.SelectedFarm == null) { this.AvailableFarms.Clear(); }
            if (this.SelectedField == null) { this.AvailableFields.Clear(); }

            foreach (SwatMapFieldWorkOrdersDisplayRow row in this.UnfilteredWorkOrderRows)
            {
                //Filter the rows by selected items
                bool showRow = this.SelectedCompany == null || this.SelectedCompany.ID == row.CompanyID;
                if (this.SelectedFarm != null && this.SelectedFarm.ID != row.FarmID)
                {
                    showRow = false;
                }
                if (this.SelectedField != null && this.SelectedField.ID != row.FieldID)
                {
                    showRow = false;
                }

                if (showRow)
                {
                    // Dropdowns collect the distinct company, farm and field IDs of the rows being
                    // shown, with the text taken from the first row seen for each ID.
                    this.WorkOrderRows.Add(row);
                    //Dropdowns only contain elements in the list being rendered
                    if (!this.AvailableCompanies.Any(x => x.ID == row.CompanyID))
                    {
                        this.AvailableCompanies.Add(new UnLinkedComboBoxTextAndIDViewModel(row.CompanyName, row.CompanyID));
                    }
                    if (!this.AvailableFarms.Any(x => x.ID == row.FarmID))
                    {
                        this.AvailableFarms.Add(new UnLinkedComboBoxTextAndIDViewModel(row.FarmName, row.FarmID));
                    }
                    if (!this.AvailableFields.Any(x => x.ID == row.FieldID))
                    {
                        this.AvailableFields.Add(new UnLinkedComboBoxTextAndIDViewModel(row.FieldName, row.FieldID));
                    }

                }
            }
            // From here, user edits to WorkOrderRows are tracked again.
            this._inhibitCollectionChangedEvents = false;
        }

        /// <summary>
        /// Reorders the list, and returns the items that were changed.
        /// </summary>
        /// <returns></returns>
        public List<SetFieldWorkOrderPriority.SetFieldWorkOrderPriorityBulk> ReorderList()
        {
            // Walks the visible rows in grid order and makes SortOrder strictly rising by raising
            // any row whose value is at or below the previous row's to that value plus one.
            // Example: [1,5,3,4] after a drag → index 2 becomes 6 and index 3 becomes 7, and two
            // entries are returned. Values are only raised, and rows hidden by a filter are
            // neither checked nor changed.
            List<SetFieldWorkOrderPriority.SetFieldWorkOrderPriorityBulk> dataToSet = new List<SetFieldWorkOrderPriority.SetFieldWorkOrderPriorityBulk>();

            long lowestOrder = 0;

            // With no rows the loop never runs and an empty list is returned; the first row's
            // value is the starting point and is never changed.
            if (WorkOrderRows.Count > 0) lowestOrder = WorkOrderRows.ElementAt(0).SortOrder;

            //i = 1 because we don't need to check the first element in the collection
            for (int i = 1; i < WorkOrderRows.Count; i++)
            {
                // Equal values count as out of order, so two rows sharing a SortOrder always cause
                // the second to be raised.
                if (WorkOrderRows.ElementAt(i).SortOrder <= lowestOrder)
                {
                    WorkOrderRows.ElementAt(i).SortOrder = lowestOrder + 1;

                    SetFieldWorkOrderPriority.SetFieldWorkOrderPriorityBulk request = new SetFieldWorkOrderPriority.SetFieldWorkOrderPriorityBulk
                    {
                        FieldWorkOrderID = WorkOrderRows.ElementAt(i).FieldWorkOrderId,
                        SortOrder = WorkOrderRows.ElementAt(i).SortOrder,
                        FieldName = WorkOrderRows.ElementAt(i).FieldName,
                        Priority = WorkOrderRows.ElementAt(i).Priority
                    };

                    dataToSet.Add(request);
                }

                // Tracks the previous row's value after any raise, so one bump can cascade into
                // the rows that follow.
                lowestOrder = WorkOrderRows.ElementAt(i).SortOrder;
            }

            return dataToSet;
        }
    }

}
