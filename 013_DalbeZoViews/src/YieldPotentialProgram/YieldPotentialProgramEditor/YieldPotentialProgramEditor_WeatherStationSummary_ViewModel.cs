/*
 * Provides the weather station summary section of the yield analytics editor as a single chart
 * image. The constructor resolves one image view model and adds it to the inherited image list.
 * Each call to SetCropPlanting points that same image at the planting's stored weather station
 * summary chart. RefreshChildTabbedViews passes the section's tabbed view on to the image.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using OxyPlot;
using SkiaSharp;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

[SRDITransient]
public class YieldPotentialProgramEditor_WeatherStationSummary_ViewModel: YieldPotentialProgramEditorSection
{
    private readonly IServiceProvider _serviceProvider;
    public override System.Type WPFViewType()
    {
        return typeof(YieldPotentialProgramEditor_View);
    }

    private DBInfo _dbinfo;
    private ICropPlanting _cropPlanting;
    private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
    private readonly RelayCommand_Factory _relayCommandFactory;

    public YieldPotentialProgramEditor_WeatherStationSummary_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        this.App = app;
        this._dbinfo = clientDeviceUser.dbinfo;
        _logger = logger;
        _relayCommandFactory = relayCommandFactory;
        // Created once and reused; every later SetCropPlanting reloads this same image rather than
        // replacing it.
        this._weatherStationSummaryChart = GetNewYieldPotentialProgramEditorImage();
        this.YieldPotentialProgramEditorImages.Add(this._weatherStationSummaryChart);
    }
    private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
    {
        return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
    }

    /// <summary>
    /// Called by the editor's LoadResultData, both on the first load and again after auto
    /// generation.
    /// </summary>
    public void SetCropPlanting(ICropPlanting cropPlanting)
    {
        _cropPlanting = cropPlanting;
        LoadData();
    }

    private void LoadData()
    {
        LoadElnoRexSummary();
    }

    private YieldPotentialProgramEditorImage_ViewModel? _weatherStationSummaryChart;
    public YieldPotentialProgramEditorImage_ViewModel? WeatherStationSummaryChart
    {
        get
        {
            return _weatherStationSummaryChart;
        }
        set
        {
            _weatherStationSummaryChart = value;
            RaisePropertyChanged(nameof(WeatherStationSummaryChart));
        }
    }

    private void LoadElnoRexSummary()
    {
        // Uses the database info taken from the user at construction, the chart key for the
        // current planting, a fixed title and an empty final argument.
        this._weatherStationSummaryChart.SetCropPlantingSummaryImage(this._dbinfo, ICropPlantingSummaryImagesManager.YPPWeatherStationSummaryChart(this._cropPlanting), "Weather Station Summary Charts", "");
    }
    /// <summary>
    /// Hands this section's TabbedView to each registered image before the base refresh.
    /// </summary>
    public override void RefreshChildTabbedViews()
    {
        foreach (var image in YieldPotentialProgramEditorImages)
        {
            image.TabbedView = this.TabbedView;
        }
        base.RefreshChildTabbedViews();
    }
    public override void Dispose()
    {
        base.Dispose();
    }
}
