/*
 * Backs a tab that pairs a tissue-test import with sample-ID editing for one chosen field. SetApp
 * must run first: it stores the app, the import view model and the farm, resolves a sample-ID
 * editor from the service provider and fills Fields with one name-and-ID entry per farm field.
 * When the user picks an entry, ChooseFieldCommand loads that Field and the SelectedField setter
 * passes it on to the editor. This view model re-exposes the editor's SampleNameViewModels list
 * for display.
 */
using System;
using System.ComponentModel;
using DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDEditorWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.TissueTests.TissueTestImportWPF;

[SRDITransient]
public class TissueTestImportAndEditSampleIdViewModel : ViewModelBase
{
    /// <summary>
    /// Service provider used in SetApp to resolve the sample-ID editor.
    /// </summary>
    private IServiceProvider ecb;
    private BindingList<UnLinkedComboBoxTextAndIDViewModel> _fields;
    private Field _selectedField;
    /// <summary>
    /// Farm whose fields fill the combo list and whose DBInfo is used to load the chosen Field.
    /// </summary>
    private Farm_Desktop Farm;

    public TissueTestImportAndEditSampleIdViewModel(IServiceProvider serviceProvider)
    {
        ecb = serviceProvider;
        _fields = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
    }

    public BindingList<UnLinkedComboBoxTextAndIDViewModel> Fields
    {
        get => _fields;
        set
        {
            _fields = value;
            RaisePropertyChanged(nameof(Fields));
        }
    }

    public TissueTestImport_ViewModel ImportViewModel { get; set; }
    public TissueTestSampleIDEditor_ViewModel EditIdViewModel { get; set; }

    public Field SelectedField
    {
        get => _selectedField;
        set
        {
            _selectedField = value;
            RaisePropertyChanged(nameof(SelectedField));
            // Precondition: SetApp must already have run, since EditIdViewModel is only assigned
            // there; otherwise this line throws a NullReferenceException.
            EditIdViewModel.SetField(App, _selectedField);
            // The editor's rows are shown through this view, not its own, so it is subscribed here
            // once SetField has given it the app; added sample IDs then reach its list.
            EditIdViewModel.SubscribeEvents();
        }
    }

    /// <summary>
    /// Computed, so it raises no change notice of its own; ChooseFieldCommand raises FieldSelected
    /// by hand after setting the field.
    /// </summary>
    public bool FieldSelected => _selectedField is not null;
    public string FieldName => _selectedField?.FieldName ?? string.Empty;
    /// <summary>
    /// Read through EditIdViewModel on each access, so it throws before SetApp has resolved the
    /// editor.
    /// </summary>
    public BindingList<TissueTestSampleIDEditor_SampleName_ViewModel> SampleNameViewModels => EditIdViewModel.SampleNameViewModels;

    public void SetApp(CropRecordsApp app, TissueTestImport_ViewModel importViewModel, Farm_Desktop farm)
    {
        App = app;
        ImportViewModel = importViewModel;
        EditIdViewModel = ecb.GetRequiredService<TissueTestSampleIDEditor_ViewModel>();
        Farm = farm;
        // The header text is copied once, so later changes to the import view model's header are
        // not followed.
        HeaderText = ImportViewModel.HeaderText;
        GetFields();
    }

    public override Type WPFViewType()
    {
        return typeof(TissueTestImportAndEditSampleId_View);
    }

    private void GetFields()
    {
        // Cleared first so that calling SetApp again does not duplicate the entries.
        ViewModelBase_Manager.ClearBindingList(Fields);
        foreach (var field in Farm.Fields())
        {
            var newField = new UnLinkedComboBoxTextAndIDViewModel(field.FieldName, field.FieldID);
            Fields.Add(newField);
        }
    }

    /// <summary>
    /// A new command object is built on every get.
    /// </summary>
    public RelayCommand<ViewModelBaseWPF> ChooseFieldCommand
    {
        get
        {
            return new RelayCommand<ViewModelBaseWPF>(
                async fieldvm =>
                {
                    // A null entry, or an entry of another type, is ignored and the previous
                    // selection stays.
                    if (fieldvm is not null)
                        if (fieldvm is UnLinkedComboBoxTextAndIDViewModel unLinkedComboBoxTextAndIDViewModel)
                        {
                            // A new Field is loaded from the farm's DBInfo and the entry's ID
                            // instead of reusing an object from Farm.Fields().
                            var @field = new Field(Farm.DBInfo, unLinkedComboBoxTextAndIDViewModel.ID);
                            SelectedField = @field;
                            RaisePropertyChanged(nameof(FieldSelected));
                        }
                });
        }
    }
}
