/*
 * Holds one field's synced maps for a report. Initialize(Field, maps, mainModel) wraps each map
 * with the newest end date first, parses each map's JSON statistics into vegetation figures, loads
 * crop plantings for each map's date range, and then marks a starting map as selected. Every
 * wrapper shares SetSelectedMapCommand, so selecting one map stores it in SelectedMap and clears
 * the others without running the command again. GeneratePDF sends the field, the selected map's
 * date range and the main model's QualitySlider to the report generator service, so Initialize
 * must run and a map must be selected first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Services;
using CropRecordsPCL.Sync;
using CropRecordsPCL.ElnoRex;
using CropRecordsWPF;
using Newtonsoft.Json;

namespace DalbeZo.Views.ElnoRex;

/// <summary>
/// Represents the data model for SWAT Cam reports.
/// </summary>
[CropRecordsPCL.SRDITransient]
public class ElnoRexMapViewModel : ViewModelBase
{
    private ElnoRexReportMapWrapper _selectedMap = null!;
    public bool IsNoSelection { get; set; }
    public Guid FieldId { get; set; }
    public string FieldName { get; set; }
    /// <summary>
    /// Multi-line text built by GenerateVegetationCoverage: for each map that has statistics, its
    /// end date followed by a vegetation average line and an image count line.
    /// </summary>
    public string VegetationCoverage { get; set; }
    public Field Field { get; set; }
    public DateTime ActivityStartDate { get; set; }
    public DateTime ActivityEndDate { get; set; }

    public List<ElnoRexReportMapWrapper> Maps { get; set; } = null!;
    private ElnoRexReportViewModel _mainModel = null!;

    private readonly IElnoRexReportGeneratorService _elnoRexReportGeneratorService;
    private List<CropPlanting> _cropPlantings = null!;
    private string _notes = null!;

    public string Notes
    {
        get => _notes;
        set
        {
            if (_notes != value)
            {
                _notes = value;
                RaisePropertyChanged("Notes");
            }
        }
    }

    /// <summary>
    /// Gets or sets the selected maps.
    /// </summary>
    public ElnoRexReportMapWrapper SelectedMap
    {
        get => _selectedMap;
        set
        {
            if (_selectedMap != value)
            {
                _selectedMap = value;
                RaisePropertyChanged(nameof(SelectedMap));
            }
        }
    }

    public List<CropPlanting> CropPlantings
    {
        get => _cropPlantings;
        set
        {
            if (_cropPlantings != value)
            {
                _cropPlantings = value;
                RaisePropertyChanged(nameof(CropPlantings));
            }
        }
    }

    private ICommand _setSelectedMapCommand = null!;

    /// <summary>
    /// Caption text for the report button; its setter notifies on every assignment, even when the
    /// value is unchanged.
    /// </summary>
    private string _isDownloadingReport = "Generate Report";
    public ElnoRexMapViewModel(IElnoRexReportGeneratorService elnoRexReportGeneratorService)
    {
        this._elnoRexReportGeneratorService = elnoRexReportGeneratorService;
    }

    /// <summary>
    /// Only stores the date range. Loading maps is done by the other Initialize overload.
    /// </summary>
    public void Initialize(DateTime activityStartDate, DateTime activityEndDate)
    {
        ActivityStartDate = activityStartDate;
        ActivityEndDate = activityEndDate;
    }

    public ICommand SetSelectedMapCommand
    {
        get
        {
            // Built once and then reused. The handler awaits only Task.CompletedTask, so all of
            // its work runs synchronously when it executes.
            return _setSelectedMapCommand ??= new RelayCommand<ElnoRexReportMapWrapper>(
                async (map) =>
                {
                    SelectedMap = map;
                    // The IsSelected setter can only select a map and run this command, so the
                    // other maps are cleared through SilentlySetIsSelected.
                    foreach (var mapWrapper in this.Maps.Where(mapWrapper => mapWrapper != map))
                    {
                        mapWrapper.SilentlySetIsSelected(false);
                    }

                    await Task.CompletedTask;
                }
            );
        }
    }

    public void Initialize(Field field,
        List<ServerSync_ElnoRex_MapWithCrop_V1> maps, ElnoRexReportViewModel mainModel)
    {
        _mainModel = mainModel;
        FieldId = field.FieldID;

        // Sorted by ActivityDateEnd descending, so index 0 is the newest map.
        this.Maps = maps.OrderByDescending(x => x.ActivityDateEnd).Select(x => new ElnoRexReportMapWrapper(x, SetSelectedMapCommand)).ToList();
        FieldName = field.FieldName;
        Field = field;
        // Runs after Maps is set because it writes VegetationCoverage and FieldImageCoverage onto
        // each wrapper.
        VegetationCoverage = GenerateVegetationCoverage();

        // Both calls run before the selection step below. That step picks the newest map whose end
        // date is not DateTime.MinValue and whose VegetationCoverage is 60 or less, otherwise the
        // newest map. For example, coverages 75 then 40 select the second map.
        FetchCropPlantingsForMaps();

        // Explicitly set the first map as selected
        (Maps.FirstOrDefault(x => x.Map.ActivityDateEnd != DateTime.MinValue && x.VegetationCoverage <= 60) ?? Maps.FirstOrDefault())!.IsSelected = true;
    }

    /// <summary>
    /// Reads each map's Statistics JSON as a map from zone name to a statistics list, and uses only
    /// the first entry under a key equal to "vegetation" in any letter case. Maps that parse to
    /// nothing or to an empty dictionary add no text and keep coverage 0.
    /// </summary>
    private string GenerateVegetationCoverage()
    {
        var result = string.Empty;
        foreach (var map in Maps)
        {
            var mapStats = JsonConvert.DeserializeObject<Dictionary<string, List<ZoneStatistics>>>(map.Map.Statistics);
            if (mapStats != null && mapStats.Count > 0)
            {
                result += $"{map.Map.ActivityDateEnd:MM/dd/yyyy}\n";
                foreach (var cell in mapStats.Where(x => x.Key.Equals("vegetation", StringComparison.InvariantCultureIgnoreCase)))
                {
                    map.VegetationCoverage = cell.Value[0].Average;
                    map.FieldImageCoverage = cell.Value[0].OverlayFieldPercentCoverage;
                    result += $"Vegetation Coverage %: {cell.Value[0].Average}\n";
                    result += $"Image Count: {cell.Value[0].ImageCount}\n";
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Joins the distinct non-empty crop group names of each map's plantings, for example "Corn,
    /// Soybeans". CropPlantings is reassigned for every map, so after the loop it holds the list of
    /// the last map in Maps, which is the one with the earliest end date.
    /// </summary>
    private void FetchCropPlantingsForMaps()
    {
        foreach (var map in Maps)
        {
            var cropPlantings = FieldManager.CropPlantingsForStartAndEndDate(Field, map.Map.ActivityDateStart, map.Map.ActivityDateEnd).ToList();
            var cropNames = cropPlantings.Select(x => ICropPlanting_Manager.CropGroup(x)).Where(cg => !string.IsNullOrEmpty(cg)).Distinct().ToList();
            CropPlantings = cropPlantings;
            map.CropGroup = string.Join(", ", cropNames);
        }
    }

    public string IsDownloadingReport
    {
        get => _isDownloadingReport;
        set
        {
            _isDownloadingReport = value;
            RaisePropertyChanged(nameof(IsDownloadingReport));
        }
    }

    /// <summary>
    /// Reads SelectedMap and _mainModel. The notes argument is passed through as given; the Notes
    /// property is not used.
    /// </summary>
    public async Task<string> GeneratePDF(string farmName, List<string> detectionTypes, string notes)
    {
        return await _elnoRexReportGeneratorService.GenerateReport(this.Field, SelectedMap.Map.ActivityDateStart, SelectedMap.Map.ActivityDateEnd, farmName, detectionTypes, notes, _mainModel.QualitySlider);
    }
}
