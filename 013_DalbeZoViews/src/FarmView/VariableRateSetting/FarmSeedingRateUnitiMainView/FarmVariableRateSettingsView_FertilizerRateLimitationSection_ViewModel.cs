/*
 * Holds one crop category's list of fertilizer rate limit rows and keeps it in step with stored
 * records. The parent view model calls SetSection to build the rows from records it has already
 * filtered by category. It then forwards record Create and Destroy notices to
 * AddFarmFertilizerRateLimit and RemoveFarmFertilizerRateLimit. The add button only saves a new
 * record with this section's name as its category; the row is added only when the parent passes a
 * Create notice for that record to AddFarmFertilizerRateLimit. The farm stored by SetSection is
 * used by every later add, so SetSection has to run first.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using CropRecordsWPF;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;

namespace DalbeZo.Views.FarmView.VariableRateSetting.FarmSeedingRateUnitiMainView
{
    public class FarmVariableRateSettingsView_FertilizerRateLimitationSection_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by SetSection and used by the add methods for its DBInfo and FarmID; it is null
        /// until SetSection runs.
        /// </summary>
        private Farm_Desktop farm;

        /// <summary>
        /// The category name ("Canola" or "Cereal" from the parent). It is compared against each
        /// record's Category in AddFarmFertilizerRateLimit and written as the Category of records
        /// created by the add button.
        /// </summary>
        private string sectionName;
        public BindingList<FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel> FertilizerRateLimitationsList { get; set; }
        public FarmVariableRateSettingsView_FertilizerRateLimitationSection_ViewModel()
        {
            FertilizerRateLimitationsList = new BindingList<FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel>();
        }
        public string SectionName
        {
            get
            {
                return sectionName;
            }
            set
            {
                sectionName = value;
                this.OnPropertyChanged("SectionName");
            }
        }

        /// <summary>
        /// Rebuilds the rows. The old rows are cleared first, so a second call replaces rather than
        /// appends. The records are not filtered here; the caller passes only those of this
        /// category.
        /// </summary>
        public void SetSection(DBInfo dbinfo, string sectionName, Farm_Desktop farm, List<FarmFertilizerRateLimit> fertilizerratelimits)
        {
            // Assigns the field and raises the change notice by hand, which has the same effect as
            // going through the SectionName setter.
            this.sectionName = sectionName;
            OnPropertyChanged("SectionName");
            this.farm = farm;
            ViewModelBase_Manager.ClearBindingList(FertilizerRateLimitationsList);
            foreach (FarmFertilizerRateLimit fertilizerratelimit in fertilizerratelimits)
            {
                FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel ferratelimit_vm = new FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel();
                // Every row gets the same farm and dbinfo, from which it loads its product choices
                // and equipment lists.
                ferratelimit_vm.LoadFertilizerRateLimitations(fertilizerratelimit, farm, dbinfo);
                FertilizerRateLimitationsList.Add(ferratelimit_vm);
            }
        }

        /// <summary>
        /// Matches are collected first and removed in a second pass, because removing from the
        /// BindingList while enumerating it would throw. Every row with that ID is removed and
        /// disposed; an ID not in this section changes nothing.
        /// </summary>
        public void RemoveFarmFertilizerRateLimit(Guid farmFertilizerRateLimitID)
        {
            List<FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel> listOfItemsToRemove = new List<FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel>();
            foreach (FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel ferratelimit_vm in FertilizerRateLimitationsList)
            {
                if (ferratelimit_vm.FarmFertilizerRateLimitID == farmFertilizerRateLimitID)
                {
                    listOfItemsToRemove.Add(ferratelimit_vm);
                }
            }
            foreach (FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel ferratelimit_vm in listOfItemsToRemove)
            {
                FertilizerRateLimitationsList.Remove(ferratelimit_vm);
                ferratelimit_vm.Dispose();
            }
        }

        /// <summary>
        /// Called on both sections for each Create notice. The record is loaded by ID, and only the
        /// section whose name equals its Category adds a row, so a record with Category "Canola"
        /// lands only in the Canola section.
        /// </summary>
        public void AddFarmFertilizerRateLimit(Guid farmFertilizerRateLimitID)
        {
            FarmFertilizerRateLimit farmFertilizerRateLimit = new FarmFertilizerRateLimit(farm.DBInfo, farmFertilizerRateLimitID);
            if (farmFertilizerRateLimit.Category == sectionName)
            {
                FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel ferratelimit_vm = new FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel();
                ferratelimit_vm.LoadFertilizerRateLimitations(farmFertilizerRateLimit, farm, farm.DBInfo);
                FertilizerRateLimitationsList.Add(ferratelimit_vm);
            }
        }
        /// <summary>
        /// Removes a single row without disposing it.
        /// </summary>
        private void RemoveChildFertilizerRateLimit(FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel fertilizerRateLimitations_ListViewModel)
        {
            FertilizerRateLimitationsList.Remove(fertilizerRateLimitations_ListViewModel);
        }

       
        private ICommand addFertilizerRateLimitationsButtonPressed;
        public ICommand AddFertilizerRateLimitationsButtonPressed
        {
            get
            {
                if (addFertilizerRateLimitationsButtonPressed == null)
                {
                    addFertilizerRateLimitationsButtonPressed = new DelegateCommand(AddFertilizerRateLimitationsButtonAction);
                }
                return addFertilizerRateLimitationsButtonPressed;
            }
        }

        /// <summary>
        /// Creates and saves an empty record for this farm with the section name as its category.
        /// No row is added here; the list grows only through AddFarmFertilizerRateLimit.
        /// </summary>
        public void AddFertilizerRateLimitationsButtonAction()
        {

            FarmFertilizerRateLimit farmFertilizerRateLimit = new FarmFertilizerRateLimit(farm.DBInfo);
            farmFertilizerRateLimit.FarmID = farm.FarmID;
            farmFertilizerRateLimit.Category = SectionName;
            farmFertilizerRateLimit.Save();
        }

        /// <summary>
        /// Clears the rows before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(FertilizerRateLimitationsList);
            base.Dispose();
        }
    }
}
