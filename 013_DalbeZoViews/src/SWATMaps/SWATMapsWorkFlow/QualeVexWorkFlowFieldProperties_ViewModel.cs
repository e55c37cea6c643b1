/*
 * View model for one step of a SWAT maps workflow. It shows a field's hydrology settings and one
 * crop planting's hydrology settings, and writes each edit straight back to those model objects.
 * Load keeps the workflow state and status updater. SetField must then run before any
 * field-hydrology property is set, because it supplies the objects those setters reload and save.
 * SetField copies stored values into backing fields, raises change notifications, and fills the
 * cropping-system, surface-management and condition option lists from the curve-number model. Drag
 * handling accepts a single .shp file onto an enabled, visible text box and passes it to an
 * overridable hook.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.FieldFileSelector;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.WaterModel;
using CropRecordsPCL.WaterModel.CurveNumber;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;


/// <summary>
/// Accepts drops through IDropTarget: DragOver sets the allowed effect, and Drop forwards accepted
/// data to DragDropOccurred.
/// </summary>
[SRDITransient]
public class QualeVexWorkFlowFieldProperties_ViewModel : SWATMapsWorkFlowBase, IDropTarget
{
    /// <summary>
    /// The values set here are only starting values. SetField overwrites most of them from the
    /// stored hydrology records. StreamlinesNumberZonesToDemote and WarnMe keep these defaults,
    /// because nothing else here writes them. The three option lists start empty so that the
    /// load-once helpers fill them on the first SetField. The crop seed type list is taken from
    /// CropTypesLoader's crop names once, at construction.
    /// </summary>
    public QualeVexWorkFlowFieldProperties_ViewModel(ILogger<QualeVexWorkFlowFieldProperties_ViewModel> logger,
        CurveNumberModel curveNumberModel)
    {
        ego = curveNumberModel;
        CroppingSystems = new BindingList<UnLinkedComboBoxTextViewModel>();
        SurfaceManagements = new BindingList<UnLinkedComboBoxTextViewModel>();
        HydrologicConditions = new BindingList<UnLinkedComboBoxTextViewModel>();

        _warnMe = true;
        _flowAccumulationMainMinimumPixelCount = 300;
        _croppingSystem = "";
        _surfaceManagement = "";
        _hydrologicCondition = "";
        _calculateTexturesUsingSaxton = true;
        _incorporateTemporalDepressions = true;
        _reintroduceStreamLines = true;
        _publishStandardGrid = true;
        _evaporationTemporalDepressionFactor = 1.0;
        _infiltrationTemporalDepressionFactor = 0.1;
        _reintroduceStreamLinesPixelBuffer = 5;
        _streamlinesNumberZonesToDemote = 2;
        _cropSeedTypes = CropTypesLoader.CropTypes.Select(c => c.Crop).ToList();
    }

    public BindingList<UnLinkedComboBoxTextViewModel> CroppingSystems { get; }
    public BindingList<UnLinkedComboBoxTextViewModel> SurfaceManagements { get; }
    public BindingList<UnLinkedComboBoxTextViewModel> HydrologicConditions { get; }

    /// <summary>
    /// Only stores the references. No property reads _state or _statusUpdater, so calling Load has
    /// no effect on the bound values.
    /// </summary>
    public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
    {
        _state = state;
        _statusUpdater = statusUpdater;
    }

    /// <summary>
    /// Most values are written to backing fields and announced with RaisePropertyChanged instead of
    /// going through the public setters. Those setters reload the model and may save, so this keeps
    /// a load from writing back values it has just read. CropYear, CropAndVarietyPlanted and
    /// CropPlantingDescription use their setters, which only notify. The three list selections also
    /// use their setters, so a blank stored choice is replaced by a default and saved.
    /// </summary>
    public void SetField(Farm_Desktop farm, Field field, ICropPlanting cropPlanting, ICropPlantingHydrology? cropPlantingHydrology,
        IFieldHydrology fieldHydrology, IFileSyncTopic gkFieldTopic, string gkFieldFolderPath)
    {
        // All the assignments run inside one RunOnUIThread callback, including the BindingList
        // changes made by SetCropPlantingHydrology.
        RunOnUIThread(() =>
        {
            _farm = farm;
            _field = field;
            _fieldHydrology = fieldHydrology;
            _cropPlanting = cropPlanting;
            _cropPlantingHydrology = cropPlantingHydrology;

            _ze = _fieldHydrology.Ze;
            RaisePropertyChanged("Ze");

            // A missing irrigation method becomes "Rainfed" on the model object. No Save is called
            // at this point.
            if(_fieldHydrology.IrrigationMethod is null)
            {
                _fieldHydrology.IrrigationMethod = "Rainfed";
            }
            _irrigationMethod = _fieldHydrology.IrrigationMethod;
            RaisePropertyChanged("IrrigationMethod");
            _bulkDensity = _fieldHydrology.BulkDensity;
            RaisePropertyChanged("BulkDensity");

            _calculateTexturesUsingSaxton = _fieldHydrology.CalculateTexturesUsingSaxton;
            RaisePropertyChanged("CalculateTexturesUsingSaxton");

            _reintroduceStreamLines = _fieldHydrology.ReintroduceStreamLines;
            RaisePropertyChanged("ReintroduceStreamLines");

            _reintroduceStreamLinesPixelBuffer = _fieldHydrology.ReintroduceStreamLinesPixelBuffer;
            RaisePropertyChanged("ReintroduceStreamLinesPixelBuffer");

            _sprinklerRate = 5.6; // Default value for sprinkler rate always 5.6 mm/hr
            RaisePropertyChanged("SprinklerRate");

            CropYear = _cropPlanting.CropYear;

            CropAndVarietyPlanted = _cropPlanting.CropsAndVarietiesPlantedString();
            // An empty description gives an empty string. Otherwise the text is wrapped with the
            // acreage, so a description of "East block" with 40 acres shows as "(East block
            // 40ac)".
            CropPlantingDescription = _cropPlanting.PlantingDescription == ""
                ? ""
                : $"({_cropPlanting.PlantingDescription} {_cropPlanting.Acres.ToString()}ac)";

            // Passes the possibly null planting hydrology along. SetCropPlantingHydrology
            // dereferences it straight away, so a null here throws.
            SetCropPlantingHydrology(_cropPlantingHydrology);

            _incorporateTemporalDepressions = _fieldHydrology.IncorporateTemporalDepressions;
            RaisePropertyChanged("IncorporateTemporalDepressions");
            _evaporationTemporalDepressionFactor = _fieldHydrology.TemporalDepressionEvaporationFactor;
            RaisePropertyChanged("EvaporationTemporalDepressionFactor");
            _infiltrationTemporalDepressionFactor = _fieldHydrology.TemporalDepressionInfiltrationFactor;
            RaisePropertyChanged("InfiltrationTemporalDepressionFactor");
            _trackSoilMoisture = _fieldHydrology.TrackSoilMoisture;
            RaisePropertyChanged("TrackSoilMoisture");
            _publishTrackedSoilMoisture = _fieldHydrology.PublishTrackedSoilMoisture;
            RaisePropertyChanged("PublishTrackedSoilMoisture");
            _publishStandardGrid = _fieldHydrology.PublishStandardGrid;
            RaisePropertyChanged("PublishStandardGrid");
            _flowAccumulationMainMinimumPixelCount = _fieldHydrology.FlowAccumulationMainMinimumPixelCount;
            RaisePropertyChanged("FlowAccumulationMainMinimumPixelCount");
            new CropRecordsPCL.GIS.SurferGrid.Grid();
        });
    }

    /// <summary>
    /// The cropping-system choices do not depend on the planting, so the list is filled on the
    /// first call and left alone later. Refilling it would add duplicate entries.
    /// </summary>
    private void LoadCroppingSystemsOnce()
    {
        if (CroppingSystems.Any())
        {
            return;
        }

        foreach (string s in ego.CroppingSystems())
        {
            CroppingSystems.Add(new UnLinkedComboBoxTextViewModel(s));
        }
    }

    /// <summary>
    /// Surface-management choices depend on the cropping system, so this method clears and refills
    /// the list every time. Example: changing from system A to system B replaces A's entries with
    /// B's.
    /// </summary>
    private void LoadSurfaceManagements(string croppingSystem)
    {
        ViewModelBase_Manager.ClearBindingList(SurfaceManagements);
        foreach (string s in ego.SurfaceManagements(croppingSystem))
        {
            SurfaceManagements.Add(new UnLinkedComboBoxTextViewModel(s));
        }
    }

    /// <summary>
    /// Like the cropping-system list, the condition choices are fixed. They are loaded only when
    /// the list is empty, so repeated SetField calls do not add duplicates.
    /// </summary>
    private void LoadHydrologicalConditionsOnce()
    {
        if (HydrologicConditions.Any())
        {
            return;
        }

        foreach (string s in ego.HydrologicalConditions())
        {
            HydrologicConditions.Add(new UnLinkedComboBoxTextViewModel(s));
        }
    }

    /// <summary>
    /// The caller must pass a non-null hydrology record; the null-forgiving dereference throws
    /// otherwise. Most values go into backing fields to avoid reload-and-save round trips.
    /// </summary>
    private void SetCropPlantingHydrology(ICropPlantingHydrology? cropPlantingHydrology)
    {
        _cropSeedType = cropPlantingHydrology!.CropSeedType;
        RaisePropertyChanged("CropSeedType");

        // Writes the backing field directly, which skips the private MaxRootingDepth setter. That
        // means there is no rounding to one decimal, and the root depth loaded below is not
        // clamped to this maximum.
        _maxRootingDepth = CropTypesLoader.GetMaxRootDepth(CropSeedType);
        RaisePropertyChanged("MaxRootingDepth");

        _cropSeedDate = cropPlantingHydrology.CropSeedDate;
        RaisePropertyChanged("CropSeedDate");

        _etcPM = cropPlantingHydrology.EtcPM;
        RaisePropertyChanged("EtcPM");
        _dei = cropPlantingHydrology.Dei;
        RaisePropertyChanged("Dei");
        _ds = cropPlantingHydrology.DS;
        RaisePropertyChanged("DS");
        _vmc = cropPlantingHydrology.VMC;
        RaisePropertyChanged("VMC");
        _currentSoilMoistureGuessFraction = cropPlantingHydrology.CurrentSoilMoistureContent_Guess_fraction;
        RaisePropertyChanged("CurrentSoilMoistureGuessFraction");
        _eceAssumed = cropPlantingHydrology.ECe_Assumed_EC_of_soil_water_dS_per_m;
        RaisePropertyChanged("ECeAssumed");
        _eceThreshold = cropPlantingHydrology.ECe_Threshold_dS_per_m;
        RaisePropertyChanged("ECeThreshold");
        _maxTheoreticalYieldCorrespondingToEtc =
            cropPlantingHydrology.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
        RaisePropertyChanged("MaxTheoreticalYieldCorrespondingToEtc");
        _rootZoneDepthOnFirstDay = cropPlantingHydrology.RootZoneDepthOnFirstDay_m;
        RaisePropertyChanged("RootZoneDepthOnFirstDay");
        _supplementaryText = cropPlantingHydrology.MapSupplementaryText;
        RaisePropertyChanged("SupplementaryText");

        // The list is filled before a selection is assigned, so the bound selection has matching
        // choices. A blank stored value picks the model's default, and the setter saves it if it
        // differs from the stored value.
        LoadCroppingSystemsOnce();
        CroppingSystem = string.IsNullOrWhiteSpace(cropPlantingHydrology.CroppingSystem)
            ? ego.GetDefaultCroppingSystem()
            : cropPlantingHydrology.CroppingSystem;

        // This explicit reload is needed. The CroppingSystem setter refills the surface list only
        // when the stored value changes, so a planting that already has a cropping system would
        // otherwise keep the previous planting's choices.
        LoadSurfaceManagements(_croppingSystem);
        // The default surface management is looked up for the selected cropping system. For that
        // reason this step must follow the CroppingSystem assignment above.
        SurfaceManagement = string.IsNullOrWhiteSpace(cropPlantingHydrology.SurfaceManagement)
            ? ego.GetDefaultSurfaceManagement(CroppingSystem)
            : cropPlantingHydrology.SurfaceManagement;

        LoadHydrologicalConditionsOnce();
        HydrologicCondition = string.IsNullOrWhiteSpace(cropPlantingHydrology.HydrologicCondition)
            ? ego.GetDefaultCondition()
            : cropPlantingHydrology.HydrologicCondition;

        _zoneFactor = cropPlantingHydrology.ZoneFactor;
        RaisePropertyChanged("ZoneFactor");

    }

    /// <summary>
    /// A drop is allowed only on a TextBox that is both enabled and visible. Every other target
    /// gets DragDropEffects.None.
    /// </summary>
    public void DragOver(IDropInfo dropInfo)
    {
        if (dropInfo.VisualTarget is not TextBox { IsEnabled: true, IsVisible: true })
        {
            dropInfo.Effects = DragDropEffects.None;
            return;
        }

        // A file-system node qualifies only if it is a file, not a directory, and its extension
        // matches ".shp" case-insensitively. For example, "Field.SHP" gives Copy, while
        // "Field.shx" and folders give None.
        if (dropInfo.Data is FileSystemNode fsn)
        {
            if (!fsn.IsDirectory)
            {
                dropInfo.Effects = Path.GetExtension(fsn.FilePath)?.ToLower().Equals(".shp") == true
                    ? DragDropEffects.Copy
                    : DragDropEffects.None;
            }
            else
            {
                dropInfo.Effects = DragDropEffects.None;
            }
        }
        else if (dropInfo.Data is DataObject dataobject)
        {
            if (dataobject.ContainsFileDropList())
            {
                // The list must hold exactly one path, and that path must end in ".shp". Dragging
                // "a.shp" together with "a.dbf" gives None, because the count is 2.
                IEnumerable<string> dataFileDropList = dataobject.GetFileDropList().Cast<string>();
                dropInfo.Effects = dataFileDropList.Any(item =>
                {
                    string? extension = Path.GetExtension(item);
                    return extension != null && extension.ToLower().Equals(".shp");
                }) && dataFileDropList.Count() == 1
                    ? DragDropEffects.Copy
                    : DragDropEffects.None;
            }
            else
            {
                dropInfo.Effects = DragDropEffects.None;
            }
        }
        else
        {
            dropInfo.Effects = DragDropEffects.None;
        }
    }

    /// <summary>
    /// The target check repeats DragOver's rule. Drop then calls the hook for either a file-system
    /// node or a data object that carries a file drop list, and ignores any other data.
    /// </summary>
    public void Drop(IDropInfo dropInfo)
    {
        if (dropInfo.VisualTarget is not TextBox { IsEnabled: true, IsVisible: true })
            return;

        if (dropInfo.Data is FileSystemNode)
        {
            DragDropOccurred();
        }
        else if (dropInfo.Data is DataObject dataobject)
        {
            if (dataobject.ContainsFileDropList())
            {
                DragDropOccurred();
            }
        }
    }

    /// <summary>
    /// Has an empty body here. Subclasses can override it to act on an accepted drop; the dropped
    /// data is not passed to it.
    /// </summary>
    public virtual void DragDropOccurred()
    {
    }

    /// <summary>
    /// WarnMe, Grid and the progress-bar values are kept only in this view model and raise change
    /// notifications. None of them is written to a hydrology record.
    /// </summary>
    public bool WarnMe
    {
        get => _warnMe;
        set
        {
            _warnMe = value;
            RaisePropertyChanged("WarnMe");
        }
    }

    public SWATMapsWorkFlowGrid? Grid
    {
        get => _grid;
        set
        {
            _grid = value;
            RaisePropertyChanged("Grid");
        }
    }

    public int ProgressBarProgress
    {
        get => _progressBarProgress;
        set
        {
            _progressBarProgress = value;
            RaisePropertyChanged("ProgressBarProgress");
        }
    }

    public int ProgressBarMaximum
    {
        get => _progressBarMaximum;
        set
        {
            _progressBarMaximum = value;
            RaisePropertyChanged("ProgressBarMaximum");
        }
    }


    /// <summary>
    /// This shows the pattern used by most persisted settings. The value is stored locally, the
    /// model is reloaded, and it is saved only when it differs from the reloaded stored value.
    /// Unchanged edits therefore cause no write. _fieldHydrology is set only by SetField, so using
    /// this setter earlier throws.
    /// </summary>
    public double Ze
    {
        get => _ze;
        set
        {
            _ze = value; // update the model
            _fieldHydrology.Reload();
            if (_fieldHydrology.Ze != _ze)
            {
                // update the database
                _fieldHydrology.Ze = _ze;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("Ze");
        }
    }

    /// <summary>
    /// Follows the same reload, compare and save pattern on the field hydrology record. The
    /// comparison is an exact integer comparison.
    /// </summary>
    public int FlowAccumulationMainMinimumPixelCount
    {
        get => _flowAccumulationMainMinimumPixelCount;
        set
        {
            _flowAccumulationMainMinimumPixelCount = value; // update the model
            _fieldHydrology.Reload();
            if (_fieldHydrology.FlowAccumulationMainMinimumPixelCount != _flowAccumulationMainMinimumPixelCount)
            {
                // update the database
                _fieldHydrology.FlowAccumulationMainMinimumPixelCount = _flowAccumulationMainMinimumPixelCount;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("FlowAccumulationMainMinimumPixelCount");
        }
    }

    /// <summary>
    /// The new value is always kept locally. It is persisted only when a planting hydrology record
    /// is loaded and its reloaded value differs.
    /// </summary>
    public string CroppingSystem
    {
        get => _croppingSystem;
        set
        {
            _croppingSystem = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.CroppingSystem != value)
                {
                    // update the database
                    _cropPlantingHydrology.CroppingSystem = value;
                    _cropPlantingHydrology.Save();

                    // After a real change, the surface choices are rebuilt for the new system. A
                    // surface management that is not offered by the new system is cleared through
                    // its setter, which also saves the empty value. An empty selection is left as
                    // it is.
                    LoadSurfaceManagements(_croppingSystem);
                    if (_surfaceManagement != "" &&
                        !SurfaceManagements.Any(t => t.Text == _surfaceManagement))
                    {
                        SurfaceManagement = "";
                    }
                }
            }

            RaisePropertyChanged("CroppingSystem");
        }
    }

    /// <summary>
    /// The command is created once on first access and then reused.
    /// </summary>
    public RelayCommand<ViewModelBaseWPF> ChooseCroppingSystemCommand => _chooseCroppingSystemCommand ??=
        new(ChooseCroppingSystemAction);

    /// <summary>
    /// Ignores null arguments and items that are not UnLinkedComboBoxTextViewModel. A selected
    /// item's Text goes through the CroppingSystem setter, so choosing from the list saves the
    /// value and refreshes the surface choices.
    /// </summary>
    async Task ChooseCroppingSystemAction(ViewModelBaseWPF? croppingSystemVM)
    {
        if (croppingSystemVM is null) return;
        if (croppingSystemVM is not UnLinkedComboBoxTextViewModel) return;

        string croppingSystem = ((UnLinkedComboBoxTextViewModel)croppingSystemVM).Text;
        CroppingSystem = croppingSystem;
    }

    /// <summary>
    /// Reloads and saves the planting hydrology only when the value changed. With no planting
    /// hydrology loaded, the value stays in this view model.
    /// </summary>
    public string SurfaceManagement
    {
        get => _surfaceManagement;
        set
        {
            _surfaceManagement = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.SurfaceManagement != value)
                {
                    // update the database
                    _cropPlantingHydrology.SurfaceManagement = value;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("SurfaceManagement");
        }
    }

    public RelayCommand<ViewModelBaseWPF> ChooseSurfaceManagementCommand => _chooseSurfaceManagementCommand ??=
        new(ChooseSurfaceManagementAction);

    /// <summary>
    /// Same guard as the cropping-system action. Only an UnLinkedComboBoxTextViewModel item's Text
    /// is applied, through the SurfaceManagement setter.
    /// </summary>
    async Task ChooseSurfaceManagementAction(ViewModelBaseWPF? vm)
    {
        if (vm is null) return;
        if (vm is not UnLinkedComboBoxTextViewModel) return;

        string surfaceManagement = ((UnLinkedComboBoxTextViewModel)vm).Text;
        SurfaceManagement = surfaceManagement;
    }

    /// <summary>
    /// Follows the same reload, compare and save pattern as the other planting-hydrology
    /// selections.
    /// </summary>
    public string HydrologicCondition
    {
        get => _hydrologicCondition;
        set
        {
            _hydrologicCondition = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.HydrologicCondition != value)
                {
                    // update the database
                    _cropPlantingHydrology.HydrologicCondition = value;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("HydrologicCondition");
        }
    }

    public RelayCommand<ViewModelBaseWPF> ChooseHydrologicConditionCommand =>
        _chooseHydrologicConditionCommand ??=
            new(ChooseHydrologicConditionAction);

    /// <summary>
    /// Applies the chosen item's Text through the HydrologicCondition setter, which saves it when
    /// it differs. Null and other item types are ignored.
    /// </summary>
    async Task ChooseHydrologicConditionAction(ViewModelBaseWPF? vm)
    {
        if (vm is null) return;
        if (vm is not UnLinkedComboBoxTextViewModel) return;

        string growthStage = ((UnLinkedComboBoxTextViewModel)vm).Text;
        HydrologicCondition = growthStage;
    }


    /// <summary>
    /// CropYear, CropAndVarietyPlanted and CropPlantingDescription are display values taken from
    /// the planting in SetField. Their setters only notify and never save.
    /// </summary>
    public int CropYear
    {
        get => _cropYear;
        set
        {
            _cropYear = value;
            RaisePropertyChanged("CropYear");
        }
    }

    public string CropAndVarietyPlanted
    {
        get => _CropAndVarietyPlanted;
        set
        {
            _CropAndVarietyPlanted = value;
            RaisePropertyChanged("CropAndVarietyPlanted");
        }
    }

    public string CropPlantingDescription
    {
        get => _CropPlantingDescription;
        set
        {
            _CropPlantingDescription = value;
            RaisePropertyChanged("CropPlantingDescription");
        }
    }

    /// <summary>
    /// Saves to the field hydrology record only when the reloaded stored flag differs. Like every
    /// field-hydrology setter, it requires SetField to have run first.
    /// </summary>
    public bool CalculateTexturesUsingSaxton
    {
        get => _calculateTexturesUsingSaxton;
        set
        {
            _calculateTexturesUsingSaxton = value;
            _fieldHydrology.Reload();
            if (_calculateTexturesUsingSaxton != _fieldHydrology.CalculateTexturesUsingSaxton)
            {
                // update the database
                _fieldHydrology.CalculateTexturesUsingSaxton = _calculateTexturesUsingSaxton;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("CalculateTexturesUsingSaxton");
        }
    }

    /// <summary>
    /// Kept only in this view model, and not reset by SetField.
    /// </summary>
    public bool DisplayAdvancedProperties
    {
        get => _displayAdvancedProperties;
        set
        {
            _displayAdvancedProperties = value;
            RaisePropertyChanged("DisplayAdvancedProperties");
        }
    }

    /// <summary>
    /// Follows the same reload-and-save-on-difference pattern on the field hydrology record.
    /// </summary>
    public bool IncorporateTemporalDepressions
    {
        get => _incorporateTemporalDepressions;
        set
        {
            _incorporateTemporalDepressions = value;
            _fieldHydrology.Reload();
            if (_fieldHydrology.IncorporateTemporalDepressions != _incorporateTemporalDepressions)
            {
                // update the database
                _fieldHydrology.IncorporateTemporalDepressions = _incorporateTemporalDepressions;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("IncorporateTemporalDepressions");
        }
    }

    /// <summary>
    /// Persisted to the field hydrology record. The related pixel buffer has its own setter further
    /// down.
    /// </summary>
    public bool ReintroduceStreamLines
    {
        get => _reintroduceStreamLines;
        set
        {
            _reintroduceStreamLines = value;
            _fieldHydrology.Reload();
            if (_fieldHydrology.ReintroduceStreamLines != _reintroduceStreamLines)
            {
                // update the database
                _fieldHydrology.ReintroduceStreamLines = _reintroduceStreamLines;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("ReintroduceStreamLines");
        }
    }

    /// <summary>
    /// Kept only in memory and never read from or saved to a record. StreamlinesNumberZonesToDemote
    /// below behaves the same way.
    /// </summary>
    public bool StreamLinesDemoteZonesMode
    {
        get => _streamLinesDemoteZonesMode;
        set
        {
            _streamLinesDemoteZonesMode = value;
            RaisePropertyChanged("StreamLinesDemoteZonesMode");
        }
    }

    /// <summary>
    /// TrackSoilMoisture and PublishTrackedSoilMoisture are separate stored flags. Each one saves
    /// only its own value when it changes.
    /// </summary>
    public bool TrackSoilMoisture
    {
        get => _trackSoilMoisture;
        set
        {
            _trackSoilMoisture = value;
            _fieldHydrology.Reload();
            if (_fieldHydrology.TrackSoilMoisture != _trackSoilMoisture)
            {
                // update the database
                _fieldHydrology.TrackSoilMoisture = _trackSoilMoisture;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("TrackSoilMoisture");
        }
    }
    public bool PublishTrackedSoilMoisture
    {
        get => _publishTrackedSoilMoisture;
        set
        {
            _publishTrackedSoilMoisture = value;
            _fieldHydrology.Reload();
            if (_fieldHydrology.PublishTrackedSoilMoisture != _publishTrackedSoilMoisture)
            {
                // update the database
                _fieldHydrology.PublishTrackedSoilMoisture = _publishTrackedSoilMoisture;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("PublishTrackedSoilMoisture");
        }
    }

    /// <summary>
    /// Follows the same reload, compare and save pattern on the field hydrology record.
    /// </summary>
    public bool PublishStandardGrid
    {
        get => _publishStandardGrid;
        set
        {
            _publishStandardGrid = value;
            _fieldHydrology.Reload();
            if (_fieldHydrology.PublishStandardGrid != _publishStandardGrid)
            {
                // update the database
                _fieldHydrology.PublishStandardGrid = _publishStandardGrid;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("PublishStandardGrid");
        }
    }

    /// <summary>
    /// Doubles are compared exactly, so any difference at all, however small, triggers a save.
    /// </summary>
    public double BulkDensity
    {
        get => _bulkDensity;
        set
        {
            _bulkDensity = value;
            _fieldHydrology.Reload();
            if (_bulkDensity != _fieldHydrology.BulkDensity)
            {
                // update the database
                _fieldHydrology.BulkDensity = _bulkDensity;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("BulkDensity");
        }
    }

    /// <summary>
    /// The view-model name maps to the record's TemporalDepressionEvaporationFactor. The
    /// infiltration factor below follows the same mapping pattern.
    /// </summary>
    public double EvaporationTemporalDepressionFactor
    {
        get => _evaporationTemporalDepressionFactor;
        set
        {
            _evaporationTemporalDepressionFactor = value;
            _fieldHydrology.Reload();
            if (_fieldHydrology.TemporalDepressionEvaporationFactor != _evaporationTemporalDepressionFactor)
            {
                // update the database
                _fieldHydrology.TemporalDepressionEvaporationFactor = _evaporationTemporalDepressionFactor;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("EvaporationTemporalDepressionFactor");
        }
    }

    public double InfiltrationTemporalDepressionFactor
    {
        get => _infiltrationTemporalDepressionFactor;
        set
        {
            _infiltrationTemporalDepressionFactor = value;
            _fieldHydrology.Reload();
            if (_fieldHydrology.TemporalDepressionInfiltrationFactor != _infiltrationTemporalDepressionFactor)
            {
                // update the database
                _fieldHydrology.TemporalDepressionInfiltrationFactor = _infiltrationTemporalDepressionFactor;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("InfiltrationTemporalDepressionFactor");
        }
    }

    /// <summary>
    /// An integer buffer that is persisted when it changes. No range is enforced here.
    /// </summary>
    public int ReintroduceStreamLinesPixelBuffer
    {
        get => _reintroduceStreamLinesPixelBuffer;
        set
        {
            _reintroduceStreamLinesPixelBuffer = value;
            _fieldHydrology.Reload();
            if (_fieldHydrology.ReintroduceStreamLinesPixelBuffer != _reintroduceStreamLinesPixelBuffer)
            {
                // update the database
                _fieldHydrology.ReintroduceStreamLinesPixelBuffer = _reintroduceStreamLinesPixelBuffer;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("ReintroduceStreamLinesPixelBuffer");
        }
    }

    public int StreamlinesNumberZonesToDemote
    {
        get => _streamlinesNumberZonesToDemote;
        set
        {
            _streamlinesNumberZonesToDemote = value;
            RaisePropertyChanged("StreamlinesNumberZonesToDemote");
        }
    }

    /// <summary>
    /// The planting-hydrology numeric setters below share one pattern. Without a record, the value
    /// stays local. With a record, they reload it, compare exactly, and save on difference.
    /// </summary>
    public double EtcPM
    {
        get => _etcPM;
        set
        {
            _etcPM = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.EtcPM != _etcPM)
                {
                    // update the database
                    _cropPlantingHydrology.EtcPM = _etcPM;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("EtcPM");
        }
    }

    public double Dei
    {
        get => _dei;
        set
        {
            _dei = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.Dei != _dei)
                {
                    // update the database
                    _cropPlantingHydrology.Dei = _dei;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("Dei");
        }
    }

    public double VMC
    {
        get => _vmc;
        set
        {
            _vmc = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.VMC != _vmc)
                {
                    // update the database
                    _cropPlantingHydrology.VMC = _vmc;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("VMC");
        }
    }

    /// <summary>
    /// Maps to the record's CurrentSoilMoistureContent_Guess_fraction. No range check is applied.
    /// </summary>
    public double CurrentSoilMoistureGuessFraction
    {
        get => _currentSoilMoistureGuessFraction;
        set
        {
            _currentSoilMoistureGuessFraction = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.CurrentSoilMoistureContent_Guess_fraction != _currentSoilMoistureGuessFraction)
                {
                    // update the database
                    _cropPlantingHydrology.CurrentSoilMoistureContent_Guess_fraction = _currentSoilMoistureGuessFraction;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("CurrentSoilMoistureGuessFraction");
        }
    }

    /// <summary>
    /// ECeAssumed and ECeThreshold map to the record's per-unit-named fields. Both are stored
    /// without validation.
    /// </summary>
    public double ECeAssumed
    {
        get => _eceAssumed;
        set
        {
            _eceAssumed = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.ECe_Assumed_EC_of_soil_water_dS_per_m != _eceAssumed)
                {
                    // update the database
                    _cropPlantingHydrology.ECe_Assumed_EC_of_soil_water_dS_per_m = _eceAssumed;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("ECeAssumed");
        }
    }

    public double ECeThreshold
    {
        get => _eceThreshold;
        set
        {
            _eceThreshold = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.ECe_Threshold_dS_per_m != _eceThreshold)
                {
                    // update the database
                    _cropPlantingHydrology.ECe_Threshold_dS_per_m = _eceThreshold;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("ECeThreshold");
        }
    }

    /// <summary>
    /// Maps to the record's Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre field.
    /// </summary>
    public double MaxTheoreticalYieldCorrespondingToEtc
    {
        get => _maxTheoreticalYieldCorrespondingToEtc;
        set
        {
            _maxTheoreticalYieldCorrespondingToEtc = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre !=
                    _maxTheoreticalYieldCorrespondingToEtc)
                {
                    // update the database
                    _cropPlantingHydrology.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre =
                        _maxTheoreticalYieldCorrespondingToEtc;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("MaxTheoreticalYieldCorrespondingToEtc");
        }
    }

    /// <summary>
    /// The value is clamped to the range 0 to MaxRootingDepth and then rounded to two decimals.
    /// With a maximum of 1.5, an input of 1.234 gives 1.23, an input of 2.0 gives 1.5, and -0.3
    /// gives 0. The stored value is replaced only when the two differ by more than 0.1. Changing
    /// 1.20 to 1.25 therefore updates the view but is not saved, while changing 1.20 to 1.35 is
    /// saved.
    /// </summary>
    public double RootZoneDepthOnFirstDay
    {
        get => _rootZoneDepthOnFirstDay;
        set
        {
            _rootZoneDepthOnFirstDay = Math.Round(Math.Max(0, Math.Min(value, MaxRootingDepth)), 2);
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (Math.Abs(_cropPlantingHydrology.RootZoneDepthOnFirstDay_m - _rootZoneDepthOnFirstDay) > 0.1)
                {
                    // update the database
                    _cropPlantingHydrology.RootZoneDepthOnFirstDay_m = _rootZoneDepthOnFirstDay;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("RootZoneDepthOnFirstDay");
        }
    }

    /// <summary>
    /// SetField resets this value on every call. The setter only notifies, so an edited rate is
    /// lost on the next SetField.
    /// </summary>
    public double SprinklerRate
    {
        get => _sprinklerRate;
        set
        {
            _sprinklerRate = value;
            RaisePropertyChanged("SprinklerRate");
        }
    }

    /// <summary>
    /// The value is clamped to the range 0 to 1 before anything else. For example, 1.7 is stored as
    /// 1 and -0.2 as 0, and the clamped value is what gets compared and saved.
    /// </summary>
    public double ZoneFactor
    {
        get => _zoneFactor;
        set
        {
            _zoneFactor = Math.Max(0, Math.Min(1, value));
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.ZoneFactor != _zoneFactor)
                {
                    // update the database
                    _cropPlantingHydrology.ZoneFactor = _zoneFactor;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("ZoneFactor");
        }
    }

    /// <summary>
    /// Maps to the record's MapSupplementaryText. An empty string is saved like any other value.
    /// </summary>
    public string SupplementaryText
    {
        get => _supplementaryText;
        set
        {
            _supplementaryText = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.MapSupplementaryText != _supplementaryText)
                {
                    // update the database
                    _cropPlantingHydrology.MapSupplementaryText = _supplementaryText;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("SupplementaryText");
        }
    }

    /// <summary>
    /// Follows the same reload, compare and save pattern on the planting hydrology record.
    /// </summary>
    public double DS
    {
        get => _ds;
        set
        {
            _ds = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.DS != _ds)
                {
                    // update the database
                    _cropPlantingHydrology.DS = _ds;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("DS");
        }
    }

    /// <summary>
    /// Unlike the planting-hydrology setters, this one reloads _fieldHydrology without a null
    /// check. SetField must therefore have run first.
    /// </summary>
    public string IrrigationMethod
    {
        get => _irrigationMethod;
        set
        {
            // update the view model
            _irrigationMethod = value;

            _fieldHydrology.Reload();
            if (_fieldHydrology.IrrigationMethod != _irrigationMethod)
            {
                // update the database
                _fieldHydrology.IrrigationMethod = _irrigationMethod;
                _fieldHydrology.Save();
            }

            RaisePropertyChanged("IrrigationMethod");
        }
    }


    /// <summary>
    /// The maximum root depth is updated first. That step can clamp RootZoneDepthOnFirstDay and
    /// save it before the seed type itself is saved. Both writes happen only when a planting
    /// hydrology record is loaded.
    /// </summary>
    public string CropSeedType
    {
        get => _cropSeedType;
        set
        {
            _cropSeedType = value;
            MaxRootingDepth = CropTypesLoader.GetMaxRootDepth(CropSeedType);
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.CropSeedType != _cropSeedType)
                {
                    // update the database
                    _cropPlantingHydrology.CropSeedType = _cropSeedType;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("CropSeedType");
        }
    }

    /// <summary>
    /// The setter rounds the maximum to one decimal. It then reapplies the current root depth so
    /// that the RootZoneDepthOnFirstDay setter can clamp it. Example: a new maximum of 1.2 with a
    /// depth of 1.5 reassigns 1.5, which becomes 1.2. A depth already within 0.01 of the maximum is
    /// left alone. No change notification is raised for this private property.
    /// </summary>
    private double MaxRootingDepth
    {
        get => _maxRootingDepth;
        set
        {
            _maxRootingDepth = Math.Round(value, 1);
            double originalRootZoneDepthOnFirstDay = RootZoneDepthOnFirstDay;
            if (Math.Abs(MaxRootingDepth - originalRootZoneDepthOnFirstDay) > 0.01)
            {
                RootZoneDepthOnFirstDay = originalRootZoneDepthOnFirstDay;
            }
        }
    }

    /// <summary>
    /// The list is filled in the constructor from CropTypesLoader. It is replaced only through this
    /// setter, which raises the notification.
    /// </summary>
    public List<string> CropSeedTypes
    {
        get => _cropSeedTypes;
        set
        {
            _cropSeedTypes = value;
            RaisePropertyChanged("CropSeedTypes");
        }
    }

    /// <summary>
    /// DateTime values are compared exactly, so a change in the time part alone also causes a save.
    /// </summary>
    public DateTime CropSeedDate
    {
        get => _cropSeedDate;
        set
        {
            _cropSeedDate = value;
            if (_cropPlantingHydrology != null)
            {
                _cropPlantingHydrology.Reload();
                if (_cropPlantingHydrology.CropSeedDate != _cropSeedDate)
                {
                    // update the database
                    _cropPlantingHydrology.CropSeedDate = _cropSeedDate;
                    _cropPlantingHydrology.Save();
                }
            }

            RaisePropertyChanged("CropSeedDate");
        }
    }

    public bool IsDebugMode
    {
        get => _isDebugMode;
        set
        {
            _isDebugMode = value;
            RaisePropertyChanged("IsDebugMode");
        }
    }

    /// <summary>
    /// Overrides the base class hook with an empty body.
    /// </summary>
    protected override void ClearGrids()
    {
    }

    /// <summary>
    /// Supplies the cropping-system, surface-management and condition choices, along with their
    /// defaults.
    /// </summary>
    private CurveNumberModel ego;
    private SWATMapsWorkFlowState? _state;
    /// <summary>
    /// Remains null until SetField runs. Every field-hydrology setter dereferences it without a
    /// check.
    /// </summary>
    private IFieldHydrology? _fieldHydrology;
    private IQualeVexStatusUpdater? _statusUpdater;

    private Farm_Desktop? _farm;
    private IField _field;
    private ICropPlanting _cropPlanting;
    /// <summary>
    /// May be null. Planting-hydrology setters then keep values only in this view model.
    /// </summary>
    private ICropPlantingHydrology? _cropPlantingHydrology;
    private bool _warnMe;
    private SWATMapsWorkFlowGrid? _grid;

    private int _progressBarProgress;
    private int _progressBarMaximum;
    private double _ze;
    private int _flowAccumulationMainMinimumPixelCount;

    private string _croppingSystem;
    private RelayCommand<ViewModelBaseWPF>? _chooseCroppingSystemCommand;

    private string _surfaceManagement;
    private RelayCommand<ViewModelBaseWPF>? _chooseSurfaceManagementCommand;

    private string _hydrologicCondition;
    private RelayCommand<ViewModelBaseWPF>? _chooseHydrologicConditionCommand;
    private int _cropYear;
    private string _CropAndVarietyPlanted;
    private string _CropPlantingDescription;



    private bool _calculateTexturesUsingSaxton;

    private bool _displayAdvancedProperties;
    private bool _incorporateTemporalDepressions;
    private bool _reintroduceStreamLines;
    private bool _streamLinesDemoteZonesMode;
    private bool _trackSoilMoisture;
    private bool _publishTrackedSoilMoisture;
    private bool _publishStandardGrid;
    private double _bulkDensity;
    private double _evaporationTemporalDepressionFactor;
    private double _infiltrationTemporalDepressionFactor;
    private int _reintroduceStreamLinesPixelBuffer;
    private int _streamlinesNumberZonesToDemote;

    private double _etcPM;
    private double _dei;
    private double _vmc;
    private double _currentSoilMoistureGuessFraction;
    private double _eceAssumed;
    private double _eceThreshold;
    private double _maxTheoreticalYieldCorrespondingToEtc;
    private double _rootZoneDepthOnFirstDay;
    private double _sprinklerRate;
    private double _zoneFactor;
    private string _supplementaryText;
    private double _ds;
    private string _irrigationMethod;
    private string _cropSeedType;
    private double _maxRootingDepth;
    private List<string> _cropSeedTypes;
    private DateTime _cropSeedDate;
    private bool _isDebugMode;
}
