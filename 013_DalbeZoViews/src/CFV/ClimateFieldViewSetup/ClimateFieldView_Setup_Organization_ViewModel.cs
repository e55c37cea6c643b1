/*
 * Holds the setup state for one FieldView organization: the Crop Records company it is linked to,
 * a farm view model for each of its farms, and the Crop Records farm choices. SetApp supplies the
 * organization record and connection and sets the name and Linked state, but builds no farms.
 * ChooseCompanyCommand relinks the company through the record. It then either clears the farms or
 * builds each farm view model with its field view models and field choice lists, along with the
 * organization-wide farm choice lists. Farm view models call back into RefreshCropRecordsFarms
 * after their own relinks.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace DalbeZo.Views.CFV.ClimateFieldViewSetup
{
    public class ClimateFieldView_Setup_Organization_ViewModel : ViewModelBase
    {
        CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Organization configuration record; its CompanyID, CompanyName, Farms and
        /// CropRecordsFarms are read after SetNewCompanyID succeeds.
        /// </summary>
        CropRecordsPCL.ClimateFieldView.ClimateFieldView_Configuration_Org _org;

        public CropRecordsPCL.ClimateFieldView.ClimateFieldViewConnection ClimateFieldViewConnection { get; set; }

        /// <summary>
        /// Names the view type used to present this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(ClimateFieldView_Setup_Organization_View);
        }

        string _companyName = "";
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        string _cfvOrgName = "";
        /// <summary>
        /// Read-only; assigned only in SetApp, which raises its notification by hand.
        /// </summary>
        public string CFVOrgName { get { return _cfvOrgName; } }


        bool _linked = false;
        public bool Linked
        {
            get { return _linked; }
            set
            {
                _linked = value;
                RaisePropertyChanged("Linked");
            }
        }

        /// <summary>
        /// Farm view models for the organization; filled only by ChooseCompanyAction and cleared on
        /// unlink or Dispose.
        /// </summary>
        public BindingList<ClimateFieldView_Setup_Organization_Farm_ViewModel> Farms { get; set; } = new BindingList<ClimateFieldView_Setup_Organization_Farm_ViewModel>();

        /// <summary>
        /// Master farm choice list: "(Unlinked)" with Guid.Empty first, then Crop Records farms
        /// ordered alphanumerically by name.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> AllCropRecordsFarms { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        /// <summary>
        /// The farm list the choosers show, copied from AllCropRecordsFarms.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> CropRecordsFarms { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        public ClimateFieldView_Setup_Organization_ViewModel()
        {
        }

        /// <summary>
        /// Must run before ChooseCompanyCommand. The backing fields for the names are assigned
        /// directly, so their change notifications are raised by hand afterwards.
        /// </summary>
        public void SetApp(
            CropRecordsApp app,
            CropRecordsPCL.ClimateFieldView.ClimateFieldViewConnection cfvConnection,
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
            CropRecordsPCL.ClimateFieldView.ClimateFieldView_Configuration_Org org)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _org = org;
            _cfvOrgName = org.CFVOrgName;
            // An empty company name is shown as "(Unlinked)"; any other name is shown as is.
            _companyName = (org.CompanyName == "") ? "(Unlinked)" : org.CompanyName;
            Linked = org.CompanyID != Guid.Empty;
            RaisePropertyChanged("CFVOrgName");
            RaisePropertyChanged("CompanyName");
            ClimateFieldViewConnection = cfvConnection;
        }

        /// <summary>
        /// Copies every entry of AllCropRecordsFarms without filtering. Each farm view model calls
        /// this after a successful relink.
        /// </summary>
        public void RefreshCropRecordsFarms()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(CropRecordsFarms);
            foreach (var farmVM in AllCropRecordsFarms)
            {
                CropRecordsFarms.Add(farmVM);
            }
        }

        RelayCommand<ViewModelBaseWPF>? chooseCompanyCommand;
        /// <summary>
        /// Created on first read and cached, so every binding shares one instance.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseCompanyCommand => chooseCompanyCommand ?? (chooseCompanyCommand = new RelayCommand<ViewModelBaseWPF>(ChooseCompanyAction));
        /// <summary>
        /// Acts only on an UnLinkedComboBoxTextAndIDViewModel with an ID different from the current
        /// CompanyID, and only after SetNewCompanyID reports success.
        /// </summary>
        private async Task ChooseCompanyAction(ViewModelBaseWPF companyvm)
        {
            if (companyvm != null && companyvm is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel vm = (UnLinkedComboBoxTextAndIDViewModel)companyvm;
                var newCompanyName = vm.Text;
                if (_org.CompanyID != vm.ID)
                {
                    if (await _org.SetNewCompanyID(vm.ID))
                    {
                        // The unlink case is chosen by the entry's text, not its ID; all farm view
                        // models are dropped.
                        if(newCompanyName == "(Unlinked)")
                        {
                            CompanyName = "(Unlinked)";
                            Linked = false;
                            ViewModelBase_Manager.ClearBindingList<ClimateFieldView_Setup_Organization_Farm_ViewModel>(Farms);
                        }
                        else
                        {
                            CompanyName = _org.CompanyName;
                            // Linked follows the record's CompanyID after the change: true unless
                            // it is Guid.Empty.
                            Linked = _org.CompanyID != Guid.Empty;
                            RaisePropertyChanged("Linked");

                            // Farms is cleared first, so moving from one linked company to
                            // another shows only the new company's farms.
                            ViewModelBase_Manager.ClearBindingList<ClimateFieldView_Setup_Organization_Farm_ViewModel>(Farms);
                            // For each farm, builds its view model with this as parent, then its
                            // field view models and its field choice lists, the same way the
                            // farm's own ChooseFarmAction does.
                            foreach (var farm in _org.Farms)
                            {
                                ClimateFieldView_Setup_Organization_Farm_ViewModel farmViewModel = new ClimateFieldView_Setup_Organization_Farm_ViewModel();
                                farmViewModel.SetApp(
                                    App,
                                    ClimateFieldViewConnection,
                                    _clientDeviceUser,
                                    farm,
                                    this);
                                Farms.Add(farmViewModel);

                                // Clears the new view model's field list before filling it.
                                ViewModelBase_Manager.ClearBindingList<ClimateFieldView_Setup_Organization_Farm_Field_ViewModel>(farmViewModel.Fields);

                                foreach (var field in farm.Fields)
                                {
                                    ClimateFieldView_Setup_Organization_Farm_Field_ViewModel fieldViewModel = new ClimateFieldView_Setup_Organization_Farm_Field_ViewModel();
                                    // Each field view model gets its farm view model as parent,
                                    // not this organization view model.
                                    fieldViewModel.SetApp(
                                        App,
                                        ClimateFieldViewConnection,
                                        _clientDeviceUser,
                                        field,
                                        farmViewModel);

                                    farmViewModel.Fields.Add(fieldViewModel);
                                }

                                ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(farmViewModel.AllCropRecordsFields);
                                // Added before the sort, so "(Unlinked)" stays first.
                                UnLinkedComboBoxTextAndIDViewModel noFieldvm = new UnLinkedComboBoxTextAndIDViewModel("(Unlinked)", Guid.Empty);
                                farmViewModel.AllCropRecordsFields.Add(noFieldvm);

                                
                                List<UnLinkedComboBoxTextAndIDViewModel> cropRecordsFieldsSorted = new List<UnLinkedComboBoxTextAndIDViewModel>();
                                foreach (var cropRecordsField in farm.CRFields)
                                {
                                    // Every Crop Records field of the farm is added, including any
                                    // with a blank name.
                                    cropRecordsFieldsSorted.Add(new UnLinkedComboBoxTextAndIDViewModel(cropRecordsField.FieldName, cropRecordsField.FieldID));
                                }
                                cropRecordsFieldsSorted = CropRecordsPCL.Helper.ListHelper.OrderByAlphaNumeric(cropRecordsFieldsSorted, t => t.Text).ToList();
                                foreach (var cropRecordsField in cropRecordsFieldsSorted)
                                {
                                    farmViewModel.AllCropRecordsFields.Add(cropRecordsField);
                                }

                                // Called after that farm's Fields and AllCropRecordsFields are
                                // complete, because it filters one against the other.
                                farmViewModel.RefreshCropRecordsFields();

                                // Runs inside the farm loop. If _org has no farms, the farm choice
                                // lists keep their previous contents.
                                ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(AllCropRecordsFarms);
                                UnLinkedComboBoxTextAndIDViewModel noFarmvm = new UnLinkedComboBoxTextAndIDViewModel("(Unlinked)", Guid.Empty);
                                AllCropRecordsFarms.Add(noFarmvm);

                                
                                List<UnLinkedComboBoxTextAndIDViewModel> cropRecordsFarmsSorted = new List<UnLinkedComboBoxTextAndIDViewModel>();
                                // Builds the Crop Records farm choices from the organization
                                // record, keyed by FarmID.
                                foreach (var cropRecordsFarm in _org.CropRecordsFarms)
                                {
                                    UnLinkedComboBoxTextAndIDViewModel cropRecordsFarmViewModel = new UnLinkedComboBoxTextAndIDViewModel(
                                        cropRecordsFarm.FarmName,
                                        cropRecordsFarm.FarmID);
                                    cropRecordsFarmsSorted.Add(cropRecordsFarmViewModel);
                                }
                                cropRecordsFarmsSorted = CropRecordsPCL.Helper.ListHelper.OrderByAlphaNumeric(cropRecordsFarmsSorted, t => t.Text).ToList();
                                foreach (var cropRecordsFarm in cropRecordsFarmsSorted)
                                {
                                    AllCropRecordsFarms.Add(cropRecordsFarm);
                                }
                                // Copies the sorted farm choices into the list the choosers show.
                                RefreshCropRecordsFarms();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes this view model's TabbedView down to every farm view model.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var farm in Farms)
            {
                farm.TabbedView = TabbedView;
            }
        }

        public override void Dispose()
        {
            // Farms is cleared before the base class disposes.
            ViewModelBase_Manager.ClearBindingList<ClimateFieldView_Setup_Organization_Farm_ViewModel>(Farms);
            base.Dispose();
        }
    }
}
