/*
 * Backs a seeding-equipment screen. SetEquipment loads one equipment record and its farm's
 * fertility plans, and the first plan is selected. It then loads that plan's blends and
 * fertilizers, split into dry and liquid lists, plus every inoculant in the database. It also
 * builds one view model per air cart and air drill, creating and saving an empty cart or drill
 * when none exist. The cart left in aircart after loading supplies the machine controller shown in
 * Controller, which SaveChanges writes back using the template picked through Controller2. Once
 * App is set, SubscribeEvents attaches weak handlers that keep the lists in step with cart, drill,
 * blend, plan and inoculant notifications.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// Top-level view model for one piece of seeding equipment; SetEquipment must run before the
    /// commands, SaveChanges or SubscribeEvents, since they read equipment1, aircart, farm1 and
    /// App, which only SetEquipment fills.
    /// </summary>
    public class SeedingEquipmentListView_Equipment_ViewModel : ViewModelBase, BlendsSource
    {

        public DBInfo dbinfo;

        /// <summary>
        /// Cart whose controller record is loaded and saved; after SetEquipment it is the last cart
        /// in the loop, or the empty cart LoadEmptyAircart created.
        /// </summary>
        public AirCart aircart = null;
        public Farm_Desktop farm1 = null;
        public AirCartMachineController aircartmachinecon;
        /// <summary>
        /// Template controller applied by SaveChanges; it is set through Controller2 and cleared
        /// when Controller is set to the empty string.
        /// </summary>
        public AirCartTemplateMachineController aircarttemplatemachinecontroller1;
        /// <summary>
        /// Plan whose blends and fertilizers fill the product lists; null means no plan, which
        /// leaves those four lists empty.
        /// </summary>
        private FertilityPlan _selectedFertilityPlan;
        private Guid _equipmentId;







        private string _selectedFertilityPlanDescription;
        private string _equipmentName;

        public BindingList<SeedingEquipmentListView_Equipment_AirCart_ViewModel> AirCartViewModels { get; set; }
        public BindingList<SeedingEquipmentListView_Equipment_AirDrill_ViewModel> AirDrillViewModels { get; set; }
        public BindingList<SeedingEquipmentLoadAirCartTemplateMachControlller> ControllerTemplateLists { get; set; }
        public BindingList<SeedingEquipmentListView_Product_ViewModel> Blends_Dry { get; set; }
        public BindingList<SeedingEquipmentListView_Product_ViewModel> Blends_Liquid { get; set; }
        public BindingList<SeedingEquipmentListView_Product_ViewModel> Inoculants { get; set; }
        public BindingList<SeedingEquipmentListView_Product_ViewModel> Fertilizers_Dry { get; set; }
        public BindingList<SeedingEquipmentListView_Product_ViewModel> Fertilizers_Liquid { get; set; }
        public BindingList<SeedingEquipmentListView_FertilityPlan_ViewModel> FertilityPlans { get; set; }

        public Guid EquipmentID { get => _equipmentId; set => _equipmentId = value; }



        public string SelectedFertilityPlanDescription { get => _selectedFertilityPlanDescription; 
            set
            {
                _selectedFertilityPlanDescription = value;
                OnPropertyChanged(nameof(SelectedFertilityPlanDescription));
            }
        }

        /// <summary>
        /// Setting the name also writes it to equipment1 and saves, but only when it differs from
        /// the stored name.
        /// </summary>
        public string EquipmentName
        {
            get => _equipmentName;
            set
            {
                _equipmentName = value;

                OnPropertyChanged(nameof(EquipmentName));

                // In SetEquipment, equipment1 is assigned before this setter runs with the stored
                // name, so the names match and loading saves nothing.
                if (equipment1 != null && equipment1.EquipmentName != EquipmentName)
                {
                    equipment1.EquipmentName = EquipmentName;
                    equipment1.Save();

                }
            }
        }

        private string _controller;

        public string Controller
        {
            get => _controller;
            set
            {
                _controller = value;
                // Only the empty string, not null, drops the template controller, so a later
                // SaveChanges stores Guid.Empty as the template ID.
                if (_controller == "") {
                    aircarttemplatemachinecontroller1 = null;
                }
                OnPropertyChanged(nameof(Controller));
            }
        }

        SeedingEquipmentLoadAirCartTemplateMachControlller controller2;

        public SeedingEquipmentLoadAirCartTemplateMachControlller Controller2
        {
            get => controller2;
            set {
                controller2 = value;

                // Assigning null stores it but leaves aircarttemplatemachinecontroller1 as it was
                // and raises no change notice.
                if (controller2 != null) {
                    aircarttemplatemachinecontroller1 = Controller2.aircarttemplatemachinecontroller;
                    OnPropertyChanged(nameof(Controller2));
                    
                }
            }
        }

        private bool _addgridvisible;

        public bool AddGridVisible
        {
            get => _addgridvisible;
            set
            {
                _addgridvisible = value;
                OnPropertyChanged(nameof(AddGridVisible));
            }
        }


        public Equipment equipment1;


        /// <summary>
        /// Creates every list empty, so bindings and the Get methods can clear and fill them before
        /// SetEquipment runs.
        /// </summary>
        public SeedingEquipmentListView_Equipment_ViewModel()
        {
            // for designer
            AirCartViewModels = new BindingList<SeedingEquipmentListView_Equipment_AirCart_ViewModel>();
            AirDrillViewModels = new BindingList<SeedingEquipmentListView_Equipment_AirDrill_ViewModel>();
            ControllerTemplateLists = new BindingList<SeedingEquipmentLoadAirCartTemplateMachControlller>();
            Blends_Dry = new BindingList<SeedingEquipmentListView_Product_ViewModel>();
            Blends_Liquid = new BindingList<SeedingEquipmentListView_Product_ViewModel>();
            Inoculants = new BindingList<SeedingEquipmentListView_Product_ViewModel>();
            Fertilizers_Dry = new BindingList<SeedingEquipmentListView_Product_ViewModel>();
            Fertilizers_Liquid = new BindingList<SeedingEquipmentListView_Product_ViewModel>();
            FertilityPlans = new BindingList<SeedingEquipmentListView_FertilityPlan_ViewModel>();
            AddGridVisible = false;
        }


        /// <summary>
        /// Loads everything for one equipment record. farm1 must be set before GetFertilityPlans,
        /// because plans come from the farm. App must be set before LoadEmptyAircart, which passes
        /// it to the cart view model.
        /// </summary>
        public void SetEquipment(CropRecordsApp app, Equipment equipment, Farm_Desktop farm)
        {
            dbinfo = equipment.DBInfo;
            equipment1 = equipment;
            this.farm1 = farm;

            App = app;

            // equipment1 is already assigned here, so the name setter finds no change and does not
            // save.
            EquipmentName = equipment1.EquipmentName;
            EquipmentID = equipment1.EquipmentID;

            

            // Picks _selectedFertilityPlan (first plan or null), which the next two calls read.
            GetFertilityPlans();

            GetBlends(_selectedFertilityPlan);
            GetInoculants(dbinfo);
            GetFertilizers(_selectedFertilityPlan);

            


            // we don't know how many aircarts linked with this equipment here
            // by default, this would create at least 1 aircart for the equipment
            List<AirCart> aircarts = Equipment_Manager.AirCarts(equipment1);

            if (aircarts.Count() != 0)
            {
                // Each pass overwrites this.aircart, so with three carts the last one returned is
                // the cart GetAirCartMachineController and SaveChanges use.
                foreach (AirCart aircart in aircarts)
                {
                    this.aircart = aircart;

                    SeedingEquipmentListView_Equipment_AirCart_ViewModel vm = new SeedingEquipmentListView_Equipment_AirCart_ViewModel();
                    vm.SetAirCart(app, aircart, this.farm1,this);
                    AirCartViewModels.Add(vm);

                }
            }
            else
            {

                // Saves a new cart and sets this.aircart, so GetAirCartMachineController below
                // always has a cart.
                LoadEmptyAircart(equipment1);

            }

            // Runs only after aircart is set by either branch above, since it reads aircart.DBInfo
            // and AirCartTemplateID.
            GetAirCartMachineController();

            List<AirDrill> airdrills = Equipment_Manager.AirDrills(equipment1);

            if (airdrills.Count != 0)
            {
                foreach (AirDrill airdrill in airdrills)
                {

                    SeedingEquipmentListView_Equipment_AirDrill_ViewModel vm = new SeedingEquipmentListView_Equipment_AirDrill_ViewModel();
                    vm.SetAirDrill(airdrill);
                    AirDrillViewModels.Add(vm);

                }
            }
            else
            {

                // A new drill is saved to the database whenever the equipment has none, so opening
                // the equipment persists one drill.
                LoadEmptyAirDrill(equipment1);

            }


        }

        /// <summary>
        /// Rebuilds the four plan-dependent lists from _selectedFertilityPlan; inoculants do not
        /// depend on the plan and are left alone.
        /// </summary>
        private void RefreshBlends()
        {
            GetBlends(_selectedFertilityPlan);
            GetFertilizers(_selectedFertilityPlan);
        }

        /// <summary>
        /// Collects the distinct blends referenced by the plan's rows, sorts them and splits them
        /// by the Liquid flag. With a null plan both lists are just cleared.
        /// </summary>
        private void GetBlends(FertilityPlan fertilityPlan)
        {
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Blends_Dry);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Blends_Liquid);

            List<Blend> accumulatedBlends = new List<Blend>();

            if (fertilityPlan != null)
            {
                // get blends from fertilityplanblends
                List<FertilityPlanBlend> fpblends = FertilityPlan_Manager.FertilityPlanBlends(fertilityPlan);
                foreach (FertilityPlanBlend fpb in fpblends)
                {

                    // Rows with an empty BlendID are skipped; such rows can still carry a
                    // fertilizer, which GetFertilizers picks up from the same rows.
                    if (fpb.BlendID != Guid.Empty)  //Check if Blend ID isn't null
                    {


                        Blend fpblendblend = fpb.Blend;

                        // do not add blends if they have been already added e.g. some blends are listed more than once in the fertilityplancontent
                        if (!accumulatedBlends.Any(t => t.BlendID == fpblendblend.BlendID))
                        {
                            accumulatedBlends.Add(fpblendblend);
                        }
                    }
                }
                // Sorted with Blend's own ordering before splitting, so each list keeps that
                // order.
                accumulatedBlends.Sort();

                foreach (Blend blend in accumulatedBlends)
                {

                    SeedingEquipmentListView_Product_ViewModel vm = new SeedingEquipmentListView_Product_ViewModel();
                    vm.SetBlend(blend);

                    if (blend.Liquid)
                    {
                        Blends_Liquid.Add(vm);
                    }
                    else
                    {
                        Blends_Dry.Add(vm);
                    }


                }
            }
        }

        /// <summary>
        /// Loads every inoculant in the database given, independent of farm or plan, after clearing
        /// the list.
        /// </summary>
        private void GetInoculants(DBInfo dbinfo)
        {
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Inoculants);

            List<Inoculant> inoculants = Inoculant_Manager.Inoculants(dbinfo);

            foreach (Inoculant inoc in inoculants)
            {
                SeedingEquipmentListView_Product_ViewModel vm = new SeedingEquipmentListView_Product_ViewModel();
                vm.SetInoculant(inoc);
                Inoculants.Add(vm);
            }
        }

        /// <summary>
        /// Same pass as GetBlends over the plan's rows, but by FertilizerID and without sorting.
        /// Fertilizers keep the order of their first appearance in the rows: rows A, B, A give the
        /// list A, B.
        /// </summary>
        private void GetFertilizers(FertilityPlan fertilityPlan)
        {
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Fertilizers_Dry);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Fertilizers_Liquid);

            List<Fertilizer> accumulatedFerts = new List<Fertilizer>();

            if (fertilityPlan != null)
            {

                List<FertilityPlanBlend> fpblends = FertilityPlan_Manager.FertilityPlanBlends(fertilityPlan);

                foreach (FertilityPlanBlend fpb in fpblends)
                {
                    if (fpb.FertilizerID != Guid.Empty)
                    {
                        Fertilizer ferts = fpb.Fertilizer;

                        // do not add fertilizers if they have been already added e.g. some fertilizers are listed more than once in the fertilityplancontent
                        if (!accumulatedFerts.Any(t => t.FertilizerID == ferts.FertilizerID))
                        {
                            accumulatedFerts.Add(ferts);
                        }
                    }
                }

                for (int i = 0; i < accumulatedFerts.Count; i++)
                {
                    SeedingEquipmentListView_Product_ViewModel vm = new SeedingEquipmentListView_Product_ViewModel();
                    Fertilizer fert = accumulatedFerts[i];

                    vm.SetFertilizer(fert);

                    if (fert.Liquid)
                    {
                        Fertilizers_Liquid.Add(vm);
                    }
                    else
                    {
                        Fertilizers_Dry.Add(vm);
                    }

                }
            }
        }

        /// <summary>
        /// Rebuilds the plan list from the farm and selects the first plan, or none when the farm
        /// has no plans. Either way the product lists are rebuilt to match.
        /// </summary>
        private void GetFertilityPlans()
        {
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_FertilityPlan_ViewModel>(FertilityPlans);

            foreach (FertilityPlan fp in Farm_Manager.FertilityPlans(farm1))
            {
                SeedingEquipmentListView_FertilityPlan_ViewModel vm = new SeedingEquipmentListView_FertilityPlan_ViewModel();
                vm.SetFertilityPlan(fp);
                FertilityPlans.Add(vm);
            }

            if (FertilityPlans.Count > 0)
            {
                _selectedFertilityPlan = FertilityPlans[0].FertilityPlan;
                SelectedFertilityPlanDescription = _selectedFertilityPlan.FertilityPlanTitle;
                RefreshBlends();
            }
            else
            {
                _selectedFertilityPlan = null;
                SelectedFertilityPlanDescription = "<none>";
                RefreshBlends();
            }
        }

        /// <summary>
        /// Loads the first controller record of the cart in aircart, as the cart view model does,
        /// and Controller from its description without saving; the choices are the controllers of
        /// the cart's template.
        /// </summary>
        private void GetAirCartMachineController()
        {
            // Only the first controller record is used; further records of the same cart are
            // ignored, and null means the cart has none yet.
            aircartmachinecon = AirCart_Manager.AirCartMachineControllers(aircart, false).FirstOrDefault();
            Controller = aircartmachinecon != null ? aircartmachinecon.Description : "";

            // The template is built from the cart's AirCartTemplateID; controller choices are
            // offered only when that template row exists, otherwise ControllerTemplateLists stays
            // empty.
            var aircarttemplate = new AirCartTemplate(aircart.DBInfo, aircart.AirCartTemplateID);
            if (aircarttemplate.ExistsInDatabase)
            {
                foreach (var templatecontroller in AirCartTemplate_Manager.AirCartTemplateMachineControllers(aircarttemplate, false))
                {
                    SeedingEquipmentLoadAirCartTemplateMachControlller vm = new SeedingEquipmentLoadAirCartTemplateMachControlller();
                    vm.SetAirCartTemplateMachineControllerInfo(templatecontroller);
                    ControllerTemplateLists.Add(vm);
                }
            }
        }

        /// <summary>
        /// Writes the controller description back to the cart's controller record when it changed,
        /// creating the record first if needed.
        /// </summary>
        public void SaveChanges()
        {

            bool dirty = false;

            // A cart with no controller record gets one only once a controller is entered,
            // linked by AirCartID as the cart view model makes it.
            if (aircartmachinecon == null && !string.IsNullOrEmpty(Controller))
            {
                aircartmachinecon = new AirCartMachineController(aircart.DBInfo);
                aircartmachinecon.AirCartID = aircart.AirCartID;
            }

            // Nothing is written unless the description text differs, so picking a different
            // template with the same description saves nothing.
            if (aircartmachinecon != null && aircartmachinecon.Description != Controller)
            {
                // Example: record "A", Controller "B" with a template chosen stores "B" plus the
                // template's controller ID and type ID.
                if (aircarttemplatemachinecontroller1 != null)
                {
                    aircartmachinecon.Description = Controller;
                    aircartmachinecon.AirCartTemplateMachineControllerID = aircarttemplatemachinecontroller1.AirCartTemplateMachineControllerID;
                    aircartmachinecon.MachineControllerTypeID = aircarttemplatemachinecontroller1.MachineControllerTypeID;
                    dirty = true;
                }
                else
                {
                    // Without a template (Controller cleared to "", or typed text), the template
                    // ID becomes Guid.Empty and MachineControllerTypeID keeps its old value.
                    aircartmachinecon.Description = Controller;
                    aircartmachinecon.AirCartTemplateMachineControllerID = Guid.Empty;
                    dirty = true;
                }
            }

            if (dirty)
            {
                // dirty is only set inside the block above, which already checks that
                // aircartmachinecon is not null, so Save always has a record here.
                aircartmachinecon.Save();
            }
        }

        /// <summary>
        /// Creates a cart linked to the equipment and saves it at once, then makes it the current
        /// cart and adds its view model.
        /// </summary>
        public void LoadEmptyAircart(Equipment equipment)
        {
            AirCart aircart = new AirCart(equipment.DBInfo);
            aircart.EquipmentID = equipment.EquipmentID;
            aircart.Save();
            // Sets the field, not just the local, so controller loading and saving work on this
            // new cart.
            this.aircart = aircart;

            SeedingEquipmentListView_Equipment_AirCart_ViewModel vm = new SeedingEquipmentListView_Equipment_AirCart_ViewModel();
            vm.SetAirCart(App, aircart, farm1, this);
            AirCartViewModels.Add(vm);
        }

        /// <summary>
        /// Same as LoadEmptyAircart for a drill, except no field keeps the drill.
        /// </summary>
        public void LoadEmptyAirDrill(Equipment equipment)
        {
            AirDrill airdrill = new AirDrill(equipment.DBInfo);
            airdrill.EquipmentID = equipment.EquipmentID;
            airdrill.Save();

            SeedingEquipmentListView_Equipment_AirDrill_ViewModel vm = new SeedingEquipmentListView_Equipment_AirDrill_ViewModel();
            vm.SetAirDrill(airdrill);
            AirDrillViewModels.Add(vm);
        }


        private ICommand _deleteAirSeeders;

        public ICommand DeleteAirSeeders
        {
            // The command is created on first read and reused afterwards.
            get => _deleteAirSeeders ?? (_deleteAirSeeders = new DelegateCommand(DeleteAirSeedersCommand));
        }



        /// <summary>
        /// Deletes the equipment record only after the user answers Yes; No, or a null equipment1,
        /// does nothing.
        /// </summary>
        private void DeleteAirSeedersCommand()
        {
            var result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes && equipment1!=null)
            {
                equipment1.Delete();

            }
        }

        private bool _showEquipmentNamePopup;

        private ICommand _editEquipmentNameCommand;
        public ICommand EditEquipmentNameCommand
        {
            // Created once and cached, like DeleteAirSeeders.
            get => _editEquipmentNameCommand ?? (_editEquipmentNameCommand = new DelegateCommand(EditEquipmentNameAction));
        }

        private void EditEquipmentNameAction()
        {
            // toggling this lets the view show or hide the edit pane (which is hidden by default)
            ShowEquipmentNamePopup = !ShowEquipmentNamePopup;
        }

        public bool ShowEquipmentNamePopup
        {
            get => _showEquipmentNamePopup;
            set
            {
                _showEquipmentNamePopup = value;
                OnPropertyChanged(nameof(ShowEquipmentNamePopup));
            }
        }

        

        private RelayCommand<ViewModelBaseWPF> _selectFertilityPlanCommand;

        public RelayCommand<ViewModelBaseWPF> SelectFertilityPlanCommand
        {
            get => _selectFertilityPlanCommand ?? (_selectFertilityPlanCommand = new RelayCommand<ViewModelBaseWPF>(SelectFertilityPlanAction));
        }

        // Asynchronous delegate for the SelectFertilityPlanCommand
        private async Task SelectFertilityPlanAction(ViewModelBaseWPF fpvm)
        {
            if (fpvm != null)
            {

                if (fpvm is SeedingEquipmentListView_FertilityPlan_ViewModel)
                {
                    SeedingEquipmentListView_FertilityPlan_ViewModel fpvm1 = (SeedingEquipmentListView_FertilityPlan_ViewModel)fpvm;

                    // The shown text comes from the plan view model's Description, which
                    // SetFertilityPlan copies from FertilityPlanTitle.
                    SelectedFertilityPlanDescription = fpvm1.Description;

                    _selectedFertilityPlan = fpvm1.FertilityPlan;
                    RefreshBlends();
                }

            }
        }

        /// <summary>
        /// The SubscribedToEvents guard keeps repeated calls from adding duplicate handlers; App
        /// must already be set by SetEquipment, since its notification source is read here.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // WeakEventManager holds handlers weakly, so the notification source does not by
                // itself keep this view model alive.
                WeakEventManager<CREventSource, AirCart_EventArgs>.AddHandler(App.crNotificationSource, "AirCart_Event", On_AirCart_Event);
                WeakEventManager<CREventSource, AirDrill_EventArgs>.AddHandler(App.crNotificationSource, "AirDrill_Event", On_AirDrill_Event);
                WeakEventManager<CREventSource, Blend_EventArgs>.AddHandler(App.crNotificationSource, "Blend_Event", On_Blend_Event);
                WeakEventManager<CREventSource, FertilityPlan_EventArgs>.AddHandler(App.crNotificationSource, "FertilityPlan_Event", On_FertilityPlan_Event);
                WeakEventManager<CREventSource, Inoculant_EventArgs>.AddHandler(App.crNotificationSource, "Inoculant_Event", On_Inoculant_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the same five handlers, but only if they were added, then lets the base class
        /// finish.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirCart_EventArgs>.RemoveHandler(App.crNotificationSource, "AirCart_Event", On_AirCart_Event);
                WeakEventManager<CREventSource, AirDrill_EventArgs>.RemoveHandler(App.crNotificationSource, "AirDrill_Event", On_AirDrill_Event);
                WeakEventManager<CREventSource, Blend_EventArgs>.RemoveHandler(App.crNotificationSource, "Blend_Event", On_Blend_Event);
                WeakEventManager<CREventSource, FertilityPlan_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilityPlan_Event", On_FertilityPlan_Event);
                WeakEventManager<CREventSource, Inoculant_EventArgs>.RemoveHandler(App.crNotificationSource, "Inoculant_Event", On_Inoculant_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Only Destroy events act; any cart view model with a matching AirCartID is removed.
        /// </summary>
        public void On_AirCart_Event(object Source, AirCart_EventArgs args)
        {

            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // ToList takes a snapshot first, since removing items from AirCartViewModels while
                // still enumerating the Where over it would throw InvalidOperationException.
                foreach (SeedingEquipmentListView_Equipment_AirCart_ViewModel vm in AirCartViewModels.Where(t => t.AirCartID == args.AirCartID).ToList())
                {
                    AirCartViewModels.Remove(vm);
                }
            }
        }

        /// <summary>
        /// Mirrors On_AirCart_Event for drills, matched by AirDrillID.
        /// </summary>
        public void On_AirDrill_Event(object Source, AirDrill_EventArgs args)
        {

            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                foreach (SeedingEquipmentListView_Equipment_AirDrill_ViewModel vm in AirDrillViewModels.Where(t => t.AirDrillID == args.AirDrillID).ToList())
                {
                    AirDrillViewModels.Remove(vm);
                }
            }
        }

        /// <summary>
        /// Applies one blend event, for this farm only, to both the liquid and dry lists with flags
        /// derived from Liquid and Obsolete.
        /// </summary>
        public void On_Blend_Event(object source, Blend_EventArgs args)
        {

            if (args.FarmID == farm1.FarmID)
            {


                // For a liquid, non-obsolete blend, the liquid call gets (true, false, true) and
                // the dry call (false, true, false). When the blend is obsolete, the second flag
                // is true and the third false for both lists.
                ViewModelBase_Extended_Manager.UpdateBindingListFromArgs<SeedingEquipmentListView_Product_ViewModel>(Blends_Liquid, farm1.DBInfo, args, args.BlendID, args.Liquid, (!args.Liquid || args.Obsolete), (args.Liquid && !args.Obsolete));
                ViewModelBase_Extended_Manager.UpdateBindingListFromArgs<SeedingEquipmentListView_Product_ViewModel>(Blends_Dry, farm1.DBInfo, args, args.BlendID, (!args.Liquid), (args.Liquid || args.Obsolete), (!args.Liquid && !args.Obsolete));

            }
        }

        /// <summary>
        /// Updates the plan list from the event. When the selected plan itself was updated, the
        /// plan is also reloaded and its description refreshed.
        /// </summary>
        public void On_FertilityPlan_Event(object source, FertilityPlan_EventArgs args)
        {
            if (args.FarmID == farm1.FarmID)
            {
                ViewModelBase_Extended_Manager.UpdateBindingListFromArgs<SeedingEquipmentListView_FertilityPlan_ViewModel>(FertilityPlans, farm1.DBInfo, args, args.FertilityPlanID);

                if (_selectedFertilityPlan != null)
                {
                    // Only Update events on the selected plan trigger the reload; other verbs or
                    // other plans touch only the list.
                    if ((args.FertilityPlanID == _selectedFertilityPlan.FertilityPlanID) && (args.EventTypeVerb == CREventTypeVerb.Update))
                    {
                        _selectedFertilityPlan.Reload();
                        SelectedFertilityPlanDescription = _selectedFertilityPlan.Description;
                    }
                }
            }
        }

        public void On_Inoculant_Event(object source, Inoculant_EventArgs args)
        {

            // Any inoculant event rebuilds the whole list from dbinfo, without checking the farm.
            GetInoculants(dbinfo);
        }

        /// <summary>
        /// Clears every list this view model filled before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Equipment_AirCart_ViewModel>(AirCartViewModels);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Equipment_AirDrill_ViewModel>(AirDrillViewModels);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentLoadAirCartTemplateMachControlller>(ControllerTemplateLists);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Blends_Dry);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Blends_Liquid);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Fertilizers_Dry);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Fertilizers_Liquid);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_FertilityPlan_ViewModel>(FertilityPlans);
            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Product_ViewModel>(Inoculants);

            

            base.Dispose();
        }
    }

    // ViewModel for the fertilityplans 
    public class SeedingEquipmentListView_FertilityPlan_ViewModel : ViewModelBase
    {
        public FertilityPlan FertilityPlan = null;

        /// <summary>
        /// ID returns FertilityPlanID, which stays Guid.Empty until SetFertilityPlan runs.
        /// </summary>
        public override Guid ID { get => FertilityPlanID; }

        public Guid FertilityPlanID = System.Guid.Empty;

        string description = "";
        public string Description
        {
            get => description;
            set
            {
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public SeedingEquipmentListView_FertilityPlan_ViewModel()
        {
        }

        /// <summary>
        /// Copies title and ID from the plan; a null plan throws here.
        /// </summary>
        public void SetFertilityPlan(FertilityPlan fertilityPlan)
        {
            FertilityPlan = fertilityPlan;

            Description = fertilityPlan.FertilityPlanTitle;
            FertilityPlanID = fertilityPlan.FertilityPlanID;
        }

        /// <summary>
        /// Needs FertilityPlan to be set already; it reloads it and reapplies it so Description
        /// follows the stored title.
        /// </summary>
        public override void Refresh()
        {
            FertilityPlan.Reload();
            SetFertilityPlan(FertilityPlan);
        }

        /// <summary>
        /// Builds a view model from only a database and an ID by loading the plan and applying it.
        /// </summary>
        public override void CreateFromID(DBInfo dbinfo, Guid ID)
        {
            FertilityPlan fertilityPlan = new FertilityPlan(dbinfo, ID);

            SetFertilityPlan(fertilityPlan);
        }
    }

    /// <summary>
    /// One row in a product list, holding either a blend, an inoculant or a fertilizer. RowID and
    /// Description are taken from whichever one was set last.
    /// </summary>
    public class SeedingEquipmentListView_Product_ViewModel : ViewModelBase
    {

        public override Guid ID { get => RowID; }

        Blend blend;
        Inoculant inoculant;
        Fertilizer fertilizer;

        private Guid RowID = System.Guid.Empty;

        string description = "";
        public string Description
        {
            get => description;
            set
            {
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Inoculant is checked first, then fertilizer. A blend, or a view model where nothing was
        /// set, reports Blend.
        /// </summary>
        public SeedingEquipmentListView_Product_Type ProductType
        {
            get {
                if (inoculant != null)
                { return SeedingEquipmentListView_Product_Type.Inoculant; }
                else if (fertilizer != null)
                { return SeedingEquipmentListView_Product_Type.Fertilizer; }

                return SeedingEquipmentListView_Product_Type.Blend;
            }
        }

        public SeedingEquipmentListView_Product_ViewModel()
        {
        }

        /// <summary>
        /// Each Set method nulls the other two references, so after any Set exactly one product is
        /// held and ProductType matches it.
        /// </summary>
        public void SetBlend(Blend blend)
        {
            this.blend = blend;
            fertilizer = null;
            inoculant = null;

            Description = blend.Description;
            RowID = blend.BlendID;
        }

        public void SetInoculant(Inoculant inoculant)
        {
            this.inoculant = inoculant;
            blend = null;
            fertilizer = null;

            Description = inoculant.InoculantName;
            RowID = inoculant.InoculantID;
        }

        public void SetFertilizer(Fertilizer fertilizer)
        {
            this.fertilizer = fertilizer;
            blend = null;
            inoculant = null;

            Description = fertilizer.FertilizerName;
            RowID = fertilizer.FertilizerID;
        }

        /// <summary>
        /// Reloads the held blend and reapplies it through SetBlend, so it needs a blend to have
        /// been set.
        /// </summary>
        public override void Refresh()
        {
            blend.Reload();
            SetBlend(blend);
        }

        /// <summary>
        /// Always builds the row from a Blend loaded by ID, the same kind of product Refresh
        /// reloads.
        /// </summary>
        public override void CreateFromID(DBInfo dbinfo, Guid ID)
        {
            Blend blend = new Blend(dbinfo, ID);

            SetBlend(blend);
        }
    }
}
