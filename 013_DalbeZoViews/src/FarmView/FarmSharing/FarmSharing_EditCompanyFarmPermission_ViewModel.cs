/*
 * Edits one company's permission flags for a farm and sends the result back to a parent view
 * model. SetData copies the company name and the eleven boolean flags from a server permission
 * record into bindable properties. The user toggles them in the view. Accept then passes the
 * record's CompanyID together with the current flag values to the parent's EditCompanyPermissions
 * and closes the window. Cancel closes without calling the parent, so edits made in the dialog are
 * dropped. SetData must run before Accept, because Accept reads both the stored record and the
 * parent.
 */
using CropRecordsPCL.Sync;
using GongSolutions.Wpf.DragDrop;
using CropRecordsWPF;
using System.Windows.Input;
using CropRecordsPCL;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public class FarmSharing_EditCompanyFarmPermission_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept only so Accept can read its CompanyID. The flags shown in the dialog live in this
        /// class's own fields, not in this record.
        /// </summary>
        private ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1 companyFarmPermission;
        /// <summary>
        /// Receives the edited flags on Accept.
        /// </summary>
        private FarmSharing_CompanyFarmPermission_ViewModel _ParentViewModel;

        /// <summary>
        /// Display only. It is filled from the record and is not sent back on Accept.
        /// </summary>
        private string _CompanyName = "";
        public string CompanyName
        {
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


        /// <summary>
        /// Like the other flags below, this starts false and holds the edited value. Each setter
        /// raises PropertyChanged with its own property name so the bound check box refreshes.
        /// </summary>
        private bool _IsConsultant = false;
        public bool IsConsultant
        {
            get
            {
                return _IsConsultant;
            }
            set
            {
                _IsConsultant = value;
                RaisePropertyChanged("IsConsultant");
            }
        }


        private bool _IsFarmer = false;
        public bool IsFarmer
        {
            get
            {
                return _IsFarmer;
            }
            set
            {
                _IsFarmer = value;
                RaisePropertyChanged("IsFarmer");
            }
        }


        private bool _IsSprayOperator = false;
        public bool IsSprayOperator
        {
            get
            {
                return _IsSprayOperator;
            }
            set
            {
                _IsSprayOperator = value;
                RaisePropertyChanged("IsSprayOperator");
            }
        }



        private bool _IsHarvester = false;
        public bool IsHarvester
        {
            get
            {
                return _IsHarvester;
            }
            set
            {
                _IsHarvester = value;
                RaisePropertyChanged("IsHarvester");
            }
        }


        private bool _IsVariableRateOperator = false;
        public bool IsVariableRateOperator
        {
            get
            {
                return _IsVariableRateOperator;
            }
            set
            {
                _IsVariableRateOperator = value;
                RaisePropertyChanged("IsVariableRateOperator");
            }
        }



        /// <summary>
        /// Sent to the parent like the role flags, in the sixth boolean position.
        /// </summary>
        private bool _WholeFarmPermission = false;
        public bool WholeFarmPermission
        {
            get
            {
                return _WholeFarmPermission;
            }
            set
            {
                _WholeFarmPermission = value;
                RaisePropertyChanged("WholeFarmPermission");
            }
        }


        private bool _IsSeederOperator = false;
        public bool IsSeederOperator
        {
            get
            {
                return _IsSeederOperator;
            }
            set
            {
                _IsSeederOperator = value;
                RaisePropertyChanged("IsSeederOperator");
            }
        }


        private bool _IsSoilTestOperator = false;
        public bool IsSoilTestOperator
        {
            get
            {
                return _IsSoilTestOperator;
            }
            set
            {
                _IsSoilTestOperator = value;
                RaisePropertyChanged("IsSoilTestOperator");
            }
        }


        private bool _IsFieldOperator = false;
        public bool IsFieldOperator
        {
            get
            {
                return _IsFieldOperator;
            }
            set
            {
                _IsFieldOperator = value;
                RaisePropertyChanged("IsFieldOperator");
            }
        }

        private bool _IsFertilizerOperator = false;
        public bool IsFertilizerOperator
        {
            get
            {
                return _IsFertilizerOperator;
            }
            set
            {
                _IsFertilizerOperator = value;
                RaisePropertyChanged("IsFertilizerOperator");
            }
        }


        private bool _IsFieldScoutingOperator = false;
        public bool IsFieldScoutingOperator
        {
            get
            {
                return _IsFieldScoutingOperator;
            }
            set
            {
                _IsFieldScoutingOperator = value;
                RaisePropertyChanged("IsFieldScoutingOperator");
            }
        }


        /// <summary>
        /// The view model is unusable until SetData has been called.
        /// </summary>
        public FarmSharing_EditCompanyFarmPermission_ViewModel()
        {
        }


        public void SetData(ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1 companyFarmPermission, FarmSharing_CompanyFarmPermission_ViewModel parentViewModel)
        {
            // Stored first so the parent is ready before any command can fire.
            _ParentViewModel = parentViewModel;

            this.companyFarmPermission = companyFarmPermission;

            // Assigning through the properties, not the fields, raises change notifications so an
            // already-bound view shows the loaded values.
            CompanyName = companyFarmPermission.CompanyName;
            IsConsultant = companyFarmPermission.IsConsultant;
            IsFarmer = companyFarmPermission.IsFarmer;
            IsSprayOperator = companyFarmPermission.IsSprayOperator;
            IsHarvester = companyFarmPermission.IsHarvester;
            IsVariableRateOperator = companyFarmPermission.IsVariableRateOperator;
            WholeFarmPermission = companyFarmPermission.WholeFarmPermission;
            IsSeederOperator = companyFarmPermission.IsSeederOperator;
            IsSoilTestOperator = companyFarmPermission.IsSoilTestOperator;
            IsFieldOperator = companyFarmPermission.IsFieldOperator;
            IsFertilizerOperator = companyFarmPermission.IsFertilizerOperator;
            IsFieldScoutingOperator = companyFarmPermission.IsFieldScoutingOperator;
        }



        private System.Windows.Input.ICommand acceptCommand;
        public System.Windows.Input.ICommand AcceptCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return acceptCommand ?? (acceptCommand = new CropRecordsWPF.DelegateCommand(AcceptButtonPressed));
            }
        }

        private void AcceptButtonPressed()
        {
            // The flags are passed by position. They must stay in the same order as
            // EditCompanyPermissions' parameters, because all of them are bool and a swap would
            // still compile while silently mixing up permissions.
            _ParentViewModel.EditCompanyPermissions(companyFarmPermission.CompanyID, IsConsultant, IsFarmer, IsSprayOperator, IsHarvester, IsVariableRateOperator, WholeFarmPermission, IsSeederOperator, IsSoilTestOperator, IsFieldOperator, IsFertilizerOperator, IsFieldScoutingOperator);

            // Closes only after the parent call returns.
            CloseParentWindow();
        }



        private System.Windows.Input.ICommand cancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new CropRecordsWPF.DelegateCommand(CancelButtonPressed));
            }
        }

        private void CancelButtonPressed()
        {
            // Nothing is written back to the parent, so dialog edits are discarded.
            CloseParentWindow();
        }




    }
}
