/*
 * View model for one company's farm-permission row. CompanyName and PermissionLevel raise change
 * notifications for bindings. SetApp must be called before Edit, so that App and the parent view
 * model exist. Edit opens a non-resizable "Change Permissions" window whose view model receives
 * the stored server permission record and this row. Permission changes made there come back
 * through EditCompanyPermissions, which forwards every flag unchanged to the parent
 * FarmSharing_ViewModel.
 */
using CropRecordsClientDB;
using GongSolutions.Wpf.DragDrop;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;


namespace DalbeZo.Views.FarmView.FarmSharing
{
    public class FarmSharing_CompanyFarmPermission_ViewModel : ViewModelBase
    {
        #region Instance variables ********************************************************************************************************************************************
        private string _CompanyName = "";
        private string _PermissionLevel = "";
        private FarmSharing_ViewModel parentViewModel;
        /// <summary>
        /// Server record behind this row. It is only set through CompanyFarmPermission and is
        /// passed as-is to the edit window, so it is null there unless assigned first.
        /// </summary>
        private ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1 companyFarmPermission;
        #endregion Instance variables

        public ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1 CompanyFarmPermission
        {
            get { return companyFarmPermission; }
            set { companyFarmPermission = value; }
        }

        public FarmSharing_CompanyFarmPermission_ViewModel()
        {

        }

        public string CompanyName { 
            get
            {
                return _CompanyName;
            } 
            set
            { 
                _CompanyName = value;
                OnPropertyChanged("CompanyName");
            }
        }

        public string PermissionLevel
        {
            get
            {
                return _PermissionLevel;
            }
            set
            {
                _PermissionLevel = value;
                OnPropertyChanged("PermissionLevel");
            }
        }

        public void SetApp(CropRecordsApp app, FarmSharing_ViewModel parentViewModel)
        {
            this.App = app;
            this.parentViewModel = parentViewModel;
        }

        private System.Windows.Input.ICommand editCommand;
        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                // Lazily created and cached, like the other commands in these view models.
                return editCommand ?? (editCommand = new CropRecordsWPF.DelegateCommand(EditButtonPressed));
            }
        }
        private void EditButtonPressed()
        {
            // A new edit view model is built on each press, so no state carries over between
            // openings of the window.
            FarmSharing_EditCompanyFarmPermission_ViewModel viewModel = new FarmSharing_EditCompanyFarmPermission_ViewModel();
            viewModel.SetData(companyFarmPermission, this);
            App.DisplayWPFWindow(null,
                                                        "Change Permissions",
                                                        System.Windows.ResizeMode.NoResize,
                                                        new FarmSharing_EditCompanyFarmPermission_WPF(),
                                                        viewModel);
        }

        /// <summary>
        /// Pass-through to the parent. This row's CompanyName and PermissionLevel are not changed
        /// here.
        /// </summary>
        public void EditCompanyPermissions(Guid CompanyID, bool isConsultant, bool isFarmer, bool isSprayOperator, bool isHarvester, bool isVariableRateOperator, bool wholeFarmPermission, bool isSeederOperator, bool isSoilTestOperator, bool isFieldOperator, bool isFertilizerOperator, bool isFieldScoutingOperator)
        {
            parentViewModel.EditCompanyPermissions(CompanyID, isConsultant, isFarmer, isSprayOperator, isHarvester, isVariableRateOperator, wholeFarmPermission, isSeederOperator, isSoilTestOperator, isFieldOperator, isFertilizerOperator, isFieldScoutingOperator);
        }
    }
}
