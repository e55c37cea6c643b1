/*
 * Backs one report row. It keeps five detection-type checkbox states, toggles for row visibility
 * and notes, and a notes sub-view-model, and it forwards PDF generation to the Data map view
 * model. Each checkbox setter raises its own plain event before the property-change notification,
 * so listeners run before bindings are told. GeneratePDF turns the checked boxes into
 * detection-type keys and passes them, with the selected note's text, to Data.GeneratePDF, so Data
 * and NotesViewModel must be set before it is called.
 */
using System.Windows.Input;
using CropRecordsPCL.Models;
using CropRecordsPCL.Services;
using CropRecordsPCL.Sync;
using CropRecordsPCL.ElnoRex;
using CropRecordsWPF;
using DalbeZo.Views.ElnoRex.ElnoRexComponents;


namespace DalbeZo.Views.ElnoRex;
public class ElnoRexReportMapRowViewModel : ViewModelBase
{
    private string _notes = string.Empty;
    private bool _isToggled;
    private bool _vegetationIsChecked;
    private bool _cropIsChecked;
    private bool _weedsIsChecked;
    private bool _plantsPerSqFtIsChecked;
    private bool _plantsPerAcreIsChecked;
    private bool _showNotes;
    private ElnoRexReportEditNotesViewModel _notesViewModel = null!;

    /// <summary>
    /// Handlers receive no arguments, so they must read the matching IsChecked property to learn
    /// the new value.
    /// </summary>
    public delegate void CheckBoxValueChangedHandler();
    public event CheckBoxValueChangedHandler VegetationCheckBoxValueChanged = null!;
    public event CheckBoxValueChangedHandler CropCheckBoxValueChanged = null!;
    public event CheckBoxValueChangedHandler WeedsCheckBoxValueChanged = null!;
    public event CheckBoxValueChangedHandler PlantsPerSqftCheckBoxValueChanged = null!;
    public event CheckBoxValueChangedHandler PlantsPerAcreCheckBoxValueChanged = null!;
    public ElnoRexReportEditNotesViewModel NotesViewModel
    {
        get => _notesViewModel;
        set
        {
            if (_notesViewModel != value)
            {
                _notesViewModel = value;
                RaisePropertyChanged(nameof(NotesViewModel));
            }
        }
    }

    /// <summary>
    /// Flipped by ToggleVisibleCommand. This setter and ShowNotes notify even when the value does
    /// not change.
    /// </summary>
    public bool IsToggled
    {
        get => _isToggled;
        set
        {
            _isToggled = value;
            RaisePropertyChanged(nameof(IsToggled));
        }
    }

    public bool ShowNotes
    {
        get => _showNotes;
        set
        {
            _showNotes = value;
            RaisePropertyChanged(nameof(ShowNotes));
        }
    }
    /// <summary>
    /// The event fires on every assignment, including ones that leave the value unchanged.
    /// </summary>
    public bool VegetationIsChecked
    {
        get => _vegetationIsChecked;
        set
        {
            _vegetationIsChecked = value;
            VegetationCheckBoxValueChanged?.Invoke();
            RaisePropertyChanged(nameof(VegetationIsChecked));
        }
    }

    public bool CropIsChecked
    {
        get => _cropIsChecked;
        set
        {
            _cropIsChecked = value;
            CropCheckBoxValueChanged?.Invoke();
            RaisePropertyChanged(nameof(CropIsChecked));
        }
    }

    public bool WeedsIsChecked
    {
        get => _weedsIsChecked;
        set
        {
            _weedsIsChecked = value;
            WeedsCheckBoxValueChanged?.Invoke();
            RaisePropertyChanged(nameof(WeedsIsChecked));
        }
    }

    public bool PlantsPerSqFtIsChecked
    {
        get => _plantsPerSqFtIsChecked;
        set
        {
            _plantsPerSqFtIsChecked = value;
            PlantsPerSqftCheckBoxValueChanged?.Invoke();
            RaisePropertyChanged(nameof(PlantsPerSqFtIsChecked));
        }
    }

    public bool PlantsPerAcreIsChecked
    {
        get => _plantsPerAcreIsChecked;
        set
        {
            _plantsPerAcreIsChecked = value;
            PlantsPerAcreCheckBoxValueChanged?.Invoke();
            RaisePropertyChanged(nameof(PlantsPerAcreIsChecked));
        }
    }

    /// <summary>
    /// Keys are added in a fixed order (vegetation, weeds, crop, plantsperf, plantspera), whatever
    /// order the boxes were ticked in. For example, Weeds and Vegetation checked gives
    /// ["vegetation", "weeds"]. If nothing is checked, an empty list is passed on.
    /// </summary>
    public async Task<string> GeneratePDF(string farmName)
    {
        // get checkbox value
        var detectionTypes = new List<string>();

        if(VegetationIsChecked)
        {
            detectionTypes.Add("vegetation");
        }

        if(WeedsIsChecked)
        {
            detectionTypes.Add("weeds");
        }

        if(CropIsChecked)
        {
            detectionTypes.Add("crop");
        }

        if(PlantsPerSqFtIsChecked)
        {
            detectionTypes.Add("plantsperf");
        }

        if(PlantsPerAcreIsChecked)
        {
            detectionTypes.Add("plantspera");
        }

        // Requires NotesViewModel.SelectedNote to be set; its NoteText is sent as the notes
        // argument.
        return (await Data.GeneratePDF(farmName, detectionTypes, NotesViewModel.SelectedNote.NoteText));

    }

    /// <summary>
    /// Map view model assigned by the owner; GeneratePDF delegates to it.
    /// </summary>
    public ElnoRexMapViewModel Data { get; set; }

    private ICommand _toggleVisibleCommand;
    private ICommand _toggleNotesCommand;

    public ICommand ToggleVisibleCommand
    {
        get
        {
            // Created on the first read and reused after that, as is the notes command below.
            return _toggleVisibleCommand ??= new DelegateCommand(() => IsToggled = !IsToggled);
        }
    }

    public ICommand ToggleNotesCommand
    {
        get
        {
            return _toggleNotesCommand ??= new DelegateCommand(() => ShowNotes = !ShowNotes);
        }
    }
}
