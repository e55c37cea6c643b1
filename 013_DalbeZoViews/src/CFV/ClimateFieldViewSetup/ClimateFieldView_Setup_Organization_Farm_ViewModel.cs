/*
 * Holds the setup state for one FieldView farm inside an organization: which Crop Records farm it
 * is linked to, its child field view models, and the Crop Records fields each field may be linked
 * to. The organization view model calls SetApp first to supply the farm record, the connection and
 * itself as parent. ChooseFarmCommand relinks the farm through the record, then rebuilds Fields,
 * rebuilds the master field choice list, filters it into the list the field choosers show, and
 * asks the parent to refresh its farm choices. The remaining commands change selection on the
 * field view models or ask the selected fields to upload maps or boundaries.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.CFV.ClimateFieldViewSetup
{
    public class ClimateFieldView_Setup_Organization_Farm_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Held from SetApp only so it can be passed to each field view model built in
        /// ChooseFarmAction.
        /// </summary>
        CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Owning organization view model; ChooseFarmAction calls its RefreshCropRecordsFarms after
        /// a relink, so SetApp must have set it before that command runs.
        /// </summary>
        ClimateFieldView_Setup_Organization_ViewModel _parentViewModel;

        /// <summary>
        /// Farm configuration record whose FarmID, FarmName, Fields and CRFields feed this view
        /// model; its SetNewFarmID performs the relinking.
        /// </summary>
        CropRecordsPCL.ClimateFieldView.ClimateFieldView_Configuration_Org_Farm _farm;
        public CropRecordsPCL.ClimateFieldView.ClimateFieldViewConnection ClimateFieldViewConnection { get; set; }

        string _companyName = "";
        public string CompanyName { get { return _companyName; } }

        string _cfvFarmName = "";
        /// <summary>
        /// Read-only, so SetApp assigns the backing field and raises the change notification by
        /// hand.
        /// </summary>
        public string CFVFarmName { get { return _cfvFarmName; } }

        string _crFarmName = "";
        public string CRFarmName
        {
            get { return _crFarmName; }
            set
            {
                _crFarmName = value;
                RaisePropertyChanged("CRFarmName");
            }
        }

        bool _linked = false;
        /// <summary>
        /// True when the farm's FarmID is not Guid.Empty; recomputed in SetApp and after each
        /// successful relink.
        /// </summary>
        public bool Linked
        {
            get { return _linked; }
            set
            {
                _linked = value;
                RaisePropertyChanged("Linked");
            }
        }

        Guid _farmId = Guid.Empty;
        public Guid FarmID
        {
            get { return _farmId; }
            set
            {
                _farmId = value;
                RaisePropertyChanged("FarmID");
            }
        }

        /// <summary>
        /// One child per FieldView field of the farm; RefreshCropRecordsFields reads their FieldID
        /// values to hide Crop Records fields that are already linked.
        /// </summary>
        public BindingList<ClimateFieldView_Setup_Organization_Farm_Field_ViewModel> Fields { get; set; } = new BindingList<ClimateFieldView_Setup_Organization_Farm_Field_ViewModel>();

        /// <summary>
        /// Master choice list: an "(Unlinked)" entry with Guid.Empty first, then the Crop Records
        /// fields ordered alphanumerically by name.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> AllCropRecordsFields { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        /// <summary>
        /// Filtered copy of AllCropRecordsFields, produced by RefreshCropRecordsFields, that the
        /// field choosers show.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> CropRecordsFields { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        /// <summary>
        /// Rebuilds CropRecordsFields from AllCropRecordsFields, leaving out any field whose ID
        /// already appears as a FieldID in Fields. Example: All is (Unlinked, A id1, B id2) and one
        /// field has FieldID id1, so the result is (Unlinked, B).
        /// </summary>
        public void RefreshCropRecordsFields()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(CropRecordsFields);
            foreach (var fieldVM in AllCropRecordsFields)
            {
                // The Guid.Empty test keeps "(Unlinked)" even when some field's FieldID is
                // Guid.Empty, so it is always offered.
                if (Fields.Any(t => t.FieldID == fieldVM.ID) == false || fieldVM.ID == Guid.Empty)
                {
                    CropRecordsFields.Add(fieldVM);
                }
            }
        }

        /// <summary>
        /// Must run before any command, since it stores what the commands use. It does not fill
        /// Fields or the field choice lists; the organization view model or ChooseFarmAction does
        /// that.
        /// </summary>
        public void SetApp(
            CropRecordsApp app,
            CropRecordsPCL.ClimateFieldView.ClimateFieldViewConnection cfvConnection,
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
            CropRecordsPCL.ClimateFieldView.ClimateFieldView_Configuration_Org_Farm farm,
            ClimateFieldView_Setup_Organization_ViewModel parentViewModel)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _farm = farm;

            _cfvFarmName = farm.CFVFarmName;
            RaisePropertyChanged("CFVFarmName");

            _crFarmName = farm.FarmName;
            RaisePropertyChanged("CRFarmName");

            ClimateFieldViewConnection = cfvConnection;

            // A FarmID of Guid.Empty means no Crop Records farm is linked.
            Linked = farm.FarmID != Guid.Empty;

            FarmID = farm.FarmID;

            _parentViewModel = parentViewModel;
        }

        RelayCommand<ViewModelBaseWPF>? chooseFarmCommand;
        /// <summary>
        /// Created on first read and cached in chooseFarmCommand, so every binding gets the same
        /// instance.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseFarmCommand => chooseFarmCommand ?? (chooseFarmCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFarmAction));
        /// <summary>
        /// Acts only when given an UnLinkedComboBoxTextAndIDViewModel, relinking the farm to that
        /// entry's ID and rebuilding all dependent lists.
        /// </summary>
        private async Task ChooseFarmAction(ViewModelBaseWPF farmvm)
        {
            if (farmvm != null && farmvm is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel vm = (UnLinkedComboBoxTextAndIDViewModel)farmvm;
                var newFarmName = vm.Text;

                // Choosing the farm already linked does nothing, so no relink or rebuild happens.
                if (_farm.FarmID != vm.ID)
                {
                    // If SetNewFarmID returns false, nothing shown changes.
                    if (await _farm.SetNewFarmID(vm.ID))
                    {
                        CRFarmName = _farm.FarmName;

                        Linked = _farm.FarmID != Guid.Empty;
                        FarmID = _farm.FarmID;
                        // The parent's farm choices are refreshed once the farm's link has
                        // changed.
                        _parentViewModel.RefreshCropRecordsFarms();

                        ViewModelBase_Manager.ClearBindingList<ClimateFieldView_Setup_Organization_Farm_Field_ViewModel>(Fields);
                        // Each field view model gets this farm view model as its parent.
                        foreach (var field in _farm.Fields)
                        {
                            ClimateFieldView_Setup_Organization_Farm_Field_ViewModel fieldVM = new ClimateFieldView_Setup_Organization_Farm_Field_ViewModel();
                            fieldVM.SetApp(
                                App,
                                ClimateFieldViewConnection,
                                _clientDeviceUser,
                                field,
                                this);
                            Fields.Add(fieldVM);
                        }

                        ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(AllCropRecordsFields);
                        // Added before the sort, so "(Unlinked)" stays first in the list.
                        UnLinkedComboBoxTextAndIDViewModel noFieldvm = new UnLinkedComboBoxTextAndIDViewModel("(Unlinked)", Guid.Empty);
                        AllCropRecordsFields.Add(noFieldvm);
                        
                        List<UnLinkedComboBoxTextAndIDViewModel> crFieldList = new List<UnLinkedComboBoxTextAndIDViewModel>();
                        foreach (var cropRecordsField in _farm.CRFields)
                        {
                            // Crop Records fields with blank or whitespace names are left out of
                            // the choices.
                            if (!string.IsNullOrWhiteSpace(cropRecordsField.FieldName))
                            {
                                crFieldList.Add(new UnLinkedComboBoxTextAndIDViewModel(cropRecordsField.FieldName, cropRecordsField.FieldID));
                            }
                        }
                        // Sorted by Text using the helper's alphanumeric ordering.
                        crFieldList = CropRecordsPCL.Helper.ListHelper.OrderByAlphaNumeric(crFieldList, t => t.Text).ToList();
                        foreach (var cropRecordsField in crFieldList)
                        {
                            AllCropRecordsFields.Add(cropRecordsField);
                        }

                        // Must come after both Fields and AllCropRecordsFields are rebuilt,
                        // because the filter compares the new lists.
                        RefreshCropRecordsFields();
                    }
                }
            }
        }

        /// <summary>
        /// Each read of the property builds a new command that marks every field in Fields as
        /// selected.
        /// </summary>
        public ICommand SelectAllFieldsCommand
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        foreach (var item in Fields)
                        {
                            item.Selected = true;
                        }
                    });
            }
        }

        /// <summary>
        /// Each read builds a new command that clears the selection on every field.
        /// </summary>
        public ICommand SelectNoneFieldsCommand
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        foreach (var item in Fields)
                        {
                            item.Selected = false;
                        }
                    });
            }
        }

        /// <summary>
        /// Uploads maps for the selected fields one at a time, awaiting each before the next.
        /// Example: three selected fields returning true, false, true set both flags, so only the
        /// error message appears; with nothing selected, neither flag is set and no message is
        /// shown.
        /// </summary>
        public ICommand UploadStandardMapsCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        bool wasUploaded = false;
                        bool wasError = false;
                        foreach (var item in Fields)
                        {
                            if (item.Selected)
                            {
                                if (await item.UploadStandardMaps())
                                {
                                    wasUploaded = true;
                                }
                                else
                                {
                                    wasError = true;
                                }
                            }
                        }
                        if (wasUploaded && !wasError)
                        {
                            MessageBox.Show(
                                "Your maps will be uploaded to FieldView within a few minutes. " +
                                "You should receive an email notification from FieldView when they arrive.",
                                "FieldView Map Upload");
                        }
                        else if (wasError)
                        {
                            MessageBox.Show(
                                "An error occurred while uploading your maps to FieldView. Please try again later.",
                                "FieldView Map Upload");
                        }
                    });
            }
        }

        /// <summary>
        /// Shows one message per selected field, so selecting three fields produces three dialogs
        /// in turn, each after that field's upload finishes.
        /// </summary>
        public ICommand UploadFieldBoundaryCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (var item in Fields)
                        {
                            if (item.Selected)
                            {
                                if (await item.UploadFieldBoundary())
                                {
                                    MessageBox.Show(
                                        "Your field boundary will be uploaded to FieldView within a few minutes. " +
                                        "You will need to import the boundary into FieldView to make it active.",
                                        "FieldView Boundary Upload");
                                }
                                else
                                {
                                    MessageBox.Show(
                                        "An error occurred while uploading your field boundary to FieldView. Please try again later.",
                                        "FieldView Boundary Upload");
                                }
                            }
                        }
                    });
            }
        }
    }
}
