/*
 * Supplies a WPF user control and a section view model showing four stored summary images for a
 * crop planting's multi-year yield: a map legend, a map, a zone-average yield chart and a
 * yield-percent-of-average-by-zone chart. The constructor requests the four image view models from
 * the service provider and appends them to the inherited YieldPotentialProgramEditorImages
 * collection. SetCropPlanting must be called before anything is loaded. RefreshChildTabbedViews
 * copies the section's TabbedView onto every image in that collection before the base refresh
 * runs.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Timers;
using System.Windows;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

/// <summary>
/// Interaction logic for YieldPotentialProgramEditor_MultiYearYieldMap_View.xaml
/// </summary>
public partial class YieldPotentialProgramEditor_MultiYearYieldMap_View : System.Windows.Controls.UserControl
{
    public YieldPotentialProgramEditor_MultiYearYieldMap_View()
    {
        // Loads the paired XAML markup; the control has no content without it.
        InitializeComponent();
    }
}

[SRDITransient]
public class YieldPotentialProgramEditor_MultiYearYieldMap_ViewModel : YieldPotentialProgramEditorSection
{
    private DBInfo _dbinfo;
    /// <summary>
    /// Null until SetCropPlanting assigns it, and LoadMultiYearYieldMaps reads it, so loading
    /// relies on that call coming first.
    /// </summary>
    private ICropPlanting _cropPlanting = null!;
    private ILogger<YieldPotentialProgramEditor_ViewModel> _logger = null!;

    private readonly CropRecordsWPF.RelayCommand_Factory _relayCommandFactory;

    public override Type WPFViewType()
    {
        return typeof(YieldPotentialProgramEditor_View);
    }

    #region properties

    private YieldPotentialProgramEditorImage_ViewModel _multiYearYieldMapLegend;
    /// <summary>
    /// Setting this swaps only the backing field and notifies bindings. The collection entry added
    /// in the constructor keeps the old instance, so RefreshChildTabbedViews does not reach a
    /// replacement.
    /// </summary>
    public YieldPotentialProgramEditorImage_ViewModel MultiYearYieldMapLegend
    {
        get { return _multiYearYieldMapLegend; }
        set
        {
            _multiYearYieldMapLegend = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _multiYearYieldMap;
    public YieldPotentialProgramEditorImage_ViewModel MultiYearYieldMap
    {
        get { return _multiYearYieldMap; }
        set
        {
            _multiYearYieldMap = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _multiYearYieldByZoneAvgChart;
    public YieldPotentialProgramEditorImage_ViewModel MultiYearYieldByZoneAvgChart
    {
        get { return _multiYearYieldByZoneAvgChart; }
        set
        {
            _multiYearYieldByZoneAvgChart = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _multiYearYieldByZoneByCropChart;
    public YieldPotentialProgramEditorImage_ViewModel MultiYearYieldByZoneByCropChart
    {
        get { return _multiYearYieldByZoneByCropChart; }
        set
        {
            _multiYearYieldByZoneByCropChart = value;
            RaisePropertyChanged();
        }
    }

    #endregion

    #region GetNew methods

    private readonly IServiceProvider _serviceProvider;

    private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
    {
        // GetRequiredService throws if no registration exists for the image view model, so
        // construction fails rather than producing a null image.
        return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
    }
    #endregion

    public YieldPotentialProgramEditor_MultiYearYieldMap_ViewModel(CropRecordsApp app,
                                                           CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
                                                           ILogger<YieldPotentialProgramEditor_ViewModel> logger,
                                                           CropRecordsWPF.RelayCommand_Factory relayCommandFactory,
                                                           IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        App = app;
        _dbinfo = clientDeviceUser.dbinfo;
        _logger = logger;
        _relayCommandFactory = relayCommandFactory;

        // Created before the adds below so that every collection entry is a real image model.
        _multiYearYieldMapLegend = GetNewYieldPotentialProgramEditorImage();
        _multiYearYieldMap = GetNewYieldPotentialProgramEditorImage();
        _multiYearYieldByZoneAvgChart = GetNewYieldPotentialProgramEditorImage();
        _multiYearYieldByZoneByCropChart = GetNewYieldPotentialProgramEditorImage();

        // Collection order here is the order RefreshChildTabbedViews walks: legend, map,
        // zone-average chart, then the by-crop chart.
        YieldPotentialProgramEditorImages.Add(_multiYearYieldMapLegend);
        YieldPotentialProgramEditorImages.Add(_multiYearYieldMap);
        YieldPotentialProgramEditorImages.Add(_multiYearYieldByZoneAvgChart);
        YieldPotentialProgramEditorImages.Add(_multiYearYieldByZoneByCropChart);
    }

    public void SetCropPlanting(CropRecordsPCL.Models.ICropPlanting cropPlanting)
    {
        // Storing the planting first matters because LoadData reads the field; a repeated call
        // reloads all four images for the new planting.
        _cropPlanting = cropPlanting;
        LoadData();
    }

    private void LoadData()
    {
        LoadMultiYearYieldMaps();
    }

    /// <summary>
    /// Each ICropPlantingSummaryImagesManager helper derives a key from the current planting. The
    /// image model receives that key with the database info and a caption; the fourth caption reads
    /// differently from its property name.
    /// </summary>
    private void LoadMultiYearYieldMaps()
    {
        // YPP Multi Year Yield Maps
        _multiYearYieldMapLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPMultiYearYieldMapLegend(_cropPlanting), "MultiYear Yield Legend", "");
        _multiYearYieldMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPMultiYearYieldMap(_cropPlanting), "MultiYear Yield Map", "");
        _multiYearYieldByZoneAvgChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPMultiYearYieldByZoneAvgChart(_cropPlanting), "Multi Year Yield By Zone Chart", "");
        _multiYearYieldByZoneByCropChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPMultiYearYieldByZoneByCropChart(_cropPlanting), "Yield % of Average By Zone", "");
    }

    public override void RefreshChildTabbedViews()
    {
        // Every image must share the section's TabbedView before the base refresh runs, so the
        // assignment comes first; an image added to the collection later gets it only on the next
        // refresh.
        foreach (var item in YieldPotentialProgramEditorImages) { item.TabbedView = TabbedView; }
        base.RefreshChildTabbedViews();
    }
    public override void Dispose()
    {
        // dispose the base data
        base.Dispose();
    }
}
