/*
 * Collects one spray job (priority, time window, window details, approval and a list of products)
 * and creates one saved spray field work order for each selected field of the current farm. SetApp
 * must run first: it stores the app, database info, user and farm, loads the window-detail history
 * and calls ResetScreen, which builds the template fieldWorkOrder that the priority, window and
 * date setters write into. CreatePressed copies that template into a new order for each selected
 * row and saves one product record per product row, with totals worked out from that field's
 * acres. It then passes the saved orders to the results tab and resets the screen. Field rows and
 * window-detail entries are built with a reference back to this view model and call its members.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.Spraying;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views
{
    [SRDITransient]
    public class AddSprayToMultipleFields_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Injected navigators: the first shows the results tab after CreatePressed, the second
        /// opens product-mix editing from EditMixesAction; both are handed this view model's
        /// TabbedView.
        /// </summary>
        private readonly AddSprayToMultiple_Results_TabNavigator _addSprayToMultipleResultsTabNavigator;
        private readonly EditProductMixes_View_TabNavigator _editProductMixesViewTabNavigator;
        /// <summary>
        /// Set in SetApp; its Contact.Company is the source of mixes in GetMixes and is passed on
        /// by EditMixesAction, so both depend on SetApp having run.
        /// </summary>
        private ClientDeviceUser? clientDeviceUser;

        #region Constructors

        public AddSprayToMultipleFields_ViewModel(AddSprayToMultiple_Results_TabNavigator addSprayToMultipleResultsTabNavigator,
            EditProductMixes_View_TabNavigator editProductMixesViewTabNavigator) : base()
        {
            _addSprayToMultipleResultsTabNavigator = addSprayToMultipleResultsTabNavigator;
            _editProductMixesViewTabNavigator = editProductMixesViewTabNavigator;
            // The lists are created empty here so bindings have non-null collections before SetApp
            // fills them.
            FieldViewModels = new BindingList<AddSprayToMultipleFields_CropPlanting_ViewModel>();
            CropYears = new BindingList<AddSprayToMultipleFields_CropPlanting_ViewModel>();
            WindowDetailList = new BindingList<AddSprayToMultipleFields_Windows_ViewModel>();
            Products = new BindingList<AddSprayToMultipleFields_Product_ViewModel>();
            Mixes = new BindingList<AddSprayToMultipleFields_Mix_ViewModel>();
        }
        #endregion


        public override Type WPFViewType() => typeof(AddSprayToMultipleFields_View);


        /// <summary>
        /// Template order that the PrioritySelect, WindowDetailsSelect, StartDate and EndDate
        /// setters write into. It is not saved here; CreatePressed copies its values into each
        /// per-field order, and ResetScreen replaces it.
        /// </summary>
        public FieldWorkOrder? fieldWorkOrder { get; set; }

        /// <summary>
        /// The order of steps matters: dbinfo, farmContactID and farm must be set before
        /// MakeWindowDetailLists, which reads farm.DBInfo and farmContactID, and before
        /// ResetScreen, which builds the template from dbinfo and loads the farm's fields.
        /// </summary>
        public void SetApp(CropRecordsApp App, ClientDeviceUser clientDeviceUser)
        {
            HeaderText = "Add Spray Jobs";
            this.App = App;
            dbinfo = App.NavigationState.dbinfo;
            this.clientDeviceUser = clientDeviceUser;
            farmContactID = App.NavigationState.FarmContactID;
            farm = new Farm_Desktop(dbinfo, App.NavigationState.FarmID);
            MakeWindowDetailLists();
            ResetScreen();
        }

        /// <summary>
        /// Guid.Empty until SetApp copies the farm contact from the navigation state.
        /// </summary>
        private Guid farmContactID = Guid.Empty;
        private Farm_Desktop farm;
        public CropPlanting? cropPlanting;
        private DBInfo dbinfo;

        /// <summary>
        /// Returns the form to its defaults. A fresh template is created first, so the setters that
        /// follow write their defaults into it: PrioritySelect "" becomes "Normal", and
        /// SprayWindowSelect "" becomes "Ready", which hides both date pickers and opens the window
        /// again. Field rows are rebuilt for the current year and all deselected, and the products
        /// and mixes are cleared.
        /// </summary>
        private void ResetScreen()
        {
            // Must come before the property assignments below; their setters only write to the
            // template when it is not null.
            fieldWorkOrder = new FieldWorkOrder(dbinfo);
            fieldWorkOrder.FarmContactID = farmContactID;
            PrioritySelect = "";
            WindowDetailsSelect = "";

            // MinValue and MaxValue stand for an open window; the setters store them as UTC
            // minimum and maximum on the template.
            StartDate = DateTime.MinValue;
            EndDate = DateTime.MaxValue;
            SetCropYear(DateTime.Now.Year);
            SelectNoFieldsAction();
            ViewModelBase_Manager.ClearBindingList<AddSprayToMultipleFields_Product_ViewModel>(Products);
            ViewModelBase_Manager.ClearBindingList<AddSprayToMultipleFields_Mix_ViewModel>(Mixes);
            SprayWindowSelect = "";
            // Approval defaults to on for every new batch.
            IsSelectedApproval = true;
        }


        /// <summary>
        /// Rebuilds FieldViewModels so every farm field appears for the given year. Any field with
        /// no planting that year gets a new, unsaved CropPlanting carrying only FieldID and FarmID.
        /// For example, with fields A, B and C and plantings only for A and C, B gets a new
        /// planting and three rows are built. A field with several plantings keeps one row per
        /// planting.
        /// </summary>
        private void SetCropYear(int cropyear)
        {
            // Each old row is taken off the front and disposed after removal, so no disposed row
            // is left in the bound list.
            while (FieldViewModels.Count > 0)
            {
                AddSprayToMultipleFields_CropPlanting_ViewModel vm = FieldViewModels[0];
                FieldViewModels.RemoveAt(0);
                vm.Dispose();
            }

            List<Field> fields = farm.Fields();
            List<CropPlanting> cropplantings = Farm_Manager.GetCropPlantingsForCropYear(this.farm, cropyear);
            foreach (Field field in fields)
            {
                bool found = cropplantings.Any(f => f.FieldID == field.FieldID);
                if (found == false)
                {
                    // make a new crop planting
                    CropPlanting newcp = new CropPlanting(field.DBInfo);
                    newcp.FieldID = field.FieldID;
                    newcp.FarmID = this.farm.FarmID;
                    cropplantings.Add(newcp);
                }
            }
            // The order comes from CropPlanting's own comparison.
            cropplantings.Sort();

            foreach (CropPlanting cp in cropplantings)
            {
                AddSprayToMultipleFields_CropPlanting_ViewModel newvm
                    = new AddSprayToMultipleFields_CropPlanting_ViewModel(this);
                newvm.setCropPlanting(cp);
                FieldViewModels.Add(newvm);
            }
        }

        /// <summary>
        /// An empty string is stored as "Normal"; any other value, null included, is kept as given.
        /// The result is copied to the template's PriorityString once a template exists.
        /// </summary>
        private string? prioritySelect = "";
        public string PrioritySelect
        {
            get => prioritySelect;
            set
            {
                if (value == "") prioritySelect = "Normal";
                else prioritySelect = value;
                OnPropertyChanged("PrioritySelect");
                if (fieldWorkOrder != null) fieldWorkOrder.PriorityString = prioritySelect;
            }
        }

        /// <summary>
        /// An empty string becomes "Ready". The change notification comes before
        /// RefreshSprayWorkOrderWindows, which then adjusts visibility and dates for the chosen
        /// mode.
        /// </summary>
        private string? sprayWindowSelect;
        public string SprayWindowSelect
        {
            get => sprayWindowSelect;
            set
            {
                if (value == "") sprayWindowSelect = "Ready";
                else sprayWindowSelect = value;
                OnPropertyChanged("SprayWindowSelect");
                RefreshSprayWorkOrderWindows();
            }
        }
        /// <summary>
        /// Each mode shows only the date pickers it uses and forces unused bounds open (start
        /// MinValue, end MaxValue). A bound that becomes visible while still holding its open value
        /// defaults to now. For example, going from "Ready" to "After Start Date" sets StartDate to
        /// now and keeps EndDate at MaxValue. A string that matches no case changes nothing.
        /// </summary>
        private void RefreshSprayWorkOrderWindows()
        {
            switch (SprayWindowSelect)
            {
                case "Ready":
                    StartDateVisible = false;
                    EndDateVisible = false;
                    StartDate = DateTime.MinValue;
                    EndDate = DateTime.MaxValue;
                    break;
                case "Date Range":
                    StartDateVisible = true;
                    EndDateVisible = true;
                    // Coming from "Ready", both bounds are still open, so start and end are both
                    // set to now.
                    if (this.StartDate == DateTime.MinValue)
                    {
                        StartDate = DateTime.Now;
                    }
                    if (this.EndDate == DateTime.MaxValue)
                    {
                        EndDate = DateTime.Now;
                    }
                    break;
                case "After Start Date":
                    StartDateVisible = true;
                    EndDateVisible = false;
                    EndDate = DateTime.MaxValue;
                    if (this.StartDate == DateTime.MinValue)
                    {
                        StartDate = DateTime.Now;
                    }
                    break;
                case "Before End Date":
                    StartDateVisible = false;
                    EndDateVisible = true;
                    StartDate = DateTime.MinValue;
                    if (this.EndDate == DateTime.MaxValue)
                    {
                        EndDate = DateTime.Now;
                    }
                    break;
            }
        }

        private bool startDateVisible;
        private bool endDateVisible;
        public bool StartDateVisible
        {
            get => startDateVisible;
            set
            {
                startDateVisible = value;
                OnPropertyChanged("StartDateVisible");
            }
        }
        public bool EndDateVisible
        {
            get => endDateVisible;
            set
            {
                endDateVisible = value;
                OnPropertyChanged("EndDateVisible");
            }
        }

        private DateTime startDate;
        /// <summary>
        /// Mirrors the date into the template's WindowStart. Dates before year 1900 are stored as
        /// DateTime.MinValue marked Utc, and any date in 9999 as DateTime.MaxValue marked Utc,
        /// without conversion. Every other date goes through ToUniversalTime, so the stored time
        /// moves by the machine's UTC offset.
        /// </summary>
        public DateTime StartDate
        {
            get => startDate;
            set
            {
                startDate = value;
                OnPropertyChanged("StartDate");
                if (fieldWorkOrder != null)
                {
                    if (startDate.Year < 1900)
                    {
                        fieldWorkOrder.WindowStart = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
                    }
                    else if (startDate.Year == 9999)
                    {
                        fieldWorkOrder.WindowStart = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
                    }
                    else
                    {
                        fieldWorkOrder.WindowStart = startDate.ToUniversalTime();
                    }
                }
            }
        }
        private DateTime endDate;
        /// <summary>
        /// Same mapping as StartDate, written to the template's WindowEnd.
        /// </summary>
        public DateTime EndDate
        {
            get => endDate;
            set
            {
                endDate = value;
                OnPropertyChanged("EndDate");
                if (fieldWorkOrder != null)
                {
                    if (endDate.Year < 1900)
                    {
                        fieldWorkOrder.WindowEnd = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
                    }
                    else if (endDate.Year == 9999)
                    {
                        fieldWorkOrder.WindowEnd = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
                    }
                    else
                    {
                        fieldWorkOrder.WindowEnd = endDate.ToUniversalTime();
                    }
                }
            }
        }



        /// <summary>
        /// Earlier window-detail strings for this farm contact, read through the farm's database
        /// info.
        /// </summary>
        public List<string> WindowDetailLists()
        {
            return FieldWorkOrder_Manager.WindowDetailsHistory(farm.DBInfo, farmContactID);
        }

        /// <summary>
        /// Appends one selectable entry per history string; the list is not cleared first. SetApp
        /// calls it once before ResetScreen.
        /// </summary>
        public void MakeWindowDetailLists()
        {
            foreach (string s in WindowDetailLists()) // window detail list
            {
                AddSprayToMultipleFields_Windows_ViewModel vm = new AddSprayToMultipleFields_Windows_ViewModel(this);
                vm.GetWindowDetailList(s);
                WindowDetailList.Add(vm);
            }
        }

        /// <summary>
        /// Each command is created on first read and the same instance is returned afterwards.
        /// </summary>
        private ICommand? windowDetailSelectPressed;
        public ICommand WindowDetailSelectPressed
        {
            get
            {
                return windowDetailSelectPressed
                  ?? (windowDetailSelectPressed = new DelegateCommand(() =>
                  {
                      WindowDetailSelectTextboxPressed();
                  }));
            }
        }

        /// <summary>
        /// Toggles the history popup; picking an entry also closes it through
        /// WindowDetailListVisible.
        /// </summary>
        public void WindowDetailSelectTextboxPressed()
        {
            WindowDetailListVisible = !WindowDetailListVisible;
        }

        private bool windowDetailListVisible;
        public bool WindowDetailListVisible
        {
            get { return windowDetailListVisible; }
            set
            {
                windowDetailListVisible = value;
                OnPropertyChanged("WindowDetailListVisible");
            }
        }

        private string? windowDetailSelect;
        /// <summary>
        /// Filled either by typing or by a history entry; either way the value is copied to the
        /// template's Window.
        /// </summary>
        public string WindowDetailsSelect
        {
            get { return windowDetailSelect; }
            set
            {
                windowDetailSelect = value;
                OnPropertyChanged("WindowDetailsSelect");
                if (fieldWorkOrder != null) fieldWorkOrder.Window = windowDetailSelect;
            }
        }

        public delegate void ViewRaiseViewSelectAddSprayMultipleEvent(CropRecordsApp app, AddSprayToMultipleFields_ViewModel addSprayToMultipleFieldsViewModel);

        public event ViewRaiseViewSelectAddSprayMultipleEvent onViewRaiseViewSelectAddSprayMultipleFormEvent;
        /// <summary>
        /// Invokes the handlers only when one is attached, which avoids a null delegate call when
        /// nobody has subscribed.
        /// </summary>
        public void RaiseViewSelectAddSprayMultiple(CropRecordsApp app, AddSprayToMultipleFields_ViewModel addSprayToMultipleFieldsViewModel)
        {
            if (this.onViewRaiseViewSelectAddSprayMultipleFormEvent != null)
            {
                this.onViewRaiseViewSelectAddSprayMultipleFormEvent(app, addSprayToMultipleFieldsViewModel);
            }
        }

        #region Products
        private ICommand? addProductCommand;
        public ICommand AddProductCommand
        {
            get
            {
                return addProductCommand
                    ?? (addProductCommand = new DelegateCommand(() =>
                    {
                        AddProductCommandAction();
                    }));
            }
        }



        /// <summary>
        /// The row is added to Products before EditAction runs, so it is already in the list while
        /// it is being edited.
        /// </summary>
        public void AddProductCommandAction()
        {
            var prodVM = new AddSprayToMultipleFields_Product_ViewModel(App);
            Products.Add(prodVM);
            prodVM.EditAction();
        }
        #endregion Products

        #region Mixes
        private ICommand? addMixCommand;
        public ICommand AddMixCommand
        {
            get
            {
                return addMixCommand
                    ?? (addMixCommand = new DelegateCommand(() =>
                    {
                        AddMixCommandAction();
                    }));
            }
        }
        /// <summary>
        /// Collects the distinct crops of the selected fields, walking planting, varieties and
        /// crop. Only records whose ExistsInDatabase is true are used, and duplicates are dropped
        /// by CropID. For example, two selected fields planted with varieties of the same crop give
        /// one crop. No selection gives an empty list, and GetMixes then offers every mix. The
        /// popup is shown afterwards.
        /// </summary>
        public void AddMixCommandAction()
        {
            List<Crop> crops = new List<Crop> ();
            foreach (var vm in FieldViewModels)
            {
                if (vm.IsSelected)
                {
                    CropPlanting cropPlanting = vm.CropPlanting;
                    if (cropPlanting.ExistsInDatabase)
                    {
                        var cropPlantingVariety = cropPlanting.Varieties();
                        foreach( var cpv in cropPlantingVariety)
                        {
                            CropVariety cropVariety = cpv.CropVariety;
                            if (cropVariety.ExistsInDatabase)
                            {
                                Crop crop = cropVariety.Crop;
                                if(crop.ExistsInDatabase)
                                {
                                    var existitem = crops.FirstOrDefault(t => t.CropID == crop.CropID);
                                    if(existitem == null) crops.Add(crop);
                                }
                            }
                        }
                    }
                }
            }
            GetMixes(crops);
            ShowAddMixesPopup = true;
        }

        private ICommand? editMixesCommand;
        public ICommand EditMixesCommand
        {
            get
            {
                return editMixesCommand
                    ?? (editMixesCommand = new DelegateCommand(() =>
                    {
                        EditMixesAction();
                    }));
            }
        }
        /// <summary>
        /// Does nothing until TabbedView is set; otherwise opens mix editing for the user's
        /// company.
        /// </summary>
        public void EditMixesAction()
        {
            if (TabbedView != null)
            {
                _editProductMixesViewTabNavigator.Display_EditProductMixes_View(TabbedView, clientDeviceUser.Contact.Company);
            }
        }

        /// <summary>
        /// One row per crop planting of the chosen year; the rows' IsSelected drives CreatePressed
        /// and AddMixCommandAction.
        /// </summary>
        public BindingList<AddSprayToMultipleFields_CropPlanting_ViewModel> FieldViewModels { get; set; }
        public BindingList<AddSprayToMultipleFields_CropPlanting_ViewModel> CropYears { get; set; }
        public BindingList<AddSprayToMultipleFields_Windows_ViewModel> WindowDetailList { get; set; }
        public BindingList<AddSprayToMultipleFields_Product_ViewModel> Products { get; set; }
        public BindingList<AddSprayToMultipleFields_Mix_ViewModel> Mixes { get; set; }


        public delegate void ViewRaiseViewSelectAddSprayMultipleEvent2(
            CropRecordsApp app,
            AddSprayToMultipleFields_ViewModel addSprayToMultipleFieldsViewModel,
            Herbicide sprayproduct,
            HerbicideRate herbiciderate,
            string spraynotes);

        public event ViewRaiseViewSelectAddSprayMultipleEvent2 onViewRaiseViewSelectAddSprayMultipleFormEvent2;
        /// <summary>
        /// Same pattern as RaiseViewSelectAddSprayMultiple, with the spray product, rate and notes
        /// passed on to the handlers.
        /// </summary>
        public void RaiseViewSelectAddSprayMultiple2(CropRecordsApp app,
            AddSprayToMultipleFields_ViewModel addSprayToMultipleFieldsViewModel,
            Herbicide sprayproduct,
            HerbicideRate herbiciderate,
            string spraynotes)
        {
            if (this.onViewRaiseViewSelectAddSprayMultipleFormEvent2 != null)
            {
                this.onViewRaiseViewSelectAddSprayMultipleFormEvent2(app,
                    addSprayToMultipleFieldsViewModel,
                    sprayproduct,
                    herbiciderate,
                    spraynotes);
            }
        }

        /// <summary>
        /// With more than one product, every row's ButtonState is set true. Otherwise only the
        /// passed row is set false and the others are left as they are; for example, a single
        /// remaining product gets false.
        /// </summary>
        public void ButtonStateReload(AddSprayToMultipleFields_Product_ViewModel childViewModel)
        {
            if (this.Products.Count > 1)
            {
                foreach (var vm in this.Products)
                {
                    vm.ButtonState = true;
                }
            }
            else
            {
                childViewModel.ButtonState = false;
            }

        }


        private RelayCommand<ViewModelBaseWPF>? deleteProductCommand;
        public RelayCommand<ViewModelBaseWPF> DeleteProductCommand
        {
            get
            {
                return deleteProductCommand
                    ?? (deleteProductCommand = new RelayCommand<ViewModelBaseWPF>(
                        (p) => DeleteProductAction(p)));
            }
        }

        /// <summary>
        /// Ignores null and any other view model type, then removes the row from Products.
        /// </summary>
        public async Task DeleteProductAction(ViewModelBaseWPF? vm)
        {
            if (vm != null && vm is AddSprayToMultipleFields_Product_ViewModel)
            {
                AddSprayToMultipleFields_Product_ViewModel prod = (AddSprayToMultipleFields_Product_ViewModel)vm;
                Products.Remove(prod);
            }
        }
        private RelayCommand<ViewModelBaseWPF>? moveProductUpCommand;
        public RelayCommand<ViewModelBaseWPF> MoveProductUpCommand
        {
            get
            {
                return moveProductUpCommand
                    ?? (moveProductUpCommand = new RelayCommand<ViewModelBaseWPF>(
                        (p) => MoveProductUpAction(p)));
            }
        }

        /// <summary>
        /// A row at index 0 stays put, and a row not in the list (IndexOf gives -1) fails the same
        /// test. For example, a row at index 2 is removed and reinserted at 1, which pushes the
        /// former row 1 down to 2.
        /// </summary>
        public async Task MoveProductUpAction(ViewModelBaseWPF? vm)
        {
            if (vm != null && vm is AddSprayToMultipleFields_Product_ViewModel)
            {
                AddSprayToMultipleFields_Product_ViewModel prod = (AddSprayToMultipleFields_Product_ViewModel)vm;
                int index = Products.IndexOf(prod);
                if (index > 0)
                {
                    AddSprayToMultipleFields_Product_ViewModel swapvm = this.Products[index];
                    Products.RemoveAt(index);
                    Products.Insert(index - 1, swapvm);
                    OnPropertyChanged("ProductViewList");
                }
            }
        }

        private RelayCommand<ViewModelBaseWPF>? moveProductDownCommand;
        public RelayCommand<ViewModelBaseWPF> MoveProductDownCommand
        {
            get
            {
                return moveProductDownCommand
                    ?? (moveProductDownCommand = new RelayCommand<ViewModelBaseWPF>(
                        (p) => MoveProductDownAction(p)));
            }
        }

        /// <summary>
        /// The last row stays put because index + 1 equals Count. For example, in three rows the
        /// row at index 0 is reinserted at 1.
        /// </summary>
        public async Task MoveProductDownAction(ViewModelBaseWPF? vm)
        {
            if (vm != null && vm is AddSprayToMultipleFields_Product_ViewModel)
            {
                var prod = (AddSprayToMultipleFields_Product_ViewModel)vm;
                int index = Products.IndexOf(prod);
                if (index + 1 < Products.Count())
                {
                    var swapvm = Products[index];
                    Products.RemoveAt(index);
                    Products.Insert(index + 1, swapvm);
                    OnPropertyChanged("ProductViewList");
                }
            }
        }
        #endregion

        #region ApprovedCommand

        /// <summary>
        /// When true, CreatePressed marks each new order approved by consultant and/or farmer,
        /// depending on the template's FarmContact.
        /// </summary>
        private bool isSelectedApproval;
        public bool IsSelectedApproval
        {
            get => isSelectedApproval;
            set
            {
                isSelectedApproval = value;
                OnPropertyChanged("IsSelectedApproval");
            }
        }

        private bool approvedNowIsChecked;
        public bool ApprovedNowIsChecked
        {
            get => approvedNowIsChecked;
            set
            {
                approvedNowIsChecked = value;
                OnPropertyChanged("ApprovedNowIsChecked");
            }
        }

        private bool approvedLaterIsChecked;
        public bool ApprovedLaterIsChecked
        {
            get => approvedLaterIsChecked;
            set
            {
                approvedLaterIsChecked = value;
                OnPropertyChanged("ApprovedLaterIsChecked");
            }
        }
        #endregion ApprovedCommand

        #region create button
        private ICommand? createButtonPressed;
        public ICommand CreateButtonPressed
        {
            get
            {
                return createButtonPressed
                  ?? (createButtonPressed = new DelegateCommand(() =>
                  {
                      CreatePressed();
                  }));
            }
        }

        /// <summary>
        /// Each selected row gets a new order holding the template's window, priority and notes
        /// plus its own planting, field and acres. The order is saved before its products, so
        /// product records can carry its FieldWorkOrderID. With no selected rows, nothing is saved
        /// and the results tab gets an empty list.
        /// </summary>
        public void CreatePressed()
        {
            // add a fieldworkorder for each crop planting that is selected
            // and add products

            var newFieldWorkOrders = new List<FieldWorkOrder>();

            foreach (AddSprayToMultipleFields_CropPlanting_ViewModel vm in FieldViewModels)
            {
                if (vm.IsSelected)
                {
                    // create new FieldWorkOrder and save
                    // copy information from the fields on the screen
                    FieldWorkOrder nfwo = new FieldWorkOrder(fieldWorkOrder.DBInfo);
                    nfwo.CropPlantingID = vm.CropPlanting.CropPlantingID;
                    nfwo.FieldID = vm.CropPlanting.FieldID;
                    // Acres come from the row view model, not the planting, so each field's
                    // products are totalled on the acres shown for that row.
                    nfwo.Acres = vm.Acres;
                    nfwo.WindowStart = fieldWorkOrder.WindowStart;
                    nfwo.WindowEnd = fieldWorkOrder.WindowEnd;
                    nfwo.Window = fieldWorkOrder.Window;
                    nfwo.PriorityString = fieldWorkOrder.PriorityString;
                    nfwo.FarmContactID = App.NavigationState.FarmContactID;
                    nfwo.IsSprayWorkOrder = true;
                    nfwo.Notes = fieldWorkOrder.Notes;
                    if (IsSelectedApproval)
                    {
                        // Both flags are set when the contact is both consultant and farmer.
                        if (fieldWorkOrder.FarmContact.IsConsultant)
                        {
                            nfwo.ApprovedByConsultant = true;
                        }
                        if (fieldWorkOrder.FarmContact.IsFarmer)
                        {
                            nfwo.ApprovedByFarmer = true;
                        }
                    }
                    nfwo.Save();

                    // save priority after save so that priority is saved without triggers
                    nfwo.PriorityString = fieldWorkOrder.PriorityString;
                    nfwo.FieldWorkOrderPriority.Save();

                    newFieldWorkOrders.Add(nfwo);

                    // make all the products
                    foreach (AddSprayToMultipleFields_Product_ViewModel prodvm in Products)
                    {
                        FieldWorkOrderProduct product = new FieldWorkOrderProduct(fieldWorkOrder.DBInfo);
                        // FieldWorkOrderID is read after nfwo.Save, so each product links to the
                        // saved order.
                        product.FieldWorkOrderID = nfwo.FieldWorkOrderID;
                        product.HerbicideName = prodvm.ProductName;
                        product.HerbicideID = prodvm.ProductID;
                        // An empty rate text is stored as "0".
                        product.Rate = prodvm.Rate != "" ? prodvm.Rate : 0.ToString();
                        product.RateType = prodvm.RateUnit;
                        product.Notes = prodvm.Notes;
                        product.HoursRainFast = prodvm.HoursRainfast;
                        product.HerbicideGroup = prodvm.HerbicideGroup;
                        

                        // Text that does not parse leaves rate at 0. The helper works from the
                        // rate, its unit and this field's acres, so the same product row yields a
                        // different total on each field.
                        double rate = 0;
                        double.TryParse(product.Rate, out rate);
                        RateTotal rt = Spraying_Helper.GetTotalProduct(rate, product.RateType, nfwo.Acres);
                        product.TotalQuantityOfProduct = rt.TotalQuantityOfProduct;
                        product.TotalQuantityUnit = rt.TotalQuantityUnit;

                        product.Save();
                    }
                }
            }

            // Shown before ResetScreen; the list holds the saved orders, not the template that the
            // reset replaces.
            AddSpraysWithTotalRateView(App, newFieldWorkOrders);

            ResetScreen();
        }
        /// <summary>
        /// Opens the results tab in this view model's TabbedView with the newly saved orders.
        /// </summary>
        public void AddSpraysWithTotalRateView(
            CropRecordsApp app,
            List<FieldWorkOrder> newFieldWorkOrders)
        {
            _addSprayToMultipleResultsTabNavigator.Display_AddSprayToMultiple_Results_View(
                TabbedView, newFieldWorkOrders);
        }

        /// <summary>
        /// Always returns true, so this view never blocks closing.
        /// </summary>
        public override bool WindowWillClose()
        {
            return true;
        }

        #endregion create button

        #region SelectAllNone
        private ICommand? selectAllFieldsCommand;
        public ICommand SelectAllFieldsCommand
        {
            get
            {
                return selectAllFieldsCommand
                    ?? (selectAllFieldsCommand = new DelegateCommand(() =>
                    {
                        SelectAllFieldsAction();
                    }));
            }
        }
        /// <summary>
        /// Sets IsSelected on every field row.
        /// </summary>
        public void SelectAllFieldsAction()
        {
            foreach (AddSprayToMultipleFields_CropPlanting_ViewModel vm in FieldViewModels)
            {
                vm.IsSelected = true;
            }
        }
        private ICommand? selectNoFieldsCommand;
        public ICommand SelectNoFieldsCommand
        {
            get
            {
                return selectNoFieldsCommand
                    ?? (selectNoFieldsCommand = new DelegateCommand(() =>
                    {
                        SelectNoFieldsAction();
                    }));
            }
        }
        /// <summary>
        /// Clears IsSelected on every field row; ResetScreen calls it after rebuilding the rows.
        /// </summary>
        public void SelectNoFieldsAction()
        {
            foreach (AddSprayToMultipleFields_CropPlanting_ViewModel vm in FieldViewModels)
            {
                vm.IsSelected = false;
            }
        }
        #endregion SelectAllNone

        #region Mixes
        /// <summary>
        /// Refills Mixes with the company's product mixes. A null or empty crops list keeps every
        /// mix; otherwise only mixes whose CropID matches one of the crops are kept. For example, a
        /// list holding one crop keeps only the mixes for that CropID. Nothing is added when the
        /// company does not exist in the database, and the kept mixes are sorted.
        /// </summary>
        public void GetMixes(List<Crop>? crops)
        {
            ViewModelBase_Manager.ClearBindingList(this.Mixes);

            // Comes from the user set in SetApp.
            Company? comp = clientDeviceUser.Contact.Company;
            if (comp.ExistsInDatabase)
            {
                List<ProductMix> mixes = comp.CompanyProductMixes();
                foreach (ProductMix productMix in mixes)
                {
                    bool found = false;
                    if(crops != null)
                    {
                        if (crops.Count == 0)
                        {
                            found = true;
                        }
                        else if (crops.Any(t => t.CropID == productMix.CropID))
                        {
                            found = true;
                        }
                    }
                    else
                    {
                        found = true;
                    }
                    if (found)
                    {
                        var newvm = new AddSprayToMultipleFields_Mix_ViewModel(productMix);
                        Mixes.Add(newvm);
                    }
                }
                BindingListHelper.Sort(Mixes);
            }
        }

        /// <summary>
        /// Opened by AddMixCommandAction; closed by ClosePickMixPopupAction or after a mix is
        /// picked.
        /// </summary>
        private bool showAddMixesPopup;
        public bool ShowAddMixesPopup
        {
            get
            {
                return showAddMixesPopup;
            }
            set
            {
                showAddMixesPopup = value;
                OnPropertyChanged("ShowAddMixesPopup");
            }
        }

        private ICommand? closePickMixPopupCommand;
        public ICommand ClosePickMixPopupCommand
        {
            get
            {
                return closePickMixPopupCommand
                    ?? (closePickMixPopupCommand = new DelegateCommand(() =>
                    {
                        ClosePickMixPopupAction();
                    }));
            }
        }
        public void ClosePickMixPopupAction()
        {
            ShowAddMixesPopup = false;
        }

        private RelayCommand<ViewModelBaseWPF>? selectMixCommand;
        public RelayCommand<ViewModelBaseWPF> SelectMixCommand
        {
            get
            {
                return selectMixCommand
                    ?? (selectMixCommand = new RelayCommand<ViewModelBaseWPF>(
                        (mixvm) => SelectMixAction(mixvm)));
            }
        }
        /// <summary>
        /// Appends one product row per product in the chosen mix after any existing rows, without
        /// replacing them, then closes the popup. A null or other view model type adds nothing and
        /// leaves the popup open.
        /// </summary>
        private async Task SelectMixAction(ViewModelBaseWPF? mixvm)
        {
            if (mixvm != null && mixvm is AddSprayToMultipleFields_Mix_ViewModel)
            {
                List<ProductMixProduct> productMixProducts = ((AddSprayToMultipleFields_Mix_ViewModel)mixvm).productMix.ProductMixProducts();
                foreach (ProductMixProduct pmp in productMixProducts)
                {
                    var newvm = new AddSprayToMultipleFields_Product_ViewModel(App);
                    newvm.CreateFromProductMixProduct(pmp);
                    Products.Add(newvm);
                }


                ClosePickMixPopupAction();
            }
        }

        #endregion Mixes

        /// <summary>
        /// Empties all five bound lists before the base class runs its own disposal.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(this.FieldViewModels);
            ViewModelBase_Manager.ClearBindingList(this.CropYears);
            ViewModelBase_Manager.ClearBindingList(this.WindowDetailList);
            ViewModelBase_Manager.ClearBindingList(this.Products);
            ViewModelBase_Manager.ClearBindingList(this.Mixes);

            base.Dispose();
        }
    }
}
