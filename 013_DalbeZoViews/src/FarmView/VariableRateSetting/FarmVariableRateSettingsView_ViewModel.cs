/*
 * Drives the farm's variable rate settings screen: canola and cereal seeding rate lists, and two
 * fertilizer rate limit sections, one per crop. SetApp supplies the app and farm and then loads
 * all four lists. Adding a seeding rate saves the record and adds its row at once. Fertilizer
 * limit rows are added and removed only in response to Create and Destroy notices from the app's
 * notification source, filtered by this farm's ID. The aggressiveness and soil moisture option
 * lists are fixed and built in the constructor.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;
using CropRecordsClientDB.Models.VariableRate;

namespace DalbeZo.Views.FarmView.VariableRateSetting
{
    [SRDITransient]
    public class FarmVariableRateSettingsView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetApp; every loader, add action and handler reads FarmID or DBInfo from it.
        /// </summary>
        public Farm_Desktop farm;
        /// <summary>
        /// The two sections are created empty here and filled by LoadData, so the section
        /// properties are never null before a farm is set.
        /// </summary>
        public FarmVariableRateSettingsView_ViewModel()
        {
            FertilizerRateLimitationsSection_Canola = new FarmSeedingRateUnitiMainView.FarmVariableRateSettingsView_FertilizerRateLimitationSection_ViewModel();
            FertilizerRateLimitationsSection_Cereal = new FarmSeedingRateUnitiMainView.FarmVariableRateSettingsView_FertilizerRateLimitationSection_ViewModel();
            MakeAggressiveList();
            MakeSoilMoistureRateList();
        }
        public override Type WPFViewType()
        {
            return typeof(FarmVariableRateSettingsView);
        }
        public FarmSeedingRateUnitiMainView.FarmVariableRateSettingsView_FertilizerRateLimitationSection_ViewModel FertilizerRateLimitationsSection_Canola { get; set; }
        public FarmSeedingRateUnitiMainView.FarmVariableRateSettingsView_FertilizerRateLimitationSection_ViewModel FertilizerRateLimitationsSection_Cereal { get; set; }

        public BindingList<string> AggressivenessList { get; set; } = new BindingList<string>();
        public BindingList<string> SoilMoistureRatingList { get; set; } = new BindingList<string>();
        public BindingList<FarmVariableRateSettings_FarmSeedingRate_ViewModel> FarmSeedingRateCanolaViewList { get; set; } = new BindingList<FarmVariableRateSettings_FarmSeedingRate_ViewModel>();
        public BindingList<FarmVariableRateSettings_FarmSeedingRate_ViewModel> FarmSeedingRateCerealViewList { get; set; } = new BindingList<FarmVariableRateSettings_FarmSeedingRate_ViewModel>();
        /// <summary>
        /// Must run before LoadData or any command, since they all use farm. The header becomes "VR
        /// Settings-" followed by the farm name.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm)
        {
            this.App = app;
            this.farm = farm;
            HeaderText = string.Format("VR Settings-{0}", farm.FarmName);
            LoadData();
        }

        public void LoadData()
        {
            LoadDataCanola();
            LoadDataCereal();
            FertilizerRateLimitationCanola();
            FertilizerRateLimitationCereal();
        }
        public void LoadDataCanola()
        {
            GridItemsVisible = true;
            // Cleared first so that reloading replaces the rows instead of appending.
            FarmSeedingRateCanolaViewList.Clear();
            foreach (FarmSeedingRate farmseedinfrate in Farm_Manager.FarmSeedingRatesWithCategory(farm, FarmSeedingRateCropType.Canola))
            {
                FarmVariableRateSettings_FarmSeedingRate_ViewModel fvrsfsr_ViewModel = new FarmVariableRateSettings_FarmSeedingRate_ViewModel();
                // Each row is given this view model as its parent.
                fvrsfsr_ViewModel.SetFarmSeedRate(farmseedinfrate, this);
                FarmSeedingRateCanolaViewList.Add(fvrsfsr_ViewModel);
            }
        }
        /// <summary>
        /// Five fixed options, ordered from lowest to highest; the list is cleared first, so a
        /// repeat call does not duplicate them.
        /// </summary>
        public void MakeAggressiveList()
        {
            ViewModelBase_Manager.ClearBindingList(AggressivenessList);
            AggressivenessList.Add("Very Low");
            AggressivenessList.Add("Low");
            AggressivenessList.Add("Medium");
            AggressivenessList.Add("High");
            AggressivenessList.Add("Very High");
        }
        /// <summary>
        /// Five fixed options ordered from driest to wettest, cleared first like the aggressiveness
        /// list.
        /// </summary>
        public void MakeSoilMoistureRateList()
        {
            ViewModelBase_Manager.ClearBindingList(SoilMoistureRatingList);
            SoilMoistureRatingList.Add("Very Dry");
            SoilMoistureRatingList.Add("Dry");
            SoilMoistureRatingList.Add("Average");
            SoilMoistureRatingList.Add("Wet");
            SoilMoistureRatingList.Add("Very Wet");
        }
        /// <summary>
        /// Removes the given row from the canola list only, and does not dispose it.
        /// </summary>
        public void RemoveChildViewModel(FarmVariableRateSettings_FarmSeedingRate_ViewModel farmSeedingRateUnitCanolaViewModel)
        {
            FarmSeedingRateCanolaViewList.Remove(farmSeedingRateUnitCanolaViewModel);
        }
        public void LoadDataCereal()
        {
            GridItemsVisible = true;
            FarmSeedingRateCerealViewList.Clear();
            foreach (FarmSeedingRate farmseedinfrate in Farm_Manager.FarmSeedingRatesWithCategory(farm, FarmSeedingRateCropType.Cereal))
            {
                FarmVariableRateSettings_FarmSeedingRate_ViewModel fvrsfsr_ViewModel = new FarmVariableRateSettings_FarmSeedingRate_ViewModel();
                fvrsfsr_ViewModel.SetFarmSeedRate(farmseedinfrate, this);
                FarmSeedingRateCerealViewList.Add(fvrsfsr_ViewModel);
            }
        }
        /// <summary>
        /// "Canola" is the text the section compares record categories against and writes into new
        /// records, so it has to match the category stored for canola limits.
        /// </summary>
        public void FertilizerRateLimitationCanola()
        {
            GridItemsVisible = true;
            List<FarmFertilizerRateLimit> fertratelimitcanola = Farm_Manager.FarmFertilizerRateLimitWithCategory(farm, FarmSeedingRateCropType.Canola);
            FertilizerRateLimitationsSection_Canola.SetSection(farm.DBInfo, "Canola", farm, fertratelimitcanola);
        }
        public void FertilizerRateLimitationCereal()
        {
            GridItemsVisible = true;
            List<FarmFertilizerRateLimit> fertratelimitcereal = Farm_Manager.FarmFertilizerRateLimitWithCategory(farm, FarmSeedingRateCropType.Cereal);
            FertilizerRateLimitationsSection_Cereal.SetSection(farm.DBInfo, "Cereal", farm, fertratelimitcereal);
        }

        private ICommand addCanolaBtnPressed;
        public ICommand AddCanolaBtnPressed
        {
            get
            {
                if (addCanolaBtnPressed == null)
                {
                    addCanolaBtnPressed = new DelegateCommand(AddCanolaButtonAction);
                }
                return addCanolaBtnPressed;
            }
        }

        /// <summary>
        /// Saves a new canola record and adds its row directly. The seeding rate notice handler
        /// reacts only to Destroy, so no other path here would add the row.
        /// </summary>
        private void AddCanolaButtonAction()
        {
            FarmSeedingRate farmseedingrate = new FarmSeedingRate(App.NavigationState.dbinfo);
            farmseedingrate.FarmID = farm.FarmID;
            farmseedingrate.Category = "Canola";
            farmseedingrate.Save();

            FarmVariableRateSettings_FarmSeedingRate_ViewModel fsr_viewmodel = new FarmVariableRateSettings_FarmSeedingRate_ViewModel();
            fsr_viewmodel.SetFarmSeedRate(farmseedingrate, this);
            FarmSeedingRateCanolaViewList.Add(fsr_viewmodel);
            return;
        }

        private ICommand addCerealBtnPressed;
        public ICommand AddCerealBtnPressed
        {
            get
            {
                if (addCerealBtnPressed == null)
                {
                    addCerealBtnPressed = new DelegateCommand(AddCerealBtnAction);
                }
                return addCerealBtnPressed;
            }
        }
        /// <summary>
        /// Same as the canola add, with "Cereal" as the category and the cereal list.
        /// </summary>
        public void AddCerealBtnAction()
        {
            FarmSeedingRate farmseedingrate = new FarmSeedingRate(App.NavigationState.dbinfo);
            farmseedingrate.FarmID = farm.FarmID;
            farmseedingrate.Category = "Cereal";
            farmseedingrate.Save();

            FarmVariableRateSettings_FarmSeedingRate_ViewModel fsr_viewmodel = new FarmVariableRateSettings_FarmSeedingRate_ViewModel();
            fsr_viewmodel.SetFarmSeedRate(farmseedingrate, this);
            FarmSeedingRateCerealViewList.Add(fsr_viewmodel);
            return;
        }

        /// <summary>
        /// Set true by each loader; nothing here sets it false.
        /// </summary>
        private bool gridItemsVisible;

        public bool GridItemsVisible
        {
            get { return gridItemsVisible; }
            set
            {
                gridItemsVisible = value;
                OnPropertyChanged("GridItemsVisible");
            }
        }

        private ICommand printButtonPressedCommand;
        public ICommand PrintButtonPressedCommand
        {
            get
            {
                if (printButtonPressedCommand == null)
                {
                    printButtonPressedCommand = new DelegateCommand(PrintButtonPressedAction);
                }
                return printButtonPressedCommand;
            }
        }

        public void PrintButtonPressedAction()
        {
        }
        /// <summary>
        /// The SubscribedToEvents check keeps the handlers from being added again while subscribed.
        /// WeakEventManager holds this view model weakly, so the notification source alone does not
        /// keep it alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, FarmSeedingRate_EventArgs>.AddHandler(App.crNotificationSource, "FarmSeedingRate_Event", On_FarmSeedingRate_Event);
                WeakEventManager<CREventSource, FarmFertilizerRateLimit_EventArgs>.AddHandler(App.crNotificationSource, "FarmFertilizerRateLimit_Event", On_FarmFertilizerRateLimit_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Mirrors SubscribeEvents; the handlers are removed only while subscribed.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, FarmSeedingRate_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmSeedingRate_Event", On_FarmSeedingRate_Event);
                WeakEventManager<CREventSource, FarmFertilizerRateLimit_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmFertilizerRateLimit_Event", On_FarmFertilizerRateLimit_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_FarmSeedingRate_Event(object Source, FarmSeedingRate_EventArgs args)
        {
            // Notices for other farms are ignored.
            if (args.FarmID == farm.FarmID)
            {
                // Only Destroy is handled. Both lists are searched since the handler does not
                // check the crop; the list without that ID is left unchanged.
                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    RemoveFarmSeedingRateFromList(FarmSeedingRateCanolaViewList, args.FarmSeedingRateID);
                    RemoveFarmSeedingRateFromList(FarmSeedingRateCerealViewList, args.FarmSeedingRateID);
                }
            }
        }

        public void On_FarmFertilizerRateLimit_Event(object Source, FarmFertilizerRateLimit_EventArgs args)
        {
            if (args.FarmID == farm.FarmID)
            {
                // Destroy and Create go to both sections, and other verbs are ignored. On Create
                // each section loads the record itself, and only the one whose name matches its
                // Category adds a row.
                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    RemoveFarmFertilizerRatelimitFromList(args.FarmFertilizerRateLimitID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    AddFarmFertilizerRatelimitFoList(args.FarmFertilizerRateLimitID);
                }
            }
        }
        /// <summary>
        /// Two passes: matches are gathered, then removed and disposed, since removing while
        /// enumerating the BindingList would throw.
        /// </summary>
        private void RemoveFarmSeedingRateFromList(BindingList<FarmVariableRateSettings_FarmSeedingRate_ViewModel> farmSeedingRateList, Guid farmSeedingRateID)
        {
            List<FarmVariableRateSettings_FarmSeedingRate_ViewModel> listOfItemsToRemove = new List<FarmVariableRateSettings_FarmSeedingRate_ViewModel>();
            foreach (FarmVariableRateSettings_FarmSeedingRate_ViewModel fs_vm in farmSeedingRateList)
            {
                if (fs_vm.FarmSeedingRateID == farmSeedingRateID)
                {
                    listOfItemsToRemove.Add(fs_vm);
                }
            }
            foreach (FarmVariableRateSettings_FarmSeedingRate_ViewModel fs_vm in listOfItemsToRemove)
            {
                farmSeedingRateList.Remove(fs_vm);
                fs_vm.Dispose();
            }
        }
        private void RemoveFarmFertilizerRatelimitFromList(Guid FarmFertilizerRateLimitID)
        {
            FertilizerRateLimitationsSection_Canola.RemoveFarmFertilizerRateLimit(FarmFertilizerRateLimitID);
            FertilizerRateLimitationsSection_Cereal.RemoveFarmFertilizerRateLimit(FarmFertilizerRateLimitID);
        }

        private void AddFarmFertilizerRatelimitFoList(Guid FarmFertilizerRateLimitID)
        {
            FertilizerRateLimitationsSection_Canola.AddFarmFertilizerRateLimit(FarmFertilizerRateLimitID);
            FertilizerRateLimitationsSection_Cereal.AddFarmFertilizerRateLimit(FarmFertilizerRateLimitID);
        }

        /// <summary>
        /// Clears both seeding rate lists and disposes both sections before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(FarmSeedingRateCanolaViewList);
            ViewModelBase_Manager.ClearBindingList(FarmSeedingRateCerealViewList);
            FertilizerRateLimitationsSection_Canola.Dispose();
            FertilizerRateLimitationsSection_Cereal.Dispose();
            base.Dispose();
        }
    }
}
