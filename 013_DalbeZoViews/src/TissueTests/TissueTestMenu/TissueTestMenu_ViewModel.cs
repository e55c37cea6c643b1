/*
 * Backs the tissue-test menu, whose commands each open a different tissue-test tab through one of
 * the navigators injected in the constructor. SetField must run first: it stores the app, the
 * user, the farm and an optional field, sets the header and fills Fields with one entry per farm
 * field. ChooseFieldCommand then replaces the current field with the chosen entry. Each command
 * passes its navigator the farm, the current field or only the tabbed view.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.TissueTests.TissueTestImportWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.TissueTests.TissueTestMenu;

[SRDITransient]
public class TissueTestMenu_ViewModel : ViewModelBase
{
    /// <summary>
    /// The constructor takes eight navigators and stores each one unchanged; each command calls one
    /// of them.
    /// </summary>
    private readonly TissueTestImportAndEditId_TabNavigator _tissueTestImportAndEditIdTabNavigator;
    private readonly TissueTestImportView_TabNavigator _tissueTestImportViewTabNavigator;
    private readonly TissueTestPrintReportView_TabNavigator _tissueTestPrintReportViewTabNavigator;
    private readonly TissueTestSampleIDEditorView_TabNavigator _tissueTestSampleIDEditorViewTabNavigator;
    private readonly TissueTestSampleIDPrintView_TabNavigator _tissueTestSampleIDPrintViewTabNavigator;
    private readonly TissueTestSampleIDSearchScreen_TabNavigator _tissueTestSampleIDSearchScreenTabNavigator;
    private readonly TissueTestsEditorView_TabNavigator _tissueTestsEditorViewTabNavigator;
    private readonly TissueTestsExportView_TabNavigator _tissueTestsExportViewTabNavigator;
    private Farm_Desktop farm;
    private string farmName = "";
    /// <summary>
    /// The current field: null until SetField receives a field or an entry is chosen. The editor
    /// and sample-ID editor commands read it.
    /// </summary>
    private Field _field;
    private string fieldName = "";
    private ClientDeviceUser clientDeviceUser;

    public TissueTestMenu_ViewModel(TissueTestImportAndEditId_TabNavigator tissueTestImportAndEditIdTabNavigator,
        TissueTestImportView_TabNavigator tissueTestImportViewTabNavigator,
        TissueTestPrintReportView_TabNavigator tissueTestPrintReportViewTabNavigator,
        TissueTestSampleIDEditorView_TabNavigator tissueTestSampleIDEditorViewTabNavigator,
        TissueTestSampleIDPrintView_TabNavigator tissueTestSampleIDPrintViewTabNavigator,
        TissueTestSampleIDSearchScreen_TabNavigator tissueTestSampleIDSearchScreenTabNavigator,
        TissueTestsEditorView_TabNavigator tissueTestsEditorViewTabNavigator,
        TissueTestsExportView_TabNavigator tissueTestsExportViewTabNavigator)
    {
        _tissueTestImportAndEditIdTabNavigator = tissueTestImportAndEditIdTabNavigator;
        _tissueTestImportViewTabNavigator = tissueTestImportViewTabNavigator;
        _tissueTestPrintReportViewTabNavigator = tissueTestPrintReportViewTabNavigator;
        _tissueTestSampleIDEditorViewTabNavigator = tissueTestSampleIDEditorViewTabNavigator;
        _tissueTestSampleIDPrintViewTabNavigator = tissueTestSampleIDPrintViewTabNavigator;
        _tissueTestSampleIDSearchScreenTabNavigator = tissueTestSampleIDSearchScreenTabNavigator;
        _tissueTestsEditorViewTabNavigator = tissueTestsEditorViewTabNavigator;
        _tissueTestsExportViewTabNavigator = tissueTestsExportViewTabNavigator;
    }

    public override Type WPFViewType()
    {
        return typeof(TissueTestMenu_View);
    }

    public string FarmName
    {
        get => farmName;
        set
        {
            farmName = value;
            RaisePropertyChanged(nameof(FarmName));
        }
    }

    public string FieldName
    {
        get => fieldName;
        set
        {
            fieldName = value;
            RaisePropertyChanged(nameof(FieldName));
        }
    }

    /// <summary>
    /// Computed from _field, so SetField and ChooseFieldCommand raise its change notice by hand.
    /// </summary>
    public bool FieldSelected => _field != null;
    /// <summary>
    /// Refilled by SetField from the farm's fields. Each entry holds only a name and an ID, and
    /// choosing one loads a Field from that ID.
    /// </summary>
    public BindingList<UnLinkedComboBoxTextAndIDViewModel> Fields { get; set; } = new();

    public void SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Field field)
    {
        App = app;
        this.clientDeviceUser = clientDeviceUser;
        this.farm = farm;
        _field = field;

        // The header names the field when one is given; for example, a field named North gives
        // "Tissue Tests North".
        if (_field is not null)
            HeaderText = "Tissue Tests " + _field.FieldName;
        else
            HeaderText = "Tissue Tests";

        GetFields();
        RaisePropertyChanged(nameof(FieldSelected));
    }

    private void GetFields()
    {
        // Cleared first so that repeated SetField calls do not duplicate the list.
        ViewModelBase_Manager.ClearBindingList(Fields);
        foreach (var field in farm.Fields())
        {
            var newField = new UnLinkedComboBoxTextAndIDViewModel(field.FieldName, field.FieldID);
            Fields.Add(newField);
        }
    }

    public ICommand TissueTestsEditorCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // This command opens the editor only when the current field has at least one
                // report date; when the count is zero it shows a warning box instead.
                if (FieldManager.GetTissueTestReportDates(_field).Count > 0)
                    _tissueTestsEditorViewTabNavigator.DisplayTissueTestsEditorView(TabbedView, farm.FarmID, _field.FieldID);
                else
                    MessageBox.Show("There are no tissue tests for this farm and field", "Tissue Tests",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
            });
        }
    }

    public ICommand TissueTestsImportCommand
    {
        // Passes only the tabbed view; no farm or field is handed over.
        get { return new DelegateCommand(() => { _tissueTestImportViewTabNavigator.DisplayTissueTestImportView(TabbedView); }); }
    }

    public ICommand TissueTestsImportAndEditIDCommand
    {
        // Opens the combined import and sample-ID tab for the current farm; the field is chosen
        // inside that tab rather than taken from this menu.
        get { return new DelegateCommand(() => { _tissueTestImportAndEditIdTabNavigator.DisplayTissueTestImportAndEditIdView(TabbedView, farm); }); }
    }

    public ICommand SampleIDSearchCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Sample-ID search and sample-ID printing receive only the tabbed view.
                _tissueTestSampleIDSearchScreenTabNavigator.DisplayTissueTestSampleIDSearchScreen(TabbedView);
            });
        }
    }

    public ICommand TissueTestsReportsCommand
    {
        // Reports and export receive the farm but not the selected field.
        get { return new DelegateCommand(() => { _tissueTestPrintReportViewTabNavigator.DisplayTissueTestPrintReportView(TabbedView, farm); }); }
    }

    public ICommand TissueTestsExportCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                _tissueTestsExportViewTabNavigator.DisplayTissueTestsExportView(TabbedView, farm);
            });
        }
    }

    public ICommand SampleIDsEditorCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Apart from the editor command, this is the only command that passes the selected
                // field, which is null if none was chosen.
                _tissueTestSampleIDEditorViewTabNavigator.DisplayTissueTestSampleIDEditorView(TabbedView, _field);
            });
        }
    }

    public ICommand SampleIDPrintCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                _tissueTestSampleIDPrintViewTabNavigator.DisplayTissueTestSampleIDPrintView(TabbedView);
            });
        }
    }

    public override void SubscribeEvents()
    {
        var x = SubscribedToEvents;
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        var x = SubscribedToEvents;

        base.UnsubscribeEvents();
    }

    /// <summary>
    /// Unlike SetField, choosing a field here updates FieldName but leaves HeaderText unchanged.
    /// </summary>
    public RelayCommand<ViewModelBaseWPF> ChooseFieldCommand
    {
        get
        {
            return new RelayCommand<ViewModelBaseWPF>(
                async fieldvm =>
                {
                    // A null entry, or an entry of another type, is ignored and the current field
                    // stays.
                    if (fieldvm is not null)
                        if (fieldvm is UnLinkedComboBoxTextAndIDViewModel unLinkedComboBoxTextAndIDViewModel)
                        {
                            // The Field is loaded from the farm's DBInfo and the entry's ID, and
                            // FieldName then reads the name from this new object.
                            var @field = new Field(farm.DBInfo, unLinkedComboBoxTextAndIDViewModel.ID);
                            _field = @field;
                            FieldName = _field.FieldName;
                            RaisePropertyChanged(nameof(FieldSelected));
                        }
                });
        }
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
