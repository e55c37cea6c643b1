/*
 * Backs the packers popup, where each available packer type appears as a checkbox for one air
 * drill template. AirDrillTemplates_Packers_ViewModel.LoadData builds one packer view model per
 * AirDrillPackerType, checked if the row's template already lists that type. Toggling a checkbox
 * calls back into PackerSelectionChanged. That method adds or removes the name in the template's
 * PackerTypesList, saves the template and refreshes the row's displayed packer types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;

namespace DalbeZo.Views.EditDropDowns.AirDrillTemplates
{
    public class AirDrillTemplates_Packers_Packer_ViewModel : ViewModelBase
    {
        #region Initialize;
        public AirDrillTemplates_Packers_Packer_ViewModel()
        {
        }
        public string PackerName
        {
            get
            {
                return this.packerName;
            }
        }
        public bool PackerSelected
        {
            get
            {
                return this.packerSelected;
            }
            set
            {
                // Setting this notifies the parent, which may save the template, so
                // parentViewModel must already be set by SetPacker.
                this.packerSelected = value;
                RaisePropertyChanged("PackerSelected");
                this.parentViewModel.PackerSelectionChanged(this);	
            }
        }
        DBInfo dbinfo;
        AirDrillTemplates_Packers_ViewModel parentViewModel;
        string packerName = "";
        bool packerSelected = false;

        public void SetPacker(CropRecordsApp app, AirDrillTemplates_Packers_ViewModel parentViewModel, string packerName, bool packerSelected)
        {
            this.App = app;
            this.packerName = packerName;
            // The field is set directly so the initial checked state does not call
            // PackerSelectionChanged and save the template.
            this.packerSelected = packerSelected;
            this.parentViewModel = parentViewModel;
            RaisePropertyChanged("PackerName");
            RaisePropertyChanged("PackerSelected");
            this.dbinfo = this.App.NavigationState.dbinfo;
        }
        #endregion
        #region MouseDown action
        private ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddButtonCommand));
            }
        }
        void AddButtonCommand()
        {
            // dbinfo comes from SetPacker, so this needs SetPacker to have run.
            AirDrillTemplate airdrilltemplate = new AirDrillTemplate(dbinfo);
            airdrilltemplate.Save();
        }
        #endregion
        public override void Dispose()
        {
            base.Dispose();
        }

    }

    public class AirDrillTemplates_Packers_ViewModel : ViewModelBase
    {
        #region Initialize;
        public AirDrillTemplates_Packers_ViewModel()
        {
            this.Packers = new BindingList<AirDrillTemplates_Packers_Packer_ViewModel>();
        }
        public BindingList<AirDrillTemplates_Packers_Packer_ViewModel> Packers { get; set; }
        DBInfo dbinfo;
        // Members
        public void SetTemplate(CropRecordsApp app, AirDrillTemplatesEditor_Row_ViewModel row)
        {
            // The row is kept because LoadData and PackerSelectionChanged read its template.
            this.row = row;
            this.App = app;
            LoadData();
        }
        AirDrillTemplatesEditor_Row_ViewModel row = null;
        public void LoadData()
        {
            dbinfo = this.App.NavigationState.dbinfo;
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<AirDrillTemplates_Packers_Packer_ViewModel>(this.Packers);
            // Load the list of all available packers.  
            List<AirDrillPackerType> packers = AirDrillPackerType_Manager.AirDrillPackerTypes(this.dbinfo, false);
            // Load the list of the selected packer types for this template from the template.  
            List<string> usedpackertypes = row.airdrilltemplate.PackerTypesList;
            // loop over the packers.  
            foreach(AirDrillPackerType packer in packers)
            {
                AirDrillTemplates_Packers_Packer_ViewModel packviewModel = new AirDrillTemplates_Packers_Packer_ViewModel();
                packviewModel.SetPacker(this.App, this, packer.PackerType, usedpackertypes.Contains(packer.PackerType));
                this.Packers.Add(packviewModel);
            }

        }

        #endregion
        #region MouseDown action
        private ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddButtonCommand));
            }
        }
        void AddButtonCommand()
        {
            AirDrillTemplate airdrilltemplate = new AirDrillTemplate(dbinfo);
            airdrilltemplate.Save();
        }
        #endregion
        #region change event handlers
        /// <summary>
        /// Adds or removes the packer's name only when the list disagrees with the checkbox, then
        /// assigns the list back, saves and refreshes the row. For example, with the list holding
        /// A, checking B saves A and B, while checking A again changes nothing.
        /// </summary>
        public void PackerSelectionChanged(AirDrillTemplates_Packers_Packer_ViewModel packer)
        {
            // Get the other packer types.  
            List<string> checkpackertypes = row.airdrilltemplate.PackerTypesList;
            if (packer.PackerSelected == true)
            {
                if (!checkpackertypes.Contains(packer.PackerName))
                {
                    checkpackertypes.Add(packer.PackerName);
                    row.airdrilltemplate.PackerTypesList = checkpackertypes;
                    row.airdrilltemplate.Save();
                    row.RefreshPackerTypes();
                }
            }
            else
            {
                if (checkpackertypes.Contains(packer.PackerName))
                {
                    checkpackertypes.Remove(packer.PackerName);
                    row.airdrilltemplate.PackerTypesList = checkpackertypes;
                    row.airdrilltemplate.Save();
                    row.RefreshPackerTypes();
                }
            }

        }
        #endregion
        public override void Dispose()
        {
            // Clears the packer list before the base disposal runs.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<AirDrillTemplates_Packers_Packer_ViewModel>(this.Packers);
            base.Dispose();
        }

    }
}
