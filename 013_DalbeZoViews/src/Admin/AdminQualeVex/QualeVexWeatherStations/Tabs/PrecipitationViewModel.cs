/*
 * Shows one weather station's daily precipitation for a chosen year from three sources: its own
 * gauge, the closest other station in AllStations, and ERA5 reanalysis. The user can then mark
 * date ranges that should use another source and add manual water events. SetAsync picks the
 * station and clears earlier state, and LoadAsync then fetches all three sources plus any saved
 * correction and builds the plots on the UI thread. Each change to an override or water event
 * redraws the combined plot right away. It then saves the whole correction set in the background
 * and reloads the server's adjusted series into a separate plot.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using NodaTime;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

public class PrecipitationViewModel : ViewModelBase
{
    /// <summary>
    /// Fill for combined-plot bars on days with a water event, kept apart from the three source
    /// colours in SourceColor.
    /// </summary>
    private static readonly OxyColor WaterEventColor = OxyColor.FromRgb(150, 50, 200);

    private readonly MELLAREXServerConnection _serverConnection;
    private readonly Microsoft.Extensions.Logging.ILogger _logger;
    /// <summary>
    /// Station being shown. Only SetAsync assigns it, and a value of zero or below means no
    /// station, which keeps CanLoad false and makes LoadAsync return at once.
    /// </summary>
    private int _serialNumber;
    private bool _isLoading;
    private bool _hasData;
    private bool _hasAdjustments;
    private string _statusText;
    private int _selectedYear;

    /// <summary>
    /// Assigned from outside this class. The nearest-station search runs only when this is non-null
    /// and holds at least two stations.
    /// </summary>
    public ObservableCollection<QualeVexIOTWeatherStationOverviewDto>? AllStations { get; set; }

    /// <summary>
    /// LoadAsync sets these to 1 January and 31 December of the selected year. Every plot clips its
    /// points to this range, and AddFixedAxes uses it as the fixed x-axis limits.
    /// </summary>
    private DateTime _axisStart;
    private DateTime _axisEnd;

    /// <summary>
    /// Daily totals per source. RebuildCombinedPlot turns each list into a dictionary keyed by
    /// date, so a date may appear at most once in each list.
    /// </summary>
    private List<(DateTime Date, double Mm)> _gaugeData;
    private List<(DateTime Date, double Mm)> _nearestData;
    private List<(DateTime Date, double Mm)> _era5Data;
    /// <summary>
    /// Title of the nearest-station plot. With its prefix removed, it also becomes the suffix of
    /// override labels that name the current nearest station.
    /// </summary>
    private string _nearestLabel;
    /// <summary>
    /// Zero when no neighbour was found. New NearestStation overrides record whatever value this
    /// holds.
    /// </summary>
    private int _nearestSerialNumber;
    /// <summary>
    /// Server id of the saved correction for this station and year. It is assigned only when a
    /// saved correction comes back from the server and is sent with every save.
    /// </summary>
    private Guid _correctionId;

    private OxyPlot.PlotModel _combinedPlot;
    private OxyPlot.PlotModel _adjustedPlot;
    private OxyPlot.PlotModel? _gaugeRainfallPlot;
    private OxyPlot.PlotModel? _nearestStationRainfallPlot;
    private OxyPlot.PlotModel? _era5RainfallPlot;
    private DateTime? _overrideStartDate;
    private DateTime? _overrideEndDate;
    private PrecipitationSource _selectedOverrideSource;
    private string _reestimationStatus;
    private DateTime? _waterEventDate;
    private double _waterEventAmountMm;
    private string _waterEventDescription;

    /// <summary>
    /// Order matters: GetSourceForDate searches from the end, so where ranges overlap the most
    /// recently added override wins.
    /// </summary>
    public ObservableCollection<PrecipitationOverrideEntry> Overrides { get; }
    public ObservableCollection<WaterEventEntry> WaterEvents { get; }

    public PrecipitationViewModel(CropRecordsApp app, MELLAREXServerConnection serverConnection, Microsoft.Extensions.Logging.ILogger logger)
    {
        _statusText = "Click Load to view precipitation data.";
        _gaugeData = new List<(DateTime, double)>();
        _nearestData = new List<(DateTime, double)>();
        _era5Data = new List<(DateTime, double)>();
        _nearestLabel = "";
        _correctionId = Guid.Empty;
        _selectedOverrideSource = PrecipitationSource.ERA5;
        Overrides = new ObservableCollection<PrecipitationOverrideEntry>();
        WaterEvents = new ObservableCollection<WaterEventEntry>();
        // Years from 2024 through the current local year, newest first. For example, in 2026 this
        // gives [2026, 2025, 2024].
        Years = Enumerable.Range(2024, DateTime.Now.Year - 2024 + 1).Reverse().ToList();
        _reestimationStatus = "";
        OverrideSources = [PrecipitationSource.Gauge, PrecipitationSource.NearestStation, PrecipitationSource.ERA5];
        _waterEventDescription = "";
        App = app;
        _serverConnection = serverConnection;
        _logger = logger;
        _selectedYear = DateTime.UtcNow.Year;
    }

    public List<int> Years { get; }

    public int SelectedYear
    {
        get => _selectedYear;
        set => SetProperty(ref _selectedYear, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        // CanLoad is computed from _isLoading, so it has to be raised here by hand.
        set { SetProperty(ref _isLoading, value); RaisePropertyChanged(nameof(CanLoad)); }
    }

    public bool HasData
    {
        get => _hasData;
        set => SetProperty(ref _hasData, value);
    }

    public bool HasAdjustments
    {
        get => _hasAdjustments;
        set => SetProperty(ref _hasAdjustments, value);
    }

    public string StatusText
    {
        get => _statusText;
        set => SetProperty(ref _statusText, value);
    }

    public string ReestimationStatus
    {
        get => _reestimationStatus;
        set => SetProperty(ref _reestimationStatus, value);
    }

    public bool CanLoad => !_isLoading && _serialNumber > 0;

    public OxyPlot.PlotModel CombinedPlot
    {
        get => _combinedPlot;
        set => SetProperty(ref _combinedPlot, value);
    }

    public OxyPlot.PlotModel AdjustedPlot
    {
        get => _adjustedPlot;
        set => SetProperty(ref _adjustedPlot, value);
    }

    public OxyPlot.PlotModel? GaugeRainfallPlot
    {
        get => _gaugeRainfallPlot;
        set => SetProperty(ref _gaugeRainfallPlot, value);
    }

    public OxyPlot.PlotModel? NearestStationRainfallPlot
    {
        get => _nearestStationRainfallPlot;
        set => SetProperty(ref _nearestStationRainfallPlot, value);
    }

    public OxyPlot.PlotModel? Era5RainfallPlot
    {
        get => _era5RainfallPlot;
        set => SetProperty(ref _era5RainfallPlot, value);
    }

    public DateTime? OverrideStartDate
    {
        get => _overrideStartDate;
        set => SetProperty(ref _overrideStartDate, value);
    }

    public DateTime? OverrideEndDate
    {
        get => _overrideEndDate;
        set => SetProperty(ref _overrideEndDate, value);
    }

    public List<PrecipitationSource> OverrideSources { get; }

    public PrecipitationSource SelectedOverrideSource
    {
        get => _selectedOverrideSource;
        set => SetProperty(ref _selectedOverrideSource, value);
    }

    public DateTime? WaterEventDate
    {
        get => _waterEventDate;
        set => SetProperty(ref _waterEventDate, value);
    }

    public double WaterEventAmountMm
    {
        get => _waterEventAmountMm;
        set => SetProperty(ref _waterEventAmountMm, value);
    }

    public string WaterEventDescription
    {
        get => _waterEventDescription;
        set => SetProperty(ref _waterEventDescription, value);
    }

    /// <summary>
    /// Each getter builds a new command object. Load runs LoadAsync, and the two remove commands
    /// receive the entry to remove as their parameter.
    /// </summary>
    public ICommand LoadCommand => new DelegateCommand(async () => await LoadAsync());
    public ICommand ApplyOverrideCommand => new DelegateCommand(ApplyOverride);
    public ICommand RemoveOverrideCommand => new RelayCommand<PrecipitationOverrideEntry>(RemoveOverride);
    public ICommand AddWaterEventCommand => new DelegateCommand(AddWaterEvent);
    public ICommand RemoveWaterEventCommand => new RelayCommand<WaterEventEntry>(RemoveWaterEvent);

    /// <summary>
    /// Switches to another station without loading anything. It clears entries, plots and flags,
    /// and raises CanLoad by hand because _serialNumber is a plain field. The work is synchronous
    /// and a completed task is returned.
    /// </summary>
    public Task SetAsync(int serialNumber)
    {
        _serialNumber = serialNumber;
        HasData = false;
        HasAdjustments = false;
        Overrides.Clear();
        WaterEvents.Clear();
        StatusText = "Click Load to view precipitation data.";
        CombinedPlot = null!;
        AdjustedPlot = null!;
        GaugeRainfallPlot = null;
        NearestStationRainfallPlot = null;
        Era5RainfallPlot = null;
        RaisePropertyChanged(nameof(CanLoad));
        return Task.CompletedTask;
    }

    private async Task LoadAsync()
    {
        // Refuses to start a second load while one is running or when no station is set.
        if (_serialNumber <= 0 || IsLoading) return;
        IsLoading = true;
        StatusText = "Loading...";
        // Cleared first so that reloading the saved correction does not duplicate entries already
        // in the lists.
        Overrides.Clear();
        WaterEvents.Clear();

        _axisStart = new DateTime(_selectedYear, 1, 1);
        _axisEnd = new DateTime(_selectedYear, 12, 31);

        // Start and end both begin at 1 July. ApplyOverride rejects that pair until the user moves
        // the end date after the start.
        OverrideStartDate = new DateTime(_selectedYear, 7, 1);
        OverrideEndDate = new DateTime(_selectedYear, 7, 1);

        var dateStart = _axisStart;
        var dateEnd = _axisEnd;

        try
        {
            StatusText = "Loading gauge rainfall...";
            // A null result or null record list leaves the gauge series empty instead of failing.
            var gaugeResult = await QualeVexIOTGetRainfall.GetRainfallAsync(_serverConnection, _serialNumber, dateStart, dateEnd);
            _gaugeData = gaugeResult?.RainfallRecords != null
                ? BuildDailyTotals(gaugeResult.RainfallRecords.ToList())
                : [];

            StatusText = "Loading station data...";
            var stationResult = await QualeVexAdminGetWeatherStationData.GetFullWeatherStationDataAsync(_serverConnection, _serialNumber);
            // The ERA5 request needs the FieldId of the first active field mapping. Without one,
            // the ERA5 series stays empty.
            var activeMapping = stationResult?.Data?.FieldMappings?.FirstOrDefault(m => m.Active);

            // Reset before the lookup so a station without a neighbour does not keep the previous
            // station's nearest data and label.
            _nearestData = [];
            _nearestLabel = "Nearest Station: none found";
            _nearestSerialNumber = 0;

            if (AllStations != null && stationResult?.Data?.WeatherStation != null)
            {
                StatusText = "Finding nearest station...";
                var (nearest, km) = await FindNearestStationAsync(stationResult.Data.WeatherStation);
                if (nearest != null)
                {
                    StatusText = $"Loading nearest station ({nearest.DisplayName})...";
                    var nearestResult = await QualeVexIOTGetRainfall.GetRainfallAsync(_serverConnection, nearest.SerialNumber, dateStart, dateEnd);
                    _nearestData = nearestResult?.RainfallRecords != null
                        ? BuildDailyTotals(nearestResult.RainfallRecords.ToList())
                        : [];
                    _nearestSerialNumber = nearest.SerialNumber;
                    // Distance is shown with one decimal, for example "(12.3 km)".
                    _nearestLabel = $"Nearest Station: {nearest.DisplayName} ({km:F1} km)";
                }
            }

            _era5Data = [];
            // A latitude of exactly 0 is treated as a missing position, so ERA5 is skipped.
            if (activeMapping != null && stationResult?.Data?.WeatherStation is { } ws && ws.Latitude != 0)
            {
                StatusText = "Loading ERA5 rainfall...";
                // One request per calendar year in the axis range, all run concurrently. Because
                // the range lies within one year, this is a single request; for 2025 the range is
                // Range(2025, 1).
                var yearTasks = Enumerable.Range(dateStart.Year, dateEnd.Year - dateStart.Year + 1)
                    .Select(y => AdminGetEra5DataRequest.GetAdminEra5Data(_serverConnection, activeMapping.FieldId, ws.Latitude, ws.Longitude, y))
                    .ToList();
                var results = await Task.WhenAll(yearTasks);
                // Null results and results without rows are dropped, and the rows of the rest are
                // flattened into one list.
                var allRows = results.Where(r => r?.Rows != null).SelectMany(r => r!.Rows).ToList();
                _era5Data = Era5Deaccumulator.DailyPrecipitationMm(allRows);
            }

            // Load saved corrections
            StatusText = "Loading saved corrections...";
            var correctionResult = await QualeVexIOTPrecipitationCorrectionRequests.GetPrecipitationCorrectionAsync(_serverConnection, _serialNumber, _selectedYear);
            var savedCorrection = correctionResult?.Data;
            if (savedCorrection != null)
            {
                _correctionId = savedCorrection.QualeVexIOTPrecipitationCorrectionId;
                foreach (var o in savedCorrection.Overrides)
                {
                    // Server source strings map to the enum: "Station" becomes NearestStation,
                    // "ERA5" becomes ERA5, and any other string becomes Gauge.
                    // SaveCorrectionsAsync uses the reverse mapping.
                    var source = o.SourceType switch
                    {
                        "Station" => PrecipitationSource.NearestStation,
                        "ERA5" => PrecipitationSource.ERA5,
                        _ => PrecipitationSource.Gauge
                    };
                    Overrides.Add(new PrecipitationOverrideEntry
                    {
                        StartDate = o.StartDate,
                        EndDate = o.EndDate,
                        Source = source,
                        SourceSerialNumber = o.SourceSerialNumber,
                        DisplayLabel = FormatOverrideLabel(source, o.SourceSerialNumber)
                    });
                }
                foreach (var w in savedCorrection.WaterEvents)
                    WaterEvents.Add(new WaterEventEntry { Date = w.Date, AmountMm = w.AmountMm, Description = w.Description });
            }
            // The server's request and completion times arrive as UTC ticks. Without a correction
            // result, the status is blank.
            ReestimationStatus = correctionResult != null
                ? FormatReestimationStatus(correctionResult.ReestimationRequestDate, correctionResult.ReestimationCompletedDate)
                : "";

            HasAdjustments = Overrides.Count > 0 || WaterEvents.Count > 0;

            // HasData and the final status are set inside the same UI-thread callback as the plot
            // rebuild.
            RunOnUIThread(() =>
            {
                RebuildAllPlots();
                HasData = true;
                StatusText = $"Gauge: {_gaugeData.Count} days, Nearest: {_nearestData.Count} days, ERA5: {_era5Data.Count} days.";
            });
        }
        catch (Exception ex)
        {
            // Any failure stops the load at that step, is logged, and is shown in the status.
            // Plots already built are left as they are.
            _logger.LogError(ex, "Failed to load precipitation data");
            StatusText = $"Error: {ex.Message}";
        }
        finally
        {
            // Runs on success and on failure, so Load can be used again.
            IsLoading = false;
        }
    }

    /// <summary>
    /// Adds an override from the input fields only when both dates are present and the start is
    /// strictly before the end, so a one-day override such as 1 July to 1 July is rejected. Dates
    /// are cut to midnight, and GetSourceForDate treats both ends as included.
    /// </summary>
    private void ApplyOverride()
    {
        if (OverrideStartDate == null || OverrideEndDate == null) return;
        if (OverrideStartDate >= OverrideEndDate) return;

        // Only NearestStation overrides store a serial: the current nearest station, which may be
        // 0 when none was found.
        int? sourceSerial = SelectedOverrideSource == PrecipitationSource.NearestStation ? _nearestSerialNumber : null;

        Overrides.Add(new PrecipitationOverrideEntry
        {
            StartDate = OverrideStartDate.Value.Date,
            EndDate = OverrideEndDate.Value.Date,
            Source = SelectedOverrideSource,
            SourceSerialNumber = sourceSerial,
            DisplayLabel = FormatOverrideLabel(SelectedOverrideSource, sourceSerial)
        });

        // The local plot updates at once. The save is not awaited, and SaveCorrectionsAsync logs
        // its own errors.
        RebuildCombinedPlot();
        _ = SaveCorrectionsAsync();
    }

    /// <summary>
    /// A null entry is ignored. Otherwise the entry is removed, the combined plot is redrawn, and
    /// the corrections are saved in the background. All the work is synchronous.
    /// </summary>
    private Task RemoveOverride(PrecipitationOverrideEntry? entry)
    {
        if (entry == null) return Task.CompletedTask;
        Overrides.Remove(entry);
        RebuildCombinedPlot();
        _ = SaveCorrectionsAsync();
        return Task.CompletedTask;
    }

    private void AddWaterEvent()
    {
        // A date and an amount above zero are both required. Zero or negative amounts are silently
        // ignored.
        if (WaterEventDate == null || WaterEventAmountMm <= 0) return;

        WaterEvents.Add(new WaterEventEntry
        {
            Date = WaterEventDate.Value.Date,
            AmountMm = WaterEventAmountMm,
            Description = string.IsNullOrWhiteSpace(WaterEventDescription) ? "Manual entry" : WaterEventDescription
        });

        RebuildCombinedPlot();
        _ = SaveCorrectionsAsync();
    }

    private Task RemoveWaterEvent(WaterEventEntry? entry)
    {
        if (entry == null) return Task.CompletedTask;
        WaterEvents.Remove(entry);
        RebuildCombinedPlot();
        _ = SaveCorrectionsAsync();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sends the full current override and water-event lists as one correction record for this
    /// station and year. After a successful save it updates HasAdjustments, shows a scheduled
    /// status, and refetches the adjusted series. On failure it only logs, and the local lists keep
    /// the change.
    /// </summary>
    private async Task SaveCorrectionsAsync()
    {
        try
        {
            var dto = new QualeVexIOTPrecipitationCorrectionDto
            {
                QualeVexIOTPrecipitationCorrectionId = _correctionId,
                SerialNumber = _serialNumber,
                Year = _selectedYear,
                Overrides = Overrides.Select(o => new QualeVexIOTPrecipitationOverrideDto
                {
                    StartDate = o.StartDate,
                    EndDate = o.EndDate,
                    SourceType = o.Source switch
                    {
                        PrecipitationSource.NearestStation => "Station",
                        PrecipitationSource.ERA5 => "ERA5",
                        _ => "Gauge"
                    },
                    SourceSerialNumber = o.SourceSerialNumber
                }).ToList(),
                WaterEvents = WaterEvents.Select(w => new QualeVexIOTWaterEventDto
                {
                    Date = w.Date,
                    AmountMm = w.AmountMm,
                    Description = w.Description
                }).ToList()
            };

            await QualeVexIOTPrecipitationCorrectionRequests.UpdatePrecipitationCorrectionAsync(_serverConnection, dto);
            HasAdjustments = Overrides.Count > 0 || WaterEvents.Count > 0;

            // Request time is now, in UTC ticks, and the completion time is 0, which produces the
            // "scheduled … pending" message in local time.
            ReestimationStatus = FormatReestimationStatus(DateTime.UtcNow.Ticks, 0);
            await LoadAdjustedPlotAsync();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to save precipitation corrections");
        }
    }

    /// <summary>
    /// Both arguments are UTC DateTime ticks. A request time of 0 gives an empty string. A
    /// completion time above zero gives the completed message, which wins over the request time;
    /// otherwise the request time is shown as scheduled. All times are converted to local time.
    /// </summary>
    private static string FormatReestimationStatus(long requestDate, long completedDate)
    {
        if (requestDate == 0) return "";
        var requested = new DateTime(requestDate, DateTimeKind.Utc).ToLocalTime();
        if (completedDate > 0)
        {
            var done = new DateTime(completedDate, DateTimeKind.Utc).ToLocalTime();
            return $"Re-estimation completed {done:MMM dd yyyy h:mm tt}";
        }
        return $"Re-estimation scheduled {requested:MMM dd yyyy h:mm tt} — pending overnight processing";
    }

    /// <summary>
    /// A NearestStation label with a serial, for example 1234, matching the current nearest station
    /// labelled "Nearest Station: Foo (3.2 km)", reads "Station 1234 (Foo (3.2 km))". A null or
    /// non-positive serial gives "Nearest Station", because a null int? compared with &gt; 0 is
    /// false.
    /// </summary>
    private string FormatOverrideLabel(PrecipitationSource source, int? serialNumber)
    {
        return source switch
        {
            PrecipitationSource.NearestStation => serialNumber > 0
                ? $"Station {serialNumber}" + (_nearestSerialNumber == serialNumber ? $" ({_nearestLabel.Replace("Nearest Station: ", "")})" : "")
                : "Nearest Station",
            PrecipitationSource.ERA5 => "ERA5",
            _ => "Gauge"
        };
    }

    /// <summary>
    /// Builds the three single-source plots and the combined plot synchronously. The adjusted plot
    /// is fetched in the background and fills in later.
    /// </summary>
    private void RebuildAllPlots()
    {
        GaugeRainfallPlot = BuildSourcePlot("Gauge Rainfall", PrecipitationSource.Gauge, _gaugeData);
        NearestStationRainfallPlot = BuildSourcePlot(_nearestLabel, PrecipitationSource.NearestStation, _nearestData);
        Era5RainfallPlot = BuildSourcePlot("ERA5-Land Rainfall", PrecipitationSource.ERA5, _era5Data);
        RebuildCombinedPlot();
        _ = LoadAdjustedPlotAsync();
    }

    /// <summary>
    /// Asks the server for its adjusted series for this station and year. A failed or empty result
    /// clears the plot. Plot assignments go through RunOnUIThread because the code may resume off
    /// the UI thread after the await.
    /// </summary>
    private async Task LoadAdjustedPlotAsync()
    {
        try
        {
            var result = await QualeVexIOTPrecipitationCorrectionRequests.GetAdjustedPrecipitationAsync(
                _serverConnection, _serialNumber, _selectedYear);

            if (result?.Success != true || result.Data.Count == 0)
            {
                RunOnUIThread(() => AdjustedPlot = null!);
                return;
            }

            RunOnUIThread(() => AdjustedPlot = BuildAdjustedPlot(result.Data));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to load adjusted precipitation");
        }
    }

    /// <summary>
    /// One bar per day in the axis range, drawn in the gauge colour. The series is added only when
    /// it has points.
    /// </summary>
    private OxyPlot.PlotModel BuildAdjustedPlot(List<AdjustedRainfallRecord> data)
    {
        var plot = new OxyPlot.PlotModel
        {
            Title = "Server Adjusted Precipitation (what the model receives)",
            TitleFontSize = 14
        };
        AddFixedAxes(plot);

        // Compute daily totals from adjusted values
        var daily = BuildDailyTotalsFromAdjusted(data);

        var barSeries = new LinearBarSeries
        {
            Title = "Adjusted",
            FillColor = SourceColor(PrecipitationSource.Gauge),
            StrokeThickness = 0,
            BarWidth = 1
        };

        foreach (var (date, total) in daily.Where(d => d.Date >= _axisStart && d.Date <= _axisEnd))
        {
            barSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(date), total));
        }

        if (barSeries.Points.Count > 0)
            plot.Series.Add(barSeries);

        return plot;
    }

    /// <summary>
    /// Applies the same cumulative-reading conversion as BuildDailyTotals, but to the server's
    /// adjusted records.
    /// </summary>
    private static List<(DateTime Date, double Mm)> BuildDailyTotalsFromAdjusted(List<AdjustedRainfallRecord> rainfall)
    {
        if (rainfall.Count < 2) return new List<(DateTime, double)>();

        var panTotals = new Dictionary<DateTime, double>();
        for (int i = 1; i < rainfall.Count; i++)
        {
            double accumIn = rainfall[i].RainfallValue - rainfall[i - 1].RainfallValue;
            if (accumIn < 0) accumIn = 0;

            var day = rainfall[i].RecordDate.Date;
            panTotals.TryAdd(day, 0);
            panTotals[day] += accumIn;
        }

        return panTotals
            .OrderBy(kv => kv.Key)
            .Select(kv => (kv.Key, kv.Value))
            .ToList();
    }

    /// <summary>
    /// Builds one bar per date found in any source or water event within the year. The height comes
    /// from the source chosen for that day by GetSourceForDate, plus that day's water events.
    /// ToDictionary throws if a source list repeats a date.
    /// </summary>
    private void RebuildCombinedPlot()
    {
        var gaugeMap = _gaugeData.ToDictionary(d => d.Date, d => d.Mm);
        var nearestMap = _nearestData.ToDictionary(d => d.Date, d => d.Mm);
        var era5Map = _era5Data.ToDictionary(d => d.Date, d => d.Mm);

        // Several water events on the same date are added together. Their dates were cut to
        // midnight when added, so they line up with the daily keys.
        var waterEventMap = new Dictionary<DateTime, double>();
        foreach (var w in WaterEvents)
        {
            waterEventMap.TryAdd(w.Date, 0);
            waterEventMap[w.Date] += w.AmountMm;
        }

        var allDates = gaugeMap.Keys.Union(nearestMap.Keys).Union(era5Map.Keys).Union(waterEventMap.Keys)
            .Where(d => d >= _axisStart && d <= _axisEnd)
            .OrderBy(d => d).ToList();

        var plot = new OxyPlot.PlotModel
        {
            Title = "Combined Precipitation",
            TitleFontSize = 14
        };
        AddFixedAxes(plot);

        var gaugeBar = new LinearBarSeries
        {
            Title = "Gauge",
            FillColor = SourceColor(PrecipitationSource.Gauge),
            StrokeThickness = 0,
            BarWidth = 1
        };

        var nearestBar = new LinearBarSeries
        {
            Title = "Nearest",
            FillColor = SourceColor(PrecipitationSource.NearestStation),
            StrokeThickness = 0,
            BarWidth = 1
        };

        var era5Bar = new LinearBarSeries
        {
            Title = "ERA5",
            FillColor = SourceColor(PrecipitationSource.ERA5),
            StrokeThickness = 0,
            BarWidth = 1
        };

        var waterBar = new LinearBarSeries
        {
            Title = $"Includes Manual/Irrigation",
            FillColor = WaterEventColor,
            StrokeThickness = 0,
            BarWidth = 1
        };

        foreach (var date in allDates)
        {
            var source = GetSourceForDate(date);
            var gaugeVal = gaugeMap.GetValueOrDefault(date, 0);
            var nearestVal = nearestMap.GetValueOrDefault(date, 0);
            var era5Val = era5Map.GetValueOrDefault(date, 0);
            var waterVal = waterEventMap.GetValueOrDefault(date, 0);
            // For example, on a day inside an ERA5 override with ERA5 at 4.2 mm and a 10 mm water
            // event, the bar is 14.2 mm. Days missing from the chosen source count as 0.
            var value = source switch
            {
                PrecipitationSource.Gauge => gaugeVal,
                PrecipitationSource.NearestStation => nearestVal,
                PrecipitationSource.ERA5 => era5Val,
                _ => 0
            } + waterVal;

            var x = DateTimeAxis.ToDouble(date);
            var point = new DataPoint(x, value);

            // A day with any water event goes only to the water series, so its colour replaces the
            // source colour, though the height still includes the source value.
            if (waterVal > 0)
                waterBar.Points.Add(point);
            else
                switch (source)
                {
                    case PrecipitationSource.Gauge:
                        gaugeBar.Points.Add(point);
                        break;
                    case PrecipitationSource.NearestStation:
                        nearestBar.Points.Add(point);
                        break;
                    case PrecipitationSource.ERA5:
                        era5Bar.Points.Add(point);
                        break;
                }
        }

        // Only series with points are added to the plot.
        if (gaugeBar.Points.Count > 0) plot.Series.Add(gaugeBar);
        if (nearestBar.Points.Count > 0) plot.Series.Add(nearestBar);
        if (era5Bar.Points.Count > 0) plot.Series.Add(era5Bar);
        if (waterBar.Points.Count > 0) plot.Series.Add(waterBar);

        // Each override is drawn as a faint band in its source colour behind the bars, spanning
        // its start to end dates. No y-limits are set on the band.
        foreach (var o in Overrides)
        {
            var rect = new RectangleAnnotation
            {
                MinimumX = DateTimeAxis.ToDouble(o.StartDate),
                MaximumX = DateTimeAxis.ToDouble(o.EndDate),
                Fill = OxyColor.FromAColor(30, SourceColor(o.Source)),
                Layer = AnnotationLayer.BelowSeries
            };
            plot.Annotations.Add(rect);
        }

        CombinedPlot = plot;
    }

    /// <summary>
    /// Searches from the newest override back. With [ERA5 Jul 1–10, Station Jul 5–20], Jul 7 gives
    /// Station, Jul 3 gives ERA5, and Aug 1 falls back to Gauge. Both ends of a range count as
    /// inside it.
    /// </summary>
    private PrecipitationSource GetSourceForDate(DateTime date)
    {
        for (int i = Overrides.Count - 1; i >= 0; i--)
        {
            var o = Overrides[i];
            if (date >= o.StartDate && date <= o.EndDate)
                return o.Source;
        }
        return PrecipitationSource.Gauge;
    }

    /// <summary>
    /// Unlike the combined plot, the series is always added, even when it has no points.
    /// </summary>
    private OxyPlot.PlotModel BuildSourcePlot(string title, PrecipitationSource source, List<(DateTime Date, double Mm)> data)
    {
        var plot = new OxyPlot.PlotModel
        {
            Title = title,
            TitleFontSize = 12
        };
        AddFixedAxes(plot);

        var barSeries = new LinearBarSeries
        {
            FillColor = SourceColor(source),
            StrokeThickness = 0,
            BarWidth = 1
        };

        foreach (var (date, mm) in data.Where(d => d.Date >= _axisStart && d.Date <= _axisEnd))
        {
            barSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(date), mm));
        }

        plot.Series.Add(barSeries);
        return plot;
    }

    /// <summary>
    /// The x-axis is fixed to the loaded year with a monthly interval. The y-axis starts at 0 mm
    /// with its maximum left automatic. Zoom and pan are off on both, so every plot shares the same
    /// frame.
    /// </summary>
    private void AddFixedAxes(OxyPlot.PlotModel plot)
    {
        plot.Axes.Add(new DateTimeAxis
        {
            Position = AxisPosition.Bottom,
            StringFormat = "MMM dd",
            Minimum = DateTimeAxis.ToDouble(_axisStart),
            Maximum = DateTimeAxis.ToDouble(_axisEnd),
            MajorGridlineStyle = OxyPlot.LineStyle.Solid,
            MajorGridlineColor = OxyColor.FromRgb(230, 230, 230),
            IntervalType = DateTimeIntervalType.Months,
            IsZoomEnabled = false,
            IsPanEnabled = false
        });

        plot.Axes.Add(new LinearAxis
        {
            Position = AxisPosition.Left,
            Title = "mm",
            Minimum = 0,
            MajorGridlineStyle = OxyPlot.LineStyle.Solid,
            MajorGridlineColor = OxyColor.FromRgb(230, 230, 230),
            IsZoomEnabled = false,
            IsPanEnabled = false
        });
    }

    private static OxyColor SourceColor(PrecipitationSource source)
    {
        return source switch
        {
            PrecipitationSource.Gauge => OxyColor.FromRgb(50, 130, 200),
            PrecipitationSource.NearestStation => OxyColor.FromRgb(80, 180, 80),
            PrecipitationSource.ERA5 => OxyColor.FromRgb(200, 100, 50),
            _ => OxyColors.Gray
        };
    }

    // ─── Static Helpers ───

    private async Task<(QualeVexIOTWeatherStationOverviewDto? Nearest, double Km)> FindNearestStationAsync(QualeVexIOTWeatherStationDto thisStation)
    {
        if (AllStations == null || AllStations.Count < 2 || thisStation.Latitude == 0)
            return (null, 0);

        var bestDist = double.MaxValue;
        QualeVexIOTWeatherStationOverviewDto? nearest = null;

        foreach (var other in AllStations.Where(s => s.SerialNumber != _serialNumber))
        {
            var detail = await QualeVexAdminGetWeatherStationData.GetFullWeatherStationDataAsync(_serverConnection, other.SerialNumber);
            if (detail?.Data?.WeatherStation == null || detail.Data.WeatherStation.Latitude == 0) continue;

            var dist = HaversineKm(thisStation.Latitude, thisStation.Longitude,
                detail.Data.WeatherStation.Latitude, detail.Data.WeatherStation.Longitude);
            if (dist < bestDist)
            {
                bestDist = dist;
                nearest = other;
            }
        }

        return (nearest, bestDist);
    }

    /// <summary>
    /// Treats each RainfallValue as a running total and expects records in time order. The rise
    /// since the previous reading is credited to the later reading's day, and drops are counted as
    /// zero. For example, 10.0 on Mar 1 23:00, then 12.5, 3.0 and 4.0 on Mar 2 give Mar 2 a total
    /// of 2.5 + 0 + 1.0 = 3.5. Fewer than two records give an empty list.
    /// </summary>
    private static List<(DateTime Date, double Mm)> BuildDailyTotals(List<RainfallRecord> rainfall)
    {
        if (rainfall.Count < 2) return new List<(DateTime, double)>();

        var panTotals = new Dictionary<DateTime, double>();
        for (int i = 1; i < rainfall.Count; i++)
        {
            double accumIn = rainfall[i].RainfallValue - rainfall[i - 1].RainfallValue;
            if (accumIn < 0) accumIn = 0;

            var day = rainfall[i].RecordDate.Date;
            panTotals.TryAdd(day, 0);
            panTotals[day] += accumIn;
        }

        return panTotals
            .OrderBy(kv => kv.Key)
            .Select(kv => (kv.Key, kv.Value))
            .ToList();
    }

    /// <summary>
    /// Haversine distance between two points given in degrees. 12742 is twice the mean Earth radius
    /// of 6371 km, so the result is in kilometres. One degree of latitude along a meridian comes to
    /// about 111.2 km.
    /// </summary>
    private static double HaversineKm(double lat1, double lon1, double lat2, double lon2)
    {
        var dLat = (lat2 - lat1) * Math.PI / 180.0;
        var dLon = (lon2 - lon1) * Math.PI / 180.0;
        var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(lat1 * Math.PI / 180.0) * Math.Cos(lat2 * Math.PI / 180.0) *
                Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
        return 12742.0 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
    }

    /// <summary>
    /// Links this view model to PrecipitationView.
    /// </summary>
    public override Type? WPFViewType() => typeof(PrecipitationView);
}
