/*
 * Lets the user view and edit invoice price lists, their tiers and each tier's charges against the
 * server, in either Beldavio mode or for one partner company. SetApp must run first: it records
 * the mode and company id, which every write command checks, and it loads the lists, charge types
 * and farm services that the charge dialogs need. Selection cascades through property setters:
 * setting the lists selects the first list, that rebuilds the tier collection and selects its
 * first tier, and that rebuilds the visible charge rows. The list and tier commands show a modal
 * dialog, call the server and patch the grid in place. The charge commands call the server and
 * then reload everything through ReloadAfterEditing, restoring both selections by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GongSolutions.Wpf.DragDrop;
using System.Windows;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists;
using CropRecordsPCL.ServerConnection.PriceLists;
using CropRecordsWPF;
using CropRecordsServerDB_Standard.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeTypes;
using CropRecordsClientDB;
using DynamicData;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;

namespace DalbeZo.Views.Invoices.EditInvoicePriceLists {
    [CropRecordsPCL.SRDITransient]
    public class EditInvoicePriceLists_ViewModel : ViewModelBase {

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly ILogger<EditInvoicePriceLists_ViewModel> _logger;
        
        private ObservableCollection<InvoicePriceListDTO> _invoicePriceLists = new ObservableCollection<InvoicePriceListDTO>();
        public ObservableCollection<InvoicePriceListDTO> InvoicePriceLists {
            get {
                return _invoicePriceLists;
            }
            // Replacing the collection always reselects its first entry, or null when it is empty,
            // which then clears the tiers and charges down the chain.
            set {
                _invoicePriceLists = value;
                RaisePropertyChanged("InvoicePriceLists");

                SelectedPriceList = _invoicePriceLists.FirstOrDefault();

            }
        }
        private bool _isDebug;
        public bool IsDebug {
            get { return _isDebug; }
            set {
                this._isDebug = value;
                RaisePropertyChanged("IsDebug");
            }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Both are set only by SetApp and read by every command's mode and company guard.
        /// </summary>
        private bool _isBeldavio;
        private Guid? _companyId;

        private bool _isPrinting;

        public bool IsPrinting
        {
            get { return _isPrinting; }
            set
            {
                _isPrinting = value; 
                RaisePropertyChanged("IsPrinting");
            }
        }
        private InvoicePriceListDTO _selectedPriceList;

        public InvoicePriceListDTO SelectedPriceList
        {
            get { return _selectedPriceList; }
            set
            {
                _selectedPriceList = value;
                RaisePropertyChanged("SelectedPriceList");
                // The tiers are copied into a new collection, so adding to it does not change the
                // DTO's own tier list. The add-tier command updates both for this reason.
                SelectedPriceListTiers = _selectedPriceList == null
                    ? new ObservableCollection<InvoicePriceListTierDTO>()
                    : new ObservableCollection<InvoicePriceListTierDTO>(_selectedPriceList.PriceListTiers);
            }
        }

        private bool _showTierControls;
        public bool ShowTierControls
        {
            get => _showTierControls;
            set
            {
                _showTierControls = value; 
                RaisePropertyChanged("ShowTierControls");
            }
        }

        private ObservableCollection<InvoicePriceListTierDTO> _selectedPriceListTiers;

        public ObservableCollection<InvoicePriceListTierDTO> SelectedPriceListTiers
        {
            get { return _selectedPriceListTiers; }
            set
            {
                _selectedPriceListTiers = value;
                // The first tier is selected before the change is raised, so the charge rows
                // already match when the view rebinds. An empty tier list gives a null tier and no
                // charges.
                SelectedPriceListTier = _selectedPriceListTiers.FirstOrDefault();
                RaisePropertyChanged("SelectedPriceListTiers");
            }
        }
        private InvoicePriceListTierDTO _selectedPriceListTier;

        public InvoicePriceListTierDTO SelectedPriceListTier
        {
            get { return _selectedPriceListTier; }
            set
            {
                _selectedPriceListTier = value;

                // Only charges that are still active are shown. A charge whose ActiveUntilTicks is
                // at or before the current UTC tick count is hidden, while a null end always
                // shows.
                var charges = _selectedPriceListTier == null
                    ? Enumerable.Empty<EditInvoicePriceListChargeViewModel>()
                    : _selectedPriceListTier.Charges.Where(x => x.ActiveUntilTicks == null || x.ActiveUntilTicks > DateTime.UtcNow.Ticks).Select(x => new EditInvoicePriceListChargeViewModel(x));

                // The rows are new view model objects, so editing a row never touches the tier's
                // charge DTOs. Changes reach the server only through the commands.
                SelectedPriceListTierCharges = new ObservableCollection<EditInvoicePriceListChargeViewModel>(charges);

                RaisePropertyChanged("SelectedPriceListTier");
            }
        }

        private ObservableCollection<EditInvoicePriceListChargeViewModel> _selectedPriceListTierCharges;
        public ObservableCollection<EditInvoicePriceListChargeViewModel> SelectedPriceListTierCharges
        {
            get { return _selectedPriceListTierCharges; }
            set
            {
                _selectedPriceListTierCharges = value;
                RaisePropertyChanged("SelectedPriceListTierCharges");
            }
        }

        /// <summary>
        /// These are filled by LoadChargeTypes and LoadAdditionalFarmServices during SetApp and
        /// handed to every charge dialog. They stay null if loading fails.
        /// </summary>
        public List<InvoicePriceListChargeTypeDTO> ChargeTypes { get; set; }
        public List<InvoicePriceListChargeCostTypeDTO> ChargeCostTypes { get; set; }

        public List<AdditionalFarmServiceDto> AdditionalFarmServices { get; set; }

        private readonly MELLAREXServerConnection _srServer;

        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        /// <summary>
        /// The constructor only stores dependencies; nothing is loaded until SetApp runs.
        /// </summary>
        public EditInvoicePriceLists_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, ILogger<EditInvoicePriceLists_ViewModel> logger) {
            App = app;
            this._clientDeviceUser = clientDeviceUser;
            _logger = logger;

            HeaderText = "Edit Invoice Price Lists";

            IsDebug = GlobalFlags.IsDebug();

            _srServer = serverConnection;
        }
        public override Type WPFViewType() {
            return typeof(EditInvoicePriceLists_View);
        }

        /// <summary>
        /// Entry point after construction. Beldavio mode reads the firm-wide lists; otherwise the
        /// partner lists for companyId are used, and with no company id the list is left empty.
        /// Tier controls only show outside Beldavio mode.
        /// </summary>
        public async Task SetApp(Guid? companyId, bool isBeldavio) {
            // IsLoading is cleared after the catch, so it resets whether the loads succeed or
            // fail.
            IsLoading = true;
            _isBeldavio = isBeldavio;

            // This is only ever set to true here, so tier controls appear for partner companies
            // and stay at their default in Beldavio mode.
            if (!_isBeldavio) {
                ShowTierControls = true;
            }

            _companyId = companyId;
            try {
                // The loads run one after another. An exception in one is logged and skips the
                // ones after it, so for example a failed price-list load also leaves ChargeTypes
                // and AdditionalFarmServices null.
                await LoadPriceLists();
                await LoadChargeTypes();
                await LoadAdditionalFarmServices();
            }
            catch (Exception e) {
                _logger.LogError(e, "Failed to load price lists, charge types or farm services");
            }
            IsLoading = false;
        }

        private async Task<bool> LoadPriceLists() {
            // Starts from an empty result so that, with neither Beldavio nor a company id, the
            // grid is set to no lists instead of null.
            var priceLists = new GetPriceListsResultDTO();

            if (_isBeldavio) {
                
                priceLists = await PriceListServerRequests.GetBeldavioPriceLists(_srServer);

            } else if (_companyId.HasValue) {
                
                priceLists = await PriceListServerRequests.GetPartnerPriceLists(_srServer, _companyId.Value);

            }

            // The list is assigned through the property so the first list is auto-selected and the
            // tier and charge grids refresh.
            this.InvoicePriceLists = new ObservableCollection<InvoicePriceListDTO>(priceLists.PriceLists);
            return true;
        }

        private async Task<bool> LoadChargeTypes() {
            var retval = await PriceListServerRequests.GetPriceListEditorChargeTypes(_srServer);

            // A null reply returns false and leaves any earlier ChargeTypes and ChargeCostTypes in
            // place.
            if (retval == null) {
                return false;
            }
            
            ChargeTypes = retval.ChargeTypes;

            ChargeCostTypes = retval.CostTypes;

            return true;
        }

        private async Task<bool> LoadAdditionalFarmServices() {

            var retval = await CropRecordsPCL.ServerConnection.GetAdditionalFarmServicesRequest.GetAdditionalFarmServices(_srServer);
            
            // A null reply leaves AdditionalFarmServices unchanged.
            if (retval == null) {
                return false;
            }

            AdditionalFarmServices = retval.AdditionalFarmServices;
            
            return true;
        }

        private ICommand _addNewPriceListCommand;

        public ICommand AddNewPriceListCommand
        {
            get
            {
                // The command is created on first read and cached, so the view always binds the
                // same instance.
                return ((_addNewPriceListCommand) ?? (_addNewPriceListCommand = new RelayCommand<EditInvoicePriceLists_ViewModel>(async (viewModel) => {
                    // Outside Beldavio mode a company id is required, because the partner requests
                    // are keyed by it; this guard repeats in each command that writes.
                    if (!_isBeldavio) {

                        if (_companyId == null) {
                            return;
                        }
                    }

                    InvoicePriceListDTO retval = null;

                    var dialog = new AddInvoicePriceListWindow();
                        dialog.Owner = TabbedView.ParentWindow;
                        dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        // ShowDialog blocks until the window closes. Save is true only when the
                        // user confirmed.
                        dialog.ShowDialog();

                        if (dialog.Save) {
                            if (_isBeldavio) {

                                var apiRequest = await PriceListServerRequests.AddBeldavioPriceList(_srServer, dialog.PriceListName, dialog.SelectedAcresUnit);
                                
                                retval = apiRequest.PriceList;

                            } else if (_companyId != null) {

                                var apiRequest = await PriceListServerRequests.AddPartnerPriceList(_srServer, _companyId.Value, dialog.PriceListName, dialog.SelectedAcresUnit);

                                retval = apiRequest.PriceList;

                            }

                            // A null PriceList in the reply leaves the grid untouched.
                            if (retval != null) {

                                RunOnUIThread(() => {
                                    InvoicePriceLists.Add(retval);

                                    var temp = InvoicePriceLists.ToList();

                                    // The new collection is written to the backing field,
                                    // bypassing the setter, so the setter's first-item selection
                                    // cannot override the choice of the new list made just below.
                                    _invoicePriceLists = new ObservableCollection<InvoicePriceListDTO>(temp);

                                    // Selecting the new list rebuilds its tiers and charges.
                                    SelectedPriceList = retval;

                                    RaisePropertyChanged("InvoicePriceLists");
                                });

                            }
                        }
                })));
            }
        }

        private ICommand _editPriceListCommand;

        public ICommand EditPriceListCommand
        {
            get
            {
                return _editPriceListCommand ?? (_editPriceListCommand = new RelayCommand<EditInvoicePriceLists_ViewModel>(async (viewModel) => {
                    if (!_isBeldavio) {

                        if (_companyId == null) {
                            return;
                        }
                    }

                    // The selection is copied to a local so the list being edited stays fixed
                    // while the dialog is open, even if the selection changes.
                    var selectedPriceList = _selectedPriceList;

                    if (selectedPriceList == null) {
                        return;
                    }
                    
                    InvoicePriceListDTO retval = null;

                    var dialog = new AddInvoicePriceListWindow {
                        AddEditText = "Edit",
                        PriceListName = selectedPriceList.ListName,
                        SelectedAcresUnit = selectedPriceList.AcresUnit
                    };
                    dialog.Owner = TabbedView.ParentWindow;
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    dialog.ShowDialog();

                    if (dialog.Save) {
                        // Only the Beldavio path sends an edit, so for a partner company retval
                        // stays null and nothing in the grid changes.
                        if (_isBeldavio) {


                            var apiRequest = await PriceListServerRequests.EditBeldavioPriceList(_srServer, selectedPriceList.InvoicePriceListId, dialog.PriceListName);

                            retval = apiRequest.PriceList;

                        }

                        if (retval != null) {

                            RunOnUIThread(() => {
                                // First throws InvalidOperationException if no list in the grid
                                // has the returned id.
                                var selectedPriceListInGrid = InvoicePriceLists.First(x => x.InvoicePriceListId == retval.InvoicePriceListId);

                                // The old entry is replaced by the server's copy at the same
                                // position, so the order in the grid is kept.
                                InvoicePriceLists.Replace(selectedPriceListInGrid, retval);

                                var temp = InvoicePriceLists.ToList();

                                _invoicePriceLists = new ObservableCollection<InvoicePriceListDTO>(temp);

                                SelectedPriceList = retval;

                                RaisePropertyChanged("InvoicePriceLists");
                            });

                        }
                    }
                }));
            }
        }

        private ICommand _addNewPriceListTierCommand;

        public ICommand AddNewPriceListTierCommand
        {
            get
            {
                return _addNewPriceListTierCommand ?? (_addNewPriceListTierCommand = new RelayCommand<EditInvoicePriceLists_ViewModel>(async (viewModel) => {
                    if (!_isBeldavio) {

                        if (_companyId == null) {
                            return;
                        }
                    }

                    // A list without a server id cannot take tiers, because the tier request is
                    // keyed by InvoicePriceListId.
                    if (_selectedPriceList == null || _selectedPriceList.InvoicePriceListId == Guid.Empty) {
                        return;
                    }

                    InvoicePriceListTierDTO retval = null;

                    var dialog = new AddInvoicePriceListTierWindow();
                    dialog.Owner = TabbedView.ParentWindow;
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    dialog.ShowDialog();

                    if (dialog.Save) {
                        if (_isBeldavio) {

                            var apiRequest = await PriceListServerRequests.AddBeldavioPriceListTier(_srServer, _selectedPriceList.InvoicePriceListId, dialog.PriceListTierName, dialog.MinimumAreaRequired);

                            retval = apiRequest.PriceListTier;

                        } else if (_companyId != null) {

                            var apiRequest = await PriceListServerRequests.AddPartnerPriceListTier(_srServer, _companyId.Value, _selectedPriceList.InvoicePriceListId, dialog.PriceListTierName, dialog.MinimumAreaRequired);

                            retval = apiRequest.PriceListTier;

                        }

                        if (retval != null) {

                            // Both collections are updated because SelectedPriceListTiers is a
                            // copy. This keeps the tier in place when the list is selected again
                            // later.
                            SelectedPriceList.PriceListTiers.Add(retval);
                            SelectedPriceListTiers.Add(retval);

                            // Selecting the new tier rebuilds the charge rows from its Charges.
                            SelectedPriceListTier = retval;

                            RaisePropertyChanged("SelectedPriceListTiers");
                        }
                    }
                }));
            }
        }

        private ICommand _addNewPriceListChargeCommand;

        /// <summary>
        /// Builds the charge request from the dialog's fields. It reads _selectedPriceListTier, so
        /// a tier must be selected before this runs. Options the user left off keep their defaults:
        /// months and days 0, MinimumCharge 0, FirstTimeCost null and AdditionalFarmServiceID
        /// Guid.Empty. The row display and the edit dialog read these defaults as not set.
        /// </summary>
        private InvoicePriceListChargeDTO ChargeDtoFromWindow(AddInvoicePriceListChargeWindow window) {
            var charge = new InvoicePriceListChargeDTO {
                InvoicePriceListTierId = _selectedPriceListTier.InvoicePriceListTierId,
                Description = window.Description,
                ChargeTypeName = window.SelectedChargeType.Item.TypeName,
                InvoicePriceListChargeTypeId = window.SelectedChargeType.Item.InvoicePriceListChargeTypeId,
                CostTypeName = window.SelectedChargeCostType.TypeName,
                InvoicePriceListChargeCostTypeId = window.SelectedChargeCostType.InvoicePriceListChargeCostTypeId,
                Cost = window.Cost
            };

            if (window.HasWindow) {
                // Window start and end is for seasonal charges
                charge.StartMonth = window.Months.IndexOf(window.WindowStartMonth) + 1;
                charge.StartDay = window.WindowStartDay;
                charge.EndMonth = window.Months.IndexOf(window.WindowEndMonth) + 1;
                charge.EndDay = window.WindowEndDay;
            }

            if (window.HasMinimumCharge) {
                // Minimum charge is generally for per acre/unit charges
                charge.MinimumCharge = window.MinimumCharge;
            }

            if (window.HasFirstTimeCharge) {
                charge.FirstTimeCost = window.FirstTimeCharge;
            }

            // Only farm services have additional farm services
            if (charge.ChargeTypeName == InvoiceChargeTypes.AdditionalFarmServiceAnnualAcres ||
                charge.ChargeTypeName == InvoiceChargeTypes.AdditionalFarmServiceSwatMaps) {
                // Other charge types keep Guid.Empty, which the edit command reads as having no
                // farm service.
                charge.AdditionalFarmServiceID = window.SelectedFarmService.AdditionalFarmServiceId;
            }

            return charge;
        }

        /// <summary>
        /// Both ids are captured before the reload because LoadPriceLists replaces every DTO and
        /// selects the first list. Both selections must be non-null on entry. If the list or tier
        /// no longer exists after the reload, its selection becomes null and the grids below it
        /// empty.
        /// </summary>
        private async Task ReloadAfterEditing() {
            // UI does not refresh the selected price list ... so have to reselect it
            var selectedPriceListId = _selectedPriceList.InvoicePriceListId;

            var selectedTierId = _selectedPriceListTier.InvoicePriceListTierId;

            await LoadPriceLists();

            // Setting the list rebuilds its tiers and selects the first one, so the tier must be
            // reselected afterwards.
            SelectedPriceList = InvoicePriceLists.FirstOrDefault(x => x.InvoicePriceListId == selectedPriceListId);

            // UI also does not refresh the selected tier ...
            SelectedPriceListTier = SelectedPriceListTiers.FirstOrDefault(x => x.InvoicePriceListTierId == selectedTierId);
        }

        public ICommand AddNewPriceListChargeCommand
        {
            get
            {
                return _addNewPriceListChargeCommand ?? (_addNewPriceListChargeCommand = new RelayCommand<EditInvoicePriceLists_ViewModel>(async (viewModel) => {
                    if (!_isBeldavio) {

                        if (_companyId == null) {
                            return;
                        }
                    }

                    if (_selectedPriceList == null || _selectedPriceList.InvoicePriceListId == Guid.Empty) {
                        return;
                    }

                    if (_selectedPriceListTier == null || _selectedPriceListTier.InvoicePriceListTierId == Guid.Empty) {
                        return;
                    }

                    // The dialog gets the lookup lists loaded in SetApp.
                    var dialog = new AddInvoicePriceListChargeWindow(ChargeTypes, ChargeCostTypes, AdditionalFarmServices);
                    dialog.Owner = TabbedView.ParentWindow;
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    dialog.ShowDialog();

                    if (dialog.Save) {

                        var charge = ChargeDtoFromWindow(dialog);
                        
                        // The finally block clears IsLoading even when the request or the reload
                        // throws.
                        IsLoading = true;
                        try {
                            // The data is reloaded only when the server returns a non-null reply.
                            if (await PriceListServerRequests.AddPriceListCharge(_srServer, charge, _selectedPriceList.InvoicePriceListId, true) != null) {
                               await ReloadAfterEditing();
                            }
                        }
                        finally {
                            IsLoading = false;
                        }
                    }
                }));
            }
        }

        private ICommand _editPriceListChargeCommand;

        public ICommand EditPriceListChargeCommand
        {
            get
            {
                return _editPriceListChargeCommand ?? (_editPriceListChargeCommand = new RelayCommand<EditInvoicePriceListChargeViewModel>(async (viewModel) => {
                    // The parameter is the grid row being edited, not this view model.
                    var charge = viewModel;

                    var dialog = new AddInvoicePriceListChargeWindow(ChargeTypes, ChargeCostTypes, AdditionalFarmServices);
                    dialog.Owner = TabbedView.ParentWindow;
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    // Prep dialog with existing charge ...
                    dialog.SelectedChargeType = dialog.ChargeTypes.FirstOrDefault(x => x.Item.InvoicePriceListChargeTypeId == charge.InvoicePriceListChargeTypeId);

                    dialog.SelectedChargeCostType = ChargeCostTypes.FirstOrDefault(x => x.InvoicePriceListChargeCostTypeId == charge.InvoicePriceListChargeCostTypeId);

                    dialog.Description = charge.Description;
                    dialog.Cost = charge.Cost;

                    if (charge.InvoicePriceListChargeWindowId != null) {
                        dialog.HasWindow = true;
                        // This reverses the plus-one from ChargeDtoFromWindow. For example,
                        // StartMonth 3 selects Months[2].
                        dialog.WindowStartMonth = dialog.Months[charge.StartMonth - 1];
                        dialog.WindowStartDay = charge.StartDay;
                        dialog.WindowEndMonth = dialog.Months[charge.EndMonth - 1];
                        dialog.WindowEndDay = charge.EndDay;
                    }

                    if (charge.FirstTimeCost != null) {
                        dialog.FirstTimeCharge = (double) charge.FirstTimeCost;
                        dialog.HasFirstTimeCharge = true;
                    }

                    // A minimum of 0 counts as none, matching DisplayMinimumCharge and
                    // ChargeDtoFromWindow's default.
                    if (charge.MinimumCharge != 0) {
                        dialog.MinimumCharge = charge.MinimumCharge;
                        dialog.HasMinimumCharge = true;
                    }

                    if (charge.AdditionalFarmServiceID != Guid.Empty) {
                        dialog.SelectedFarmService = dialog.AdditionalFarmServices.FirstOrDefault(x => x.AdditionalFarmServiceId == charge.AdditionalFarmServiceID);
                    }
                    
                    dialog.ShowDialog();

                    if (dialog.Save) {
                        // ChargeDtoFromWindow sets no charge id, so the row's id is copied in
                        // below to identify the charge being changed.
                        var newCharge = ChargeDtoFromWindow(dialog);

                        // We need this value to edit it ...
                        newCharge.InvoicePriceListChargeId = charge.InvoicePriceListChargeId;


                        IsLoading = true;
                        try {
                            if (await PriceListServerRequests.EditPriceListCharge(_srServer, newCharge, _selectedPriceList.InvoicePriceListId) != null) {

                                await ReloadAfterEditing();
                            }
                        }
                        finally {
                            IsLoading = false;
                        }
                    }
                }));
            }
        }

        private ICommand _disablePriceListChargeCommand;

        public ICommand DisablePriceListChargeCommand
        {
            get
            {
                return _disablePriceListChargeCommand ?? (_disablePriceListChargeCommand = new RelayCommand<EditInvoicePriceListChargeViewModel>(async (viewModel) => {
                    // Disabling ends the charge instead of deleting it, as the prompt tells the
                    // user.
                    var confirmation = MessageBox.Show("This charge will be disabled. All chargeable events that happened previous to now will still use this charge. Are you sure you wish to continue?", "Disable Charge?", MessageBoxButton.YesNo);

                    if (confirmation != MessageBoxResult.Yes) {
                        return;
                    }

                    IsLoading = true;
                    try {
                        // The request is awaited, so the reload below runs after the server has
                        // disabled the charge.
                        await PriceListServerRequests.DisablePriceListCharge(_srServer, viewModel.InvoicePriceListChargeId, _selectedPriceList.InvoicePriceListId);

                        // The reload rebuilds the rows through SelectedPriceListTier's filter, so
                        // a charge whose end is now past drops out of the grid.
                        await ReloadAfterEditing();
                    }
                    finally {
                        IsLoading = false;
                    }
                }));
            }
        }

        public override void Dispose() {
            _disposables.ClearList();
            base.Dispose();
        }
    }
}
