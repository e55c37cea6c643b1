/*
 * View model for one field row under a farm row: it shows the model's JDFieldName beside the
 * linked field's name and ID, which are held by an MJD_Configuration_Org_Farm_Field. SetApp must
 * run first, because it stores that model and the parent farm view model. ChooseFieldCommand
 * passes a combo box choice to the model, reads the result back and asks the parent to rebuild its
 * list of fields that are still free. Map upload and removal are passed straight through to the
 * same model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL.JohnDeere;
using CropRecordsWPF;

namespace DalbeZo.Views.JD.MyJohnDeereSetup
{
    public class MyJohnDeere_Setup_Organization_Farm_Field_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MyJohnDeere_Setup_Organization_Farm_ViewModel parentViewModel;

        private MJD_Configuration_Org_Farm_Field _field;
        private readonly string _companyName = "";
        private string _jdFieldName = "";
        private string _crFieldName = "";
        private System.Guid fieldID = System.Guid.Empty;
        private readonly bool _linked;
        private bool _selected;

        public JDConnection JDConnection { get; set; }

        public string CompanyName
        {
            get
            {
                return this._companyName;
            }
        }

        public string JDFieldName
        {
            get
            {
                return this._jdFieldName;
            }
        }

        public string CRFieldName
        {
            get
            {
                return this._crFieldName;
            }
            set
            {
                this._crFieldName = value;
                RaisePropertyChanged(nameof(this.CRFieldName));
            }
        }

        public System.Guid FieldID
        {
            get
            {
                return this.fieldID;
            }
            set
            {
                this.fieldID = value;
                RaisePropertyChanged(nameof(this.FieldID));
            }
        }

        public bool Linked
        {
            get
            {
                return this._linked;
            }
        }

        public bool Selected
        {
            get
            {
                return this._selected;
            }
            set
            {
                this._selected = value;
                RaisePropertyChanged(nameof(this.Selected));
            }
        }

        /// <summary>
        /// Writes the backing fields directly and raises each change itself, so the CRFieldName and
        /// FieldID setters do not run here. It must be called before ChooseFieldCommand or the map
        /// methods, because they dereference _field and parentViewModel.
        /// </summary>
        public void SetApp(CropRecordsApp app, JDConnection jdConnection, ClientDeviceUser clientDeviceUser, MJD_Configuration_Org_Farm_Field field, MyJohnDeere_Setup_Organization_Farm_ViewModel parentViewModel)
        {
            this.App = app;

            this._clientDeviceUser = clientDeviceUser;

            this._field = field;

            this._jdFieldName = field.JDFieldName;
            RaisePropertyChanged(nameof(this.JDFieldName));

            this._crFieldName = field.FieldName;
            RaisePropertyChanged(nameof(this.CRFieldName));

            this.fieldID = field.FieldID;
            RaisePropertyChanged(nameof(this.FieldID));

            this.JDConnection = jdConnection;

            this.parentViewModel = parentViewModel;
        }

        private RelayCommand<ViewModelBaseWPF> chooseFieldCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseFieldCommand
        {
            get
            {
                // The command is created on first read and then cached, so every binding gets the
                // same instance.
                return chooseFieldCommand ?? (chooseFieldCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFieldAction));
            }
        }

        /// <summary>
        /// Returns without calling the model when the parameter is null or is not an
        /// UnLinkedComboBoxTextAndIDViewModel. It also returns when the chosen ID equals the
        /// current FieldID, so picking the same item again does nothing.
        /// </summary>
        private async Task ChooseFieldAction(ViewModelBaseWPF fieldvm)
        {
            if (fieldvm == null)
                return;

            if (! (fieldvm is UnLinkedComboBoxTextAndIDViewModel))
                return;

            UnLinkedComboBoxTextAndIDViewModel field = (UnLinkedComboBoxTextAndIDViewModel)fieldvm;

            var name = field.Text;

            if (this._field.FieldID == field.ID)
                return;

            // The displayed values change only when the model reports success; on false the row
            // keeps its previous name and ID.
            var result = await this._field.SetNewFieldID(field.ID);

            if (!result)
                return;

            // The name and ID are read back from the model rather than from the combo item, so the
            // row shows what the model holds after the change.
            this.CRFieldName = this._field.FieldName;
            this.FieldID = this._field.FieldID;

            // The parent rebuilds its free-field list from every row's FieldID, so this call must
            // come after the FieldID update above; otherwise other rows would still be offered the
            // newly chosen field.
            this.parentViewModel.RefreshCropRecordsFields();
        }

        /// <summary>
        /// Both map methods forward to the model and return its success flag unchanged.
        /// </summary>
        public async Task<bool> UploadStandardMaps()
        {
            return await _field.UploadStandardMaps();
        }

        public async Task<bool> RemoveStandardMaps()
        {
            return await _field.RemoveStandardMaps();
        }
    }
}
