/*
 * Backs one row of the FieldView setup screen, pairing a FieldView field with a linked local field
 * record. SetApp must run first: it stores the field configuration object, the connection and the
 * parent farm view model, and copies the FieldView name, local name and field ID with change
 * notifications. ChooseFieldCommand passes the picked dropdown item to ChooseFieldAction, which
 * asks the field object to save the new ID. It then copies the field's name and ID back and asks
 * the parent to refresh its field list. The two upload methods forward straight to the same field
 * object.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ClimateFieldView;
using CropRecordsWPF;

namespace DalbeZo.Views.CFV.ClimateFieldViewSetup;

public class ClimateFieldView_Setup_Organization_Farm_Field_ViewModel : ViewModelBase {
    private ClientDeviceUser _clientDeviceUser;
    public ClimateFieldViewConnection ClimateFieldViewConnection { get; set; }
    private ClimateFieldView_Setup_Organization_Farm_ViewModel parentViewModel;
    ClimateFieldView_Configuration_Org_Farm_Field _field;
    private readonly string _companyName = "";
    public string CompanyName {
        get {
            return _companyName;
        }
    }

    string _cfvFieldName = "";
    public string CFVFieldName {
        get {
            return _cfvFieldName;
        }
    }

    string _crFieldName = "";
    public string CRFieldName {
        get { return _crFieldName; }
        set {
            _crFieldName = value;
            RaisePropertyChanged("CRFieldName");
        }
    }

    Guid _fieldId = Guid.Empty;
    public Guid FieldID {
        get { return _fieldId; }
        set {
            _fieldId = value;
            RaisePropertyChanged("FieldID");
        }
    }

    bool _linked = false;
    public bool Linked {
        get { return _linked; }
    }

    bool _selected = false;
    public bool Selected {
        get { return _selected; }
        set {
            _selected = value;
            RaisePropertyChanged("Selected");
        }
    }

    public void SetApp(CropRecordsApp app, ClimateFieldViewConnection cfvConnection, ClientDeviceUser clientDeviceUser, ClimateFieldView_Configuration_Org_Farm_Field field, ClimateFieldView_Setup_Organization_Farm_ViewModel parentViewModel) {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _field = field;
        _cfvFieldName = field.CFVFieldName;
        RaisePropertyChanged("CFVFieldName");

        _crFieldName = field.FieldName;
        RaisePropertyChanged("CRFieldName");

        _fieldId = field.FieldID;
        RaisePropertyChanged("FieldID");



        ClimateFieldViewConnection = cfvConnection;
        this.parentViewModel = parentViewModel;

    }

    CropRecordsWPF.RelayCommand<CropRecordsWPF.ViewModelBaseWPF> chooseFieldCommand;
    public CropRecordsWPF.RelayCommand<CropRecordsWPF.ViewModelBaseWPF> ChooseFieldCommand {
        get {
            return chooseFieldCommand ?? (chooseFieldCommand = new CropRecordsWPF.RelayCommand<CropRecordsWPF.ViewModelBaseWPF>(x => ChooseFieldAction(x)));
        }
    }

    /// <summary>
    /// Returns without saving on null, on items that are not UnLinkedComboBoxTextAndIDViewModel,
    /// and when the chosen ID equals the current one, so picking the already linked field makes no
    /// save call.
    /// </summary>
    async Task ChooseFieldAction(CropRecordsWPF.ViewModelBaseWPF fieldvm) {
        if (fieldvm is null) {
            return;
        }
        if (!(fieldvm is CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel)) {
            return;
        }
        var chosenFld = (CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel)fieldvm;
        var text = chosenFld.Text;
        if (_field.FieldID == chosenFld.ID) {
            return;
        }
        //this is where we save this field - 
        var result = await _field.SetNewFieldID(chosenFld.ID);
        // When SetNewFieldID reports failure, the displayed name and ID stay unchanged and the
        // parent is not refreshed.
        if (!result) {
            return;
        }
        // Values are read back from _field rather than from the chosen item, so the row shows what
        // the field object holds after saving.
        CRFieldName = _field.FieldName;
        FieldID = _field.FieldID;
        parentViewModel.RefreshCropRecordsFields();
    }
    public async Task<bool> UploadStandardMaps() {
        return await _field.UploadStandardMaps();
    }
    public async Task<bool> UploadFieldBoundary() {
        return await _field.UploadFieldBoundary();
    }
}
