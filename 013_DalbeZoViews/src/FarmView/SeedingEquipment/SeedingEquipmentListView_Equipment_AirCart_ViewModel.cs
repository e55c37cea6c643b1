/*
 * Backs an air cart editing view. It mirrors one AirCart record's manufacturer, model,
 * description, template, machine controller and tank configurations into bindable properties and
 * lists, and it writes edits back by saving the record when a value differs from the stored one.
 * SetAirCart must run before anything else: it stores the cart, farm and blend source, fills the
 * template and manufacturer lists, and then derives the model list, tank configurations,
 * controller choices, the cart's controller and the selected template. Choosing a template or a
 * controller through the commands updates the cart and rebuilds the lists that depend on it. A
 * notification event removes tank configurations destroyed elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentListView_Equipment_AirCart_ViewModel : ViewModelBase
    {
        #region source objects

        private Farm_Desktop farm { get; set; }
        private AirCart aircart { get; set; }
        /// <summary>
        /// The cart's first stored machine controller, or null when it has none.
        /// GetAirCartMachineController sets it, and the first controller choice creates it.
        /// </summary>
        private AirCartMachineController airCartMachineController { get; set; }

        #endregion

        public Guid AirCartID
        { 
            get { return aircart.AirCartID; }
        }
        
        #region Databound objects

        #region AirCart Properties
        public BindingList<string> ManufacturerItemLists { get; set; }

        /// <summary>
        /// Every template in the cart's database, kept unfiltered so that ModelTemplateItemLists
        /// can be rebuilt from it whenever the manufacturer changes.
        /// </summary>
        public List<SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel> allModeltemplateItemLists { get; set; }
        public BindingList<SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel> ModelTemplateItemLists { get; set; }
        public BindingList<SeedingEquipmentListView_Equipment_AirCart_TankConfig_ViewModel> AirCartTankConfigurations { get; set; }

        public BindingList<SeedingEquipmentListView_Equipment_AirCart_MachineControllerType_ViewModel> MachineControllerTypes { get; set; }
        
        /// <summary>
        /// Holds one entry per tank configuration of the selected template, and each entry carries
        /// five tank sizes. SetTankSizes rebuilds it.
        /// </summary>
        public BindingList<SeedingEquipmentListView_Equipment_AirCart_TankSizeListItem_ViewModel> TankSizes { get; set; }
        
        /// <summary>
        /// These are tank labels for the view, and SetTankNames resets all five together.
        /// </summary>
        private string tankName1 { get; set; }
        public string TankName1
        {
            get { return tankName1; }
            set { tankName1 = value; RaisePropertyChanged("TankName1"); }
        }
        private string tankName2 { get; set; }
        public string TankName2
        {
            get { return tankName2; }
            set { tankName2 = value; RaisePropertyChanged("TankName2"); }
        }
        private string tankName3 { get; set; }
        public string TankName3
        {
            get { return tankName3; }
            set { tankName3 = value; RaisePropertyChanged("TankName3"); }
        }
        private string tankName4 { get; set; }
        public string TankName4
        {
            get { return tankName4; }
            set { tankName4 = value; RaisePropertyChanged("TankName4"); }
        }
        private string tankName5 { get; set; }
        public string TankName5
        {
            get { return tankName5; }
            set { tankName5 = value; RaisePropertyChanged("TankName5"); }
        }

        private string manufacturer {  get; set; }
        /// <summary>
        /// A changed manufacturer clears the cart's template ID, so the cart keeps no template from
        /// the previous manufacturer, and then saves. The model list is refiltered and the tank
        /// rows are recomputed even when nothing changed. No change notification is raised for
        /// Manufacturer itself.
        /// </summary>
        public string Manufacturer 
        { 
            get { return manufacturer; }
            set 
            { 
                manufacturer = value;
                if (aircart.Manufacturer != manufacturer)
                {
                    aircart.AirCartTemplateID = Guid.Empty;
                    aircart.Manufacturer = manufacturer;
                    aircart.Save();
                    
                }
                GetModelsForManufacturer();
                SetTankNames();
            }
        }
        private string model {  get; set; }
        /// <summary>
        /// Saves the cart only when the text differs from the stored model. The template ID is left
        /// as it is.
        /// </summary>
        public string Model2
        {
            get { return model; }
            set
            {
                model = value;
                if (aircart.Model != model)
                {
                    aircart.Model = model;
                    aircart.Save();
                }
            }
        }

        private string machineControllerName = "";
        /// <summary>
        /// Writes the text as the controller description together with an empty type ID, saving
        /// when either differs from the stored record. The tank row flags are then recomputed,
        /// because they depend on this name.
        /// </summary>
        public string MachineControllerName
        {
            get => machineControllerName;
            set
            {
                machineControllerName = value;
                var description = machineControllerName;
                var machineControllerID = Guid.Empty;
                
                if (airCartMachineController.Description != description || airCartMachineController.MachineControllerTypeID != machineControllerID)
                {
                    airCartMachineController.Description = description;
                    airCartMachineController.MachineControllerTypeID = machineControllerID;
                    airCartMachineController.Save();
                }
                SetTankNames();
            }
        }



        private AirCartTemplate selectedAirCartTemplate { get; set; }
        /// <summary>
        /// Setting a template, even the same object again, rebuilds TankSizes from that template's
        /// tank configurations.
        /// </summary>
        public AirCartTemplate SelectedAirCartTemplate 
        { 
            get => selectedAirCartTemplate; 
            set
            {
                selectedAirCartTemplate = value;
                SetTankSizes();
            }
        }


        private string description { get; set; }
        /// <summary>
        /// Saves the cart only when the description actually changes.
        /// </summary>
        public string Description 
        { 
            get { return description; }
            set 
            { 
                description = value;
                if (aircart.Description != description)
                {
                    aircart.Description = description;
                    aircart.Save();
                    
                }
            }
        }

        private bool showTankSizesRow { get; set; }
        public bool ShowTankSizesRow
        {
            get { return showTankSizesRow; }
            set { showTankSizesRow = value; RaisePropertyChanged(nameof(ShowTankSizesRow)); }
        }
        private bool showTankPercentagesRow {  get; set; }
        public bool ShowTankPercentagesRow
        {
            get { return showTankPercentagesRow; }
            set { showTankPercentagesRow = value; RaisePropertyChanged(nameof(ShowTankPercentagesRow)); }
        }
        #endregion

        #endregion

        public BlendsSource blendsSource { get; set; }

        /// <summary>
        /// Creates empty lists so that bindings have collections before SetAirCart fills them.
        /// </summary>
        public SeedingEquipmentListView_Equipment_AirCart_ViewModel()
        {
            ManufacturerItemLists = new BindingList<string>();

            ModelTemplateItemLists = new BindingList<SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel>();
            allModeltemplateItemLists = new List<SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel>();
            AirCartTankConfigurations = new BindingList<SeedingEquipmentListView_Equipment_AirCart_TankConfig_ViewModel>();

            MachineControllerTypes = new BindingList<SeedingEquipmentListView_Equipment_AirCart_MachineControllerType_ViewModel>();

            TankSizes = new BindingList<SeedingEquipmentListView_Equipment_AirCart_TankSizeListItem_ViewModel>();
        }

        public void SetAirCart(CropRecordsApp app, AirCart aircart, Farm_Desktop farm, BlendsSource blendsSource)
        {
            this.App = app;
            this.aircart = aircart;
            this.farm = farm;

            // Needs aircart to be set already, because it reads aircart.DBInfo. It also fills
            // allModeltemplateItemLists, which GetModelsForManufacturer filters below.
            LoadManufacturerListData();

            // Must be stored before GetTankConfigurations, which passes it to each tank
            // configuration view model.
            this.blendsSource = blendsSource;

            // The backing fields are set directly so that the setters' save logic does not run
            // while loading. The notifications follow.
            manufacturer = aircart.Manufacturer;
            model = aircart.Model;
            description = aircart.Description;

            RaisePropertyChanged(nameof(Manufacturer));
            RaisePropertyChanged(nameof(Model2));
            RaisePropertyChanged(nameof(Description));

            GetModelsForManufacturer();
            
            GetTankConfigurations();

            GetMachineControllerTypes();
            // Sets machineControllerName, which SetTankNames reads through
            // useMachineControllerNames, so this call must come before SetTankNames.
            GetAirCartMachineController();

            // Goes through the SelectedAirCartTemplate setter, so TankSizes is filled for the
            // cart's stored template ID.
            GetAirCartTemplate();
            SetTankNames();
        }

        /// <summary>
        /// True for one particular manufacturer string. Either this flag or the next one hides the
        /// tank size and percentage rows.
        /// </summary>
        bool useManufacturerNames => manufacturer == "John Deere";
        bool useMachineControllerNames => machineControllerName == "X30";

        /// <summary>
        /// The labels are always reset to the generic numbered names, and the flags only switch the
        /// two rows. For example, a cart with the matching manufacturer has both rows hidden. A
        /// cart where neither the manufacturer nor the controller name matches shows both rows.
        /// </summary>
        private void SetTankNames()
        {
            TankName1 = "Tank 1";
            TankName2 = "Tank 2";
            TankName3 = "Tank 3";
            TankName4 = "Tank 4";
            TankName5 = "Tank 5";


            ShowTankSizesRow = !(useManufacturerNames || useMachineControllerNames);
            ShowTankPercentagesRow = !(useManufacturerNames || useMachineControllerNames);
        }

        void SetTankSizes()
        {
            // Cleared first so that a new template never shows sizes left over from the previous
            // one. A null template leaves the list empty.
            ViewModelBase_Manager.ClearBindingList(TankSizes);
            if (selectedAirCartTemplate != null)
            {
                var tankconfigs = AirCartTemplate_Manager.AirCartTemplateTankConfigurations(selectedAirCartTemplate, false);

                foreach (var tanksize in tankconfigs)
                {
                    // Sizes are passed in tank order, 1 through 5.
                    TankSizes.Add(new SeedingEquipmentListView_Equipment_AirCart_TankSizeListItem_ViewModel(new double[] { tanksize.Tank1Size, tanksize.Tank2Size, tanksize.Tank3Size, tanksize.Tank4Size, tanksize.Tank5Size }));
                }
            }
        }

        /// <summary>
        /// Takes the first controller stored for the cart. With none, the field becomes null and
        /// the name becomes empty. No change notification is raised here.
        /// </summary>
        public void GetAirCartMachineController()
        {
            airCartMachineController = null;

            var machinecontrollers = AirCart_Manager.AirCartMachineControllers(aircart, false);
            if (machinecontrollers.Count > 0)
            {
                airCartMachineController = machinecontrollers[0];
            }

            if (airCartMachineController != null)
            {
                machineControllerName = airCartMachineController.Description;
            }
            else
            {
                machineControllerName = "";
            }
        }

        private void GetAirCartTemplate()
        {
            // Builds the template from the cart's stored ID, whether or not that ID has a database
            // row.
            if (aircart != null)
            {
                SelectedAirCartTemplate = new AirCartTemplate(aircart.DBInfo, aircart.AirCartTemplateID);
            }
        }

        private void LoadManufacturerListData()
        {
            // All three lists are cleared first so that a repeat call does not duplicate entries.
            // Without a cart, they stay empty.
            ViewModelBase_Manager.ClearBindingList(ManufacturerItemLists);
            ViewModelBase_Manager.ClearList(allModeltemplateItemLists);
            ViewModelBase_Manager.ClearBindingList(ModelTemplateItemLists);
            
            if (aircart != null)
            {
                foreach (var template in AirCartTemplate_Manager.AirCartTemplates(aircart.DBInfo, false))
                {
                    SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel vm = new SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel();
                    vm.SetAirCartTemplateInfo(template);
                    allModeltemplateItemLists.Add(vm);
                }

                // GroupBy on the manufacturer name yields each distinct name once. After sorting,
                // templates from B, A and B give the list A, B.
                List<string> manufacturerlist = allModeltemplateItemLists
                    .GroupBy(x => x.Manufacturer).Select(newGroup => { return newGroup.Key; }).ToList();


                manufacturerlist.Sort();

                foreach (var man in manufacturerlist)
                {
                    ManufacturerItemLists.Add(man);
                }
            }
        }

        /// <summary>
        /// Rebuilds the bindable model list from the full template cache, so it depends on
        /// LoadManufacturerListData having run.
        /// </summary>
        private void GetModelsForManufacturer()
        {
            ModelTemplateItemLists.Clear();

            List<SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel> modeltemplates = new List<SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel>();

            // An empty manufacturer shows every template. Otherwise, only templates whose
            // manufacturer matches exactly are listed.
            if (Manufacturer == "")
            {
                modeltemplates = allModeltemplateItemLists.ToList();
            }
            else
            {
                modeltemplates = allModeltemplateItemLists.Where(t => t.Manufacturer == Manufacturer).ToList();
            }

            foreach (var templatevm in modeltemplates)
            {
                ModelTemplateItemLists.Add(templatevm);
            }
        }


        private void GetTankConfigurations()
        {
            // Rebuilds from the stored configurations of the cart, each wrapped with the app, farm
            // and blend source it needs.
            ViewModelBase_Manager.ClearBindingList(AirCartTankConfigurations);

            foreach (var tankconfig in AirCart_Manager.AirCartTankConfigurations(aircart))
            {
                SeedingEquipmentListView_Equipment_AirCart_TankConfig_ViewModel vm = new SeedingEquipmentListView_Equipment_AirCart_TankConfig_ViewModel();
                vm.LoadTankConfigInfo(App, tankconfig, farm, blendsSource);
                AirCartTankConfigurations.Add(vm);
            }
        }

        private void GetMachineControllerTypes()
        {
            // Offers controller types for the cart's current template. When the template links any
            // types, only those are listed; otherwise every type in the farm database is listed.
            ViewModelBase_Manager.ClearBindingList(MachineControllerTypes);

            var templatecontrollers = new List<AirCartTemplateMachineController>();
            // If the cart's template ID has no database row, templatecontrollers stays empty and
            // every type is shown.
            var aircarttemplate = new AirCartTemplate(aircart.DBInfo, aircart.AirCartTemplateID);
            if (aircarttemplate.ExistsInDatabase)
            {
                templatecontrollers = AirCartTemplate_Manager.AirCartTemplateMachineControllers(aircarttemplate, false);
            }

            var machinecontrollertypes = MachineControllerType_Manager.MachineControllerTypes(farm.DBInfo, false);

            // Sorted by name before filtering, so the view lists types alphabetically.
            machinecontrollertypes.Sort((mct1, mct2) => mct1.MachineControllerName.CompareTo(mct2.MachineControllerName));

            foreach (var machinecontrollertype in machinecontrollertypes)
            {
                
                // If the template links types A and C, then out of A, B and C only A and C are
                // added. With no links, all three are added.
                if (templatecontrollers.Count > 0)
                {
                    //cull list
                    if (templatecontrollers.Any(t => t.MachineControllerTypeID == machinecontrollertype.MachineControllerTypeID))
                    {
                        AddMachineControllerType(machinecontrollertype);
                    }
                }
                else //display all
                {
                    AddMachineControllerType(machinecontrollertype);
                }
            }
        }

        void AddMachineControllerType(MachineControllerType machineControllerType)
        {
            var vm = new SeedingEquipmentListView_Equipment_AirCart_MachineControllerType_ViewModel();
            vm.SetMachineControllerType(machineControllerType);
            MachineControllerTypes.Add(vm);
        }

        #region Add/Remove/Click Events

        #region Add commands
        private ICommand addAirCartTankConfigurationCommand;
        public ICommand AddAirCartTankConfigurationCommand
        {
            get
            {
                return addAirCartTankConfigurationCommand ?? (addAirCartTankConfigurationCommand = new DelegateCommand(AddAirCartTankConfigurationAction));
            }
        }

        private void AddAirCartTankConfigurationAction()
        {
            // The new configuration is saved before it is wrapped, so the view model loads a
            // record already tied to this cart.
            var tankconfig = new AirCartTankConfiguration(aircart.DBInfo);
            tankconfig.AirCartID = aircart.AirCartID;
            tankconfig.Save();

            var vm = new SeedingEquipmentListView_Equipment_AirCart_TankConfig_ViewModel();
            vm.LoadTankConfigInfo(App, tankconfig, farm, blendsSource);
            AirCartTankConfigurations.Add(vm);
        }
        #endregion

        #region Remove Command Monitoring
        #region event listeners
        public override void SubscribeEvents()
        {
            // The SubscribedToEvents check keeps the handler from being added twice.
            // WeakEventManager lets the notification source hold the handler without keeping this
            // view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirCartTankConfiguration_EventArgs>.AddHandler(App.crNotificationSource, "AirCartTankConfiguration_Event", On_AirCartTankConfiguration_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {

            // Removes the handler only when it was added, mirroring SubscribeEvents.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirCartTankConfiguration_EventArgs>.RemoveHandler(App.crNotificationSource, "AirCartTankConfiguration_Event", On_AirCartTankConfiguration_Event);
               
            }


            base.UnsubscribeEvents();
        }

        public void On_AirCartTankConfiguration_Event(object Source, AirCartTankConfiguration_EventArgs args)
        {
            // Reacts only to destroy events for tank configurations of this cart. Other carts and
            // other verbs are ignored.
            if (args.AirCartID == aircart.AirCartID && args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // ToList takes a snapshot, so removing items does not change the collection while
                // the query is still enumerating it.
                var vms = AirCartTankConfigurations.Where(t => t.AirCartTankConfigurationID == args.AirCartTankConfigurationID).ToList();
                foreach (var vm in vms)
                {
                    AirCartTankConfigurations.Remove(vm);
                }



            }
        }
        #endregion
        #endregion

        #region Choose Commands
        #region Choose Model Template

        private RelayCommand<ViewModelBaseWPF> chooseModelTemplateCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseModelTemplateCommand
        {
            get
            {
                return chooseModelTemplateCommand ?? (chooseModelTemplateCommand =
                new RelayCommand<ViewModelBaseWPF>(ChooseModelTemplateAction));
            }

        }

        /// <summary>
        /// Applies the chosen template to the cart. A null argument or another view model type is
        /// ignored, and nothing is saved unless the model or template ID differs.
        /// </summary>
        private async Task ChooseModelTemplateAction(ViewModelBaseWPF airCartTemplateViewModel)
        {
            if (airCartTemplateViewModel != null)
            {
                if (airCartTemplateViewModel is SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel)
                {
                    var modeltemplatevm = (SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel)airCartTemplateViewModel;

                    var model = modeltemplatevm.aircarttemplate.Model;
                    var aircarttemplateid = modeltemplatevm.aircarttemplate.AirCartTemplateID;

                    if (aircart.Model != model || aircart.AirCartTemplateID != aircarttemplateid)
                    {
                        // Set before saving so that TankSizes reflects the chosen template.
                        SelectedAirCartTemplate = modeltemplatevm.aircarttemplate;

                        aircart.Model = model;
                        aircart.AirCartTemplateID = aircarttemplateid;
                        aircart.Save();

                        // Writes the backing field rather than Model2, whose setter would save
                        // again. The notification updates the view.
                        this.model = aircart.Model;
                        OnPropertyChanged(nameof(Model2));

                        // The controller choices depend on the template's linked types, so they
                        // are rebuilt for the new template ID.
                        GetMachineControllerTypes();
                    }
                }
            }

        }

        #endregion

        #region Choose MachineControllerType
        private RelayCommand<ViewModelBaseWPF> chooseMachineControllerTypeCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseMachineControllerTypeCommand
        {
            get
            {
                return chooseMachineControllerTypeCommand ?? (chooseMachineControllerTypeCommand =
                new RelayCommand<ViewModelBaseWPF>(ChooseMachineControllerTypeAction));
            }

        }

        /// <summary>
        /// Applies the chosen controller type to the cart. An existing controller record is updated
        /// when its description or type ID differs; otherwise a new record is created.
        /// </summary>
        private async Task ChooseMachineControllerTypeAction(ViewModelBaseWPF machineControllerTypeViewModel)
        {
            if (machineControllerTypeViewModel != null)
            {
                if (machineControllerTypeViewModel is SeedingEquipmentListView_Equipment_AirCart_MachineControllerType_ViewModel)
                {
                    var mctvm = (SeedingEquipmentListView_Equipment_AirCart_MachineControllerType_ViewModel)machineControllerTypeViewModel;

                    var description = mctvm.MachineControllerName;
                    var machineControllerID = mctvm.MachineControllerTypeID;

                    if (airCartMachineController != null)
                    {
                        if (airCartMachineController.Description != description || airCartMachineController.MachineControllerTypeID != machineControllerID)
                        {
                            airCartMachineController.Description = description;
                            airCartMachineController.MachineControllerTypeID = machineControllerID;
                            airCartMachineController.Save();

                            // The backing field is set directly, because the MachineControllerName
                            // setter would write an empty type ID over the one just saved.
                            machineControllerName = airCartMachineController.Description;
                            OnPropertyChanged(nameof(MachineControllerName));


                            SetTankNames();
                        }
                    }
                    else
                    {
                        // The first choice for a cart without a controller creates a new record
                        // linked to the cart by AirCartID.
                        airCartMachineController = new AirCartMachineController(aircart.DBInfo);

                        airCartMachineController.AirCartID = aircart.AirCartID;
                        airCartMachineController.Description = description;
                        airCartMachineController.MachineControllerTypeID = machineControllerID;
                        airCartMachineController.Save();

                        machineControllerName = airCartMachineController.Description;
                        OnPropertyChanged(nameof(MachineControllerName));

                        SetTankNames();
                    }

                }
            }
        }
        #endregion
        #endregion
        #endregion

        public override void Dispose()
        {
            // Empties the bound and cached lists before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(ModelTemplateItemLists);
            ViewModelBase_Manager.ClearBindingList(AirCartTankConfigurations);

            ViewModelBase_Manager.ClearList(allModeltemplateItemLists);

            ViewModelBase_Manager.ClearBindingList(MachineControllerTypes);

            base.Dispose();
        }
    }
}
