/*
 * View model for one farm row in the setup screen: it shows the model's JDFarmName and the linked
 * farm's name and ID, and it owns a child row for each of the farm's fields. Choosing a farm
 * through ChooseFarmCommand updates the model, tells the parent organization view model to refresh
 * its farm list, and then rebuilds the field rows and both combo lists from the model.
 * AllCropRecordsFields holds every field that can be chosen. CropRecordsFields is the subset not
 * yet taken by a row, and RefreshCropRecordsFields rebuilds it whenever a link changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.JohnDeere;
using CropRecordsWPF;

namespace DalbeZo.Views.JD.MyJohnDeereSetup
{
    public class MyJohnDeere_Setup_Organization_Farm_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MyJohnDeere_Setup_Organization_ViewModel parentViewModel;

        private MJD_Configuration_Org_Farm _farm;
        private string _companyName = "";
        private string _jdFarmName = "";
        private string _crFarmName = "";
        private Guid _farmId = Guid.Empty;
        private bool linked = false;

        public JDConnection JDConnection { get; set; }


        public string CompanyName
        {
            get
            {
                return this._companyName;
            }
        }

        public string JDFarmName
        {
            get
            {
                return this._jdFarmName;
            }
        }

        public string CRFarmName
        {
            get
            {
                return this._crFarmName;
            }
            set
            {
                this._crFarmName = value;
                RaisePropertyChanged(nameof(this.CRFarmName));
            }
        }

        /// <summary>
        /// Holds one child per model field and is rebuilt in ChooseFarmAction; each child keeps
        /// this instance as its parent.
        /// </summary>
        public System.ComponentModel.BindingList<MyJohnDeere_Setup_Organization_Farm_Field_ViewModel> Fields { get; set; } = new System.ComponentModel.BindingList<MyJohnDeere_Setup_Organization_Farm_Field_ViewModel>();

        /// <summary>
        /// Holds every field that can be chosen, starting with the "(Unlinked)" entry whose ID is
        /// Guid.Empty; CropRecordsFields is filtered from it.
        /// </summary>
        public System.ComponentModel.BindingList<UnLinkedComboBoxTextAndIDViewModel> AllCropRecordsFields { get; set; } = new System.ComponentModel.BindingList<UnLinkedComboBoxTextAndIDViewModel>();
        public System.ComponentModel.BindingList<UnLinkedComboBoxTextAndIDViewModel> CropRecordsFields { get; set; } = new System.ComponentModel.BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        public bool Linked
        {
            get
            {
                return this.linked;
            }
            set
            {
                this.linked = value;
                RaisePropertyChanged(nameof(this.Linked));
            }
        }

        public Guid FarmID
        {
            get
            {
                return this._farmId;
            }
            set
            {
                this._farmId = value;
                RaisePropertyChanged(nameof(this.FarmID));
            }
        }

        /// <summary>
        /// Rebuilds CropRecordsFields from AllCropRecordsFields. It drops any entry whose ID is
        /// already some row's FieldID but always keeps the Guid.Empty entry, so any row can still
        /// unlink. Example: with all entries (Unlinked)/Empty, A/id1 and B/id2, and rows holding
        /// id1 and Empty, the result is (Unlinked) and B.
        /// </summary>
        public void RefreshCropRecordsFields()
        {
            // The list is cleared in place instead of being replaced, so the instance that
            // controls are bound to stays the same.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(this.CropRecordsFields);

            foreach (var f in this.AllCropRecordsFields)
            {
                if (!this.Fields.Any(t => t.FieldID == f.ID) || f.ID == Guid.Empty)
                    this.CropRecordsFields.Add(f);
            }
        }

        /// <summary>
        /// Copies the names and the ID from the model and sets Linked when FarmID is not
        /// Guid.Empty. It does not fill Fields or the two field lists; ChooseFarmAction builds
        /// those.
        /// </summary>
        public void SetApp(CropRecordsApp app, JDConnection jdConnection, ClientDeviceUser clientDeviceUser, MJD_Configuration_Org_Farm farm, MyJohnDeere_Setup_Organization_ViewModel parentViewModel)
        {
            this.App = app;

            this._clientDeviceUser = clientDeviceUser;

            this._farm = farm;

            this._jdFarmName = farm.JDFarmName;
            RaisePropertyChanged(nameof(this.JDFarmName));

            this._crFarmName = farm.FarmName;
            RaisePropertyChanged(nameof(this.CRFarmName));

            this.JDConnection = jdConnection;
            this.Linked = farm.FarmID != Guid.Empty;
            this.FarmID = farm.FarmID;

            this.parentViewModel = parentViewModel;
        }

        private RelayCommand<ViewModelBaseWPF> chooseFarmCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseFarmCommand
        {
            get
            {
                // The command is created on first read and then cached.
                return chooseFarmCommand ?? (chooseFarmCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFarmAction));
            }
        }

        /// <summary>
        /// Returns early when the parameter is null or of another type, or when the chosen ID
        /// equals the model's current FarmID; in those cases no rows are rebuilt.
        /// </summary>
        private async Task ChooseFarmAction(ViewModelBaseWPF farmvm)
        {
            if (farmvm == null)
                return;

            if (!(farmvm is UnLinkedComboBoxTextAndIDViewModel))
                return;

            UnLinkedComboBoxTextAndIDViewModel farm = (UnLinkedComboBoxTextAndIDViewModel)farmvm;

            var name = farm.Text;

            if (this._farm.FarmID == farm.ID)
                return;

            // On false nothing below runs, so the displayed farm, the parent's list and the field
            // rows all stay as they were.
            var result = await this._farm.SetNewFarmID(farm.ID);

            if (!result)
                return;

            this.CRFarmName = this._farm.FarmName;
            // Linked follows the model's ID, so an empty ID after the change clears it.
            this.Linked = this._farm.FarmID != Guid.Empty;
            this.FarmID = this._farm.FarmID;

            this.parentViewModel.RefreshCropRecordsFarms();

            // The field rows are rebuilt from the model after linking so that they match the
            // chosen farm. Each new row is given this view model as the parent for its refresh
            // calls.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(this.Fields);
            foreach (var f in this._farm.Fields)
            {
                var field = new MyJohnDeere_Setup_Organization_Farm_Field_ViewModel();
                field.SetApp(this.App, this.JDConnection, this._clientDeviceUser, f, this);
                this.Fields.Add(field);
            }

            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(this.AllCropRecordsFields);

            UnLinkedComboBoxTextAndIDViewModel unlinkField = new UnLinkedComboBoxTextAndIDViewModel("(Unlinked)", Guid.Empty);
            this.AllCropRecordsFields.Add(unlinkField);

            // Fields with blank or whitespace-only names are skipped. The rest are sorted by Text
            // with ListHelper.OrderByAlphaNumeric before being appended, so "(Unlinked)" stays
            // first whatever the sort order.
            List<UnLinkedComboBoxTextAndIDViewModel> list = new List<UnLinkedComboBoxTextAndIDViewModel>();
            foreach (var f in this._farm.CRFields)
            {
                if (String.IsNullOrWhiteSpace(f.FieldName))
                    continue;

                list.Add(new UnLinkedComboBoxTextAndIDViewModel(f.FieldName, f.FieldID));
            }

            list = CropRecordsPCL.Helper.ListHelper.OrderByAlphaNumeric(list, t => t.Text).ToList();

            foreach (var l in list)
            {
                this.AllCropRecordsFields.Add(l);
            }

            // This must run last, because it reads both the rebuilt Fields and
            // AllCropRecordsFields to decide which fields are still free.
            this.RefreshCropRecordsFields();
        }

        /// <summary>
        /// Builds a new DelegateCommand on every read; setting Selected on each row raises that
        /// row's change notification.
        /// </summary>
        public ICommand SelectAllFieldsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    foreach (var f in this.Fields)
                    {
                        f.Selected = true;
                    }
                });
            }
        }

        public ICommand SelectNoneFieldsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    foreach (var f in this.Fields)
                    {
                        f.Selected = false;
                    }
                });
            }
        }

        /// <summary>
        /// Acts only on selected rows and awaits each upload before starting the next, so the rows
        /// are handled one at a time in Fields order.
        /// </summary>
        public ICommand UploadStandardMapsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    foreach (var f in this.Fields)
                    {
                        if (!f.Selected)
                            continue;

                        var result = await f.UploadStandardMaps();
                    }
                });
            }
        }

        /// <summary>
        /// Follows the same sequence as UploadStandardMapsCommand but calls RemoveStandardMaps on
        /// each selected row.
        /// </summary>
        public ICommand RemoveStandardMapsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    foreach (var f in this.Fields)
                    {
                        if (!f.Selected)
                            continue;

                        var result = await f.RemoveStandardMaps();
                    }
                });
            }
        }
    }
}
