/*
 * Lists a farm's active fields with their variable-rate defaults: abbreviation, land forms and
 * acres for ten zones. Edits are written straight to storage. FarmFieldVRDefaultsView_ViewModel
 * builds one row per active field, asks the service provider for each row, and calls SetField on
 * it. It reloads the matching rows when an update event arrives for a field's VR default. Each
 * row's editable setters reload the stored record, compare, and save only when the value differs.
 * SetField writes the backing fields directly and raises notifications, so loading a row never
 * triggers a save. A row can also open a detail tab for its field.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field.FieldVRDefault;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.FarmFieldVRDefaults
{
    /// <summary>
    /// Interaction logic for FarmFieldVRDefaultsView.xaml
    /// </summary>
    public partial class FarmFieldVRDefaultsView : UserControl
    {
        public FarmFieldVRDefaultsView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// One editable grid row for a single field. Each edit saves on its own, so there is no
    /// separate save step.
    /// </summary>
    [SRDITransient]
    public class FarmFieldVRDefaultsView_Row_ViewModel : ViewModelBase
    {
        private readonly FieldVRDefaultsView_TabNavigator _fieldVRDefaultsViewTabNavigator;

        #region Fields
        private Guid fieldID = Guid.Empty;
        private string fieldName = "";
        private string fieldAbbrev = "";
        private string landForms = "";
        private CropRecordsClientDB.Field field;
        private Farm_Desktop farm;
        private DBInfo dbinfo;
        /// <summary>
        /// Text of the ten zone acre boxes. Zone N corresponds to ZoneAcres[N-1] in the
        /// prescription data, and the text is kept even when it does not parse as a number.
        /// </summary>
        private string acresZone1 = "";
        private string acresZone2 = "";
        private string acresZone3 = "";
        private string acresZone4 = "";
        private string acresZone5 = "";
        private string acresZone6 = "";
        private string acresZone7 = "";
        private string acresZone8 = "";
        private string acresZone9 = "";
        private string acresZone10 = "";
        private ClientDeviceUser _clientDeviceUser;

        private IFieldRepository _fieldRepository;
        /// <summary>
        /// The VR default record that abbreviation and zone acre edits are saved to. It stays null
        /// until SetField runs, and until then those edits only change the local text.
        /// </summary>
        FieldVRDefault fieldVRDefault;
        #endregion Fields

        #region Properties
        public Guid FieldID
        {
            get { return fieldID; }
            set
            {
                fieldID = value;
                this.RaisePropertyChanged(nameof(FieldID));
            }
        }

        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                this.RaisePropertyChanged(nameof(FieldName));
            }
        }

        /// <summary>
        /// Reloads the stored record first when it exists in the database, so the comparison is
        /// made against saved data. It saves only when the abbreviation actually differs. The
        /// setter raises no property-changed notification.
        /// </summary>
        public string FieldAbbrev
        {
            get { return fieldAbbrev; }
            set
            {

                fieldAbbrev = value;
                if (fieldVRDefault != null)
                {
                    if (fieldVRDefault.ExistsInDatabase)
                    {
                        fieldVRDefault.Reload();
                    }
                    if (fieldVRDefault.FieldAbbrev != fieldAbbrev)
                    {
                        fieldVRDefault.FieldAbbrev = fieldAbbrev;
                        fieldVRDefault.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Land forms are stored on the field itself and saved through the field repository rather
        /// than on the VR default record. The field is reloaded before comparing, and a save
        /// happens only on a change.
        /// </summary>
        public string LandForms
        {
            get { return landForms; }
            set
            {
                landForms = value;
                if (this.field != null)
                {
                    this.field.Reload();
                    if (this.field.LandForms != landForms)
                    {
                        this.field.LandForms = landForms;
                        _fieldRepository.Save(this.field);
                    }
                }
            }
        }

        /// <summary>
        /// Each zone setter keeps the typed text and then passes its 1-based zone number to
        /// UpdateAcres.
        /// </summary>
        public string AcresZone1
        {
            get { return acresZone1; }
            set { acresZone1 = value; UpdateAcres(1, acresZone1); }
        }

        public string AcresZone2
        {
            get { return acresZone2; }
            set { acresZone2 = value; UpdateAcres(2, acresZone2); }
        }

        public string AcresZone3
        {
            get { return acresZone3; }
            set { acresZone3 = value; UpdateAcres(3, acresZone3); }
        }

        public string AcresZone4
        {
            get { return acresZone4; }
            set { acresZone4 = value; UpdateAcres(4, acresZone4); }
        }

        public string AcresZone5
        {
            get { return acresZone5; }
            set { acresZone5 = value; UpdateAcres(5, acresZone5); }
        }

        public string AcresZone6
        {
            get { return acresZone6; }
            set { acresZone6 = value; UpdateAcres(6, acresZone6); }
        }

        public string AcresZone7
        {
            get { return acresZone7; }
            set { acresZone7 = value; UpdateAcres(7, acresZone7); }
        }

        public string AcresZone8
        {
            get { return acresZone8; }
            set { acresZone8 = value; UpdateAcres(8, acresZone8); }
        }

        public string AcresZone9
        {
            get { return acresZone9; }
            set { acresZone9 = value; UpdateAcres(9, acresZone9); }
        }

        public string AcresZone10
        {
            get { return acresZone10; }
            set { acresZone10 = value; UpdateAcres(10, acresZone10); }
        }


        /// <summary>
        /// Parses the text with the current culture and writes it into slot zone-1 of a version 1
        /// prescription. For example, zone 3 set to "12.5" makes ZoneAcres[2] equal to 12.5, which
        /// is saved only if it was something else before. Text that does not parse, such as "" or
        /// "abc", changes nothing stored. Other prescription types are left untouched. Any
        /// exception thrown during the reload, conversion or save is caught and discarded, so the
        /// setter never throws.
        /// </summary>
        private void UpdateAcres(int zone, string newAcres)
        {
            try
            {
                double acres = 0.0;
                if (Double.TryParse(newAcres, out acres))
                {
                    if (fieldVRDefault != null)
                    {
                        if (fieldVRDefault.ExistsInDatabase)
                        {
                            fieldVRDefault.Reload();
                        }
                        var prescription = IFieldVRDefault_Manager.GetPrescriptionData(fieldVRDefault);
                        if (prescription is VariableRatePrescription_Data_V1)
                        {
                            var pv1 = (VariableRatePrescription_Data_V1)prescription;
                            if (pv1.ZoneAcres[zone - 1] != acres)
                            {
                                pv1.ZoneAcres[zone - 1] = acres;
                                IFieldVRDefault_Manager.SetPrescriptionData(fieldVRDefault, pv1);
                                fieldVRDefault.Save();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            { }

        }
        #endregion Properties

        /// <summary>
        /// Only stores dependencies. SetField must run before the row shows or saves anything.
        /// </summary>
        public FarmFieldVRDefaultsView_Row_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IFieldRepository fieldRepository, FieldVRDefaultsView_TabNavigator fieldVRDefaultsViewTabNavigator)
        {
            _fieldVRDefaultsViewTabNavigator = fieldVRDefaultsViewTabNavigator;
            App = app;
            this._clientDeviceUser = clientDeviceUser;
            _fieldRepository = fieldRepository;
        }

        /// <summary>
        /// Rereads the field and rebuilds the whole row from storage. SetField must have been
        /// called first, because it uses the field and farm stored there.
        /// </summary>
        public void Reload()
        {
            field.Reload();
            SetField(farm, field);
        }

        /// <summary>
        /// Fills the backing fields directly and raises notifications by hand, because going
        /// through the setters would reload the records and save them. FieldName uses its setter
        /// because that setter does not save.
        /// </summary>
        public void SetField(Farm_Desktop farm, CropRecordsClientDB.Field field)
        {
            this.field = field;
            this.farm = farm;
            this.fieldID = field.FieldID;

            this.landForms = field.LandForms;
            this.RaisePropertyChanged(nameof(LandForms));

            this.dbinfo = App.NavigationState.dbinfo;
            this.FieldName = field.FieldName;
            this.fieldVRDefault = FieldManager.FieldVRDefault(field);
            this.fieldAbbrev = fieldVRDefault.FieldAbbrev;
            this.RaisePropertyChanged(nameof(FieldAbbrev));
            var prescription = IFieldVRDefault_Manager.GetPrescriptionData(fieldVRDefault);
            // When the prescription is not version 1, the zone acre texts keep their previous
            // values, which are empty strings on a new row.
            if (prescription is VariableRatePrescription_Data_V1)
            {
                var pv1 = (VariableRatePrescription_Data_V1)prescription;
                // Reads ten slots from ZoneAcres, so the array must have at least ten entries.
                acresZone1 = pv1.ZoneAcres[0].ToString();
                acresZone2 = pv1.ZoneAcres[1].ToString();
                acresZone3 = pv1.ZoneAcres[2].ToString();
                acresZone4 = pv1.ZoneAcres[3].ToString();
                acresZone5 = pv1.ZoneAcres[4].ToString();
                acresZone6 = pv1.ZoneAcres[5].ToString();
                acresZone7 = pv1.ZoneAcres[6].ToString();
                acresZone8 = pv1.ZoneAcres[7].ToString();
                acresZone9 = pv1.ZoneAcres[8].ToString();
                acresZone10 = pv1.ZoneAcres[9].ToString();
                this.RaisePropertyChanged(nameof(AcresZone1));
                this.RaisePropertyChanged(nameof(AcresZone2));
                this.RaisePropertyChanged(nameof(AcresZone3));
                this.RaisePropertyChanged(nameof(AcresZone4));
                this.RaisePropertyChanged(nameof(AcresZone5));
                this.RaisePropertyChanged(nameof(AcresZone6));
                this.RaisePropertyChanged(nameof(AcresZone7));
                this.RaisePropertyChanged(nameof(AcresZone8));
                this.RaisePropertyChanged(nameof(AcresZone9));
                this.RaisePropertyChanged(nameof(AcresZone10));
            }
        }

        #region ViewFieldVRDefaultsCommand
        private ICommand viewFieldVRDefaultsCommand;

        public ICommand ViewFieldVRDefaultsCommand
        {
            get
            {
                // The command is created on first access and then reused.
                return viewFieldVRDefaultsCommand ?? (viewFieldVRDefaultsCommand = new DelegateCommand(ViewFieldVRDefaultsAction));
            }
        }

        /// <summary>
        /// Does nothing unless the row has a TabbedView, which SetFarm copies from the list view
        /// model before calling SetField.
        /// </summary>
        private void ViewFieldVRDefaultsAction()
        {
            if (TabbedView != null)
            {
                 _fieldVRDefaultsViewTabNavigator.DisplayFieldVRDefaultsView(TabbedView, farm, field, false , null);
            }
        }
        #endregion ViewFieldVRDefaultsCommand

        public override void Dispose()
        {
            base.Dispose();
        }

    }

    /// <summary>
    /// List view model for one farm's VR defaults. It owns the rows and keeps them in step with VR
    /// default update events.
    /// </summary>
    [SRDITransient]
    public class FarmFieldVRDefaultsView_ViewModel : ViewModelBase
    {
        #region ViewModel properties
        /// <summary>
        /// Bound row collection. It is cleared and refilled by SetFarm and cleared on Dispose.
        /// </summary>
        public BindingList<FarmFieldVRDefaultsView_Row_ViewModel> Fields { get; set; } = new BindingList<FarmFieldVRDefaultsView_Row_ViewModel>();
        #endregion ViewModel properties

        #region Fields
        private Farm_Desktop farm;
        private ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;
        #endregion Fields

        public override Type WPFViewType()
        {
            return typeof(FarmFieldVRDefaultsView);
        }

        public FarmFieldVRDefaultsView_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.App = app;
            this._clientDeviceUser = clientDeviceUser;
            this._serviceProvider = serviceProvider;
        }


        /// <summary>
        /// Clears any rows left from a previous farm, then adds a row for each field whose farm
        /// field setting is active. Inactive fields get no row. TabbedView should be set before
        /// this is called, because each row copies it.
        /// </summary>
        public void SetFarm(Farm_Desktop farm)
        {
            this.farm = farm;
            HeaderText = farm.FarmName + " VR Defaults";

            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Fields);

            foreach (CropRecordsClientDB.Field field in farm.Fields())
            {
                if (Farm_Manager.FarmFieldSetting(farm, field.FieldID).Active)
                {
                    // Each row is requested from the service provider so that its constructor
                    // dependencies are filled in.
                    var newFarmSeasonRow = _serviceProvider.GetRequiredService<FarmFieldVRDefaultsView_Row_ViewModel>();
                    newFarmSeasonRow.TabbedView = this.TabbedView;
                    newFarmSeasonRow.SetField(farm, field);
                    this.Fields.Add(newFarmSeasonRow);
                }
            }
        }
        /// <summary>
        /// The guard prevents a second registration when events are already subscribed. The weak
        /// event manager lets this view model be collected even while the notification source still
        /// exists.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FieldVRDefault_EventArgs>.AddHandler(App.crNotificationSource, "FieldVRDefault_Event", On_FieldVRDefault_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FieldVRDefault_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldVRDefault_Event", On_FieldVRDefault_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Create and Destroy events are ignored, so rows are never added or removed here. Only
        /// Update events refresh the rows for the affected field.
        /// </summary>
        public void On_FieldVRDefault_Event(object Source, FieldVRDefault_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Destroy) { }
            else if (args.EventTypeVerb == CREventTypeVerb.Create) { }
            else if (args.EventTypeVerb == CREventTypeVerb.Update) //Update of existing
            {
                UpdateMatchingFields(args.FieldID);
            }
        }

        /// <summary>
        /// Reloads every row whose FieldID matches. If no row matches, for example because the
        /// field is inactive, nothing happens.
        /// </summary>
        private void UpdateMatchingFields(Guid fieldID)
        {
            foreach (var existingFarmFieldRow in this.Fields)
            {
                if (existingFarmFieldRow.FieldID == fieldID)
                {
                    existingFarmFieldRow.Reload();
                }
            }
        }

        #region Command AutoCreateAbbreviationsCommand
        private ICommand autoCreateAbbreviationsCommand;

        public ICommand AutoCreateAbbreviationsCommand
        {
            get
            {
                return autoCreateAbbreviationsCommand ?? (autoCreateAbbreviationsCommand = new DelegateCommand(AutoCreateAbbreviationsAction));
            }
        }

        /// <summary>
        /// Fills in only the empty abbreviations. Each new one is the field's file sync directory
        /// name, trimmed and with all spaces removed, so " North 40 " becomes "North40". Assigning
        /// it through the row's setter saves it to that field's VR default.
        /// </summary>
        private void AutoCreateAbbreviationsAction()
        {
            foreach (var field in this.Fields)
            {
                if (field.FieldAbbrev == "")
                {
                    var obj = new CropRecordsClientDB.Field(farm.DBInfo, field.FieldID);
                    string newAbbrev = obj.FileSyncDirectoryName.Trim().Replace(" ", "");
                    field.FieldAbbrev = newAbbrev;
                }
            }

        }
        #endregion Command AutoCreateAbbreviationsCommand

        /// <summary>
        /// Clears the rows before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Fields);

            base.Dispose();
        }
    }
}
