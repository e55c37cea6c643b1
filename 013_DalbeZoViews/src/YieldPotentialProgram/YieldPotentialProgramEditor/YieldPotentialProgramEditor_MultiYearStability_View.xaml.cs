/*
 * Supplies a WPF user control and a section view model that show four stored summary images for a
 * crop planting's multi-year stability: a map legend, a map, a stability-versus-yield-by-zone
 * chart and a field-versus-farm stability chart. The constructor asks the service provider for
 * four image view models and appends them, in that order, to the inherited
 * YieldPotentialProgramEditorImages collection. Nothing is loaded until SetCropPlanting stores the
 * planting and LoadMultiYearStability points each image at its summary-image key. Each load also
 * uses the database info captured from the client device user.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

/// <summary>
/// Interaction logic for YieldPotentialProgramEditor_MultiYearStability_View.xaml
/// </summary>
public partial class YieldPotentialProgramEditor_MultiYearStability_View : System.Windows.Controls.UserControl
{
    public YieldPotentialProgramEditor_MultiYearStability_View()
    {
        // Loads the paired XAML markup; the control has no visual content without this call.
        InitializeComponent();
    }
}

[SRDITransient]
public class YieldPotentialProgramEditor_MultiYearStability_ViewModel : YieldPotentialProgramEditorSection
{
    /// <summary>
    /// Taken from the client device user at construction and handed to every
    /// SetCropPlantingSummaryImage call.
    /// </summary>
    private DBInfo _dbinfo;
    /// <summary>
    /// Stays null until SetCropPlanting runs, and LoadMultiYearStability reads it, so that method
    /// must not run earlier.
    /// </summary>
    private ICropPlanting _cropPlanting = null!;
    private ILogger<YieldPotentialProgramEditor_ViewModel> _logger = null!;

    private readonly CropRecordsWPF.RelayCommand_Factory _relayCommandFactory;

    public override Type WPFViewType()
    {
        return typeof(YieldPotentialProgramEditor_View);
    }

    #region properties

    private YieldPotentialProgramEditorImage_ViewModel _multiYearStabilityMapLegend;
    /// <summary>
    /// Replacing this value only swaps the backing field and raises change notification; the
    /// instance added to YieldPotentialProgramEditorImages in the constructor stays in that
    /// collection.
    /// </summary>
    public YieldPotentialProgramEditorImage_ViewModel MultiYearStabilityMapLegend
    {
        get { return _multiYearStabilityMapLegend; }
        set
        {
            _multiYearStabilityMapLegend = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _multiYearStabilityMap;
    public YieldPotentialProgramEditorImage_ViewModel MultiYearStabilityMap
    {
        get { return _multiYearStabilityMap; }
        set
        {
            _multiYearStabilityMap = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _multiYearStabilityVsYieldByZoneChart;
    public YieldPotentialProgramEditorImage_ViewModel MultiYearStabilityVsYieldByZoneChart
    {
        get { return _multiYearStabilityVsYieldByZoneChart; }
        set
        {
            _multiYearStabilityVsYieldByZoneChart = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _fieldVsFarmStabilityByZoneChart;
    public YieldPotentialProgramEditorImage_ViewModel FieldVsFarmStabilityByZoneChart
    {
        get { return _fieldVsFarmStabilityByZoneChart; }
        set
        {
            _fieldVsFarmStabilityByZoneChart = value;
            RaisePropertyChanged();
        }
    }

    #endregion

    #region GetNew methods

    private readonly IServiceProvider _serviceProvider;

    private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
    {
        // GetRequiredService throws InvalidOperationException when the image view model is not
        // registered, which makes construction of this section fail.
        return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
    }
    #endregion

    public YieldPotentialProgramEditor_MultiYearStability_ViewModel(CropRecordsApp app,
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

        // Each image model must exist before it is added below and before SetCropPlanting can load
        // into it.
        _multiYearStabilityMapLegend = GetNewYieldPotentialProgramEditorImage();
        _multiYearStabilityMap = GetNewYieldPotentialProgramEditorImage();
        _multiYearStabilityVsYieldByZoneChart = GetNewYieldPotentialProgramEditorImage();
        _fieldVsFarmStabilityByZoneChart = GetNewYieldPotentialProgramEditorImage();

        // The add order (legend, map, then the two charts) fixes the order in which code walking
        // the collection visits the images.
        YieldPotentialProgramEditorImages.Add(_multiYearStabilityMapLegend);
        YieldPotentialProgramEditorImages.Add(_multiYearStabilityMap);
        YieldPotentialProgramEditorImages.Add(_multiYearStabilityVsYieldByZoneChart);
        YieldPotentialProgramEditorImages.Add(_fieldVsFarmStabilityByZoneChart);
    }

    /// <summary>
    /// Each call replaces the stored planting and reloads all four images for it, so calling again
    /// with another planting refreshes the whole section.
    /// </summary>
    public void SetCropPlanting(CropRecordsPCL.Models.ICropPlanting cropPlanting)
    {
        _cropPlanting = cropPlanting;
        LoadData();
    }

    private void LoadData()
    {
        LoadMultiYearStability();
    }

    /// <summary>
    /// Builds each summary-image key from the current planting through the static
    /// ICropPlantingSummaryImagesManager helpers. Each key goes to the matching image model
    /// together with the database info and a caption. The four loads do not depend on one another
    /// and run in the same order as the collection.
    /// </summary>
    private void LoadMultiYearStability()
    {
        // YPP Multi Year Stability
        _multiYearStabilityMapLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPMultiYearStabilityMapLegend(_cropPlanting), "MultiYear Stability Legend", "");
        _multiYearStabilityMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPMultiYearStabilityMap(_cropPlanting), "MultiYear Stability Map", "");
        _multiYearStabilityVsYieldByZoneChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPMultiYearStabilityVsYieldByZoneChart(_cropPlanting), "MultiYear Stability Vs Yield By Zone Chart", "");
        _fieldVsFarmStabilityByZoneChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPFieldVsFarmStabilityByZoneChart(_cropPlanting), "Field vs Farm Stability By Zone", "");
    }

    public override void RefreshChildTabbedViews()
    {
        // child tabbed view will be refreshed when user clicks on them to activate as child view
        base.RefreshChildTabbedViews();
    }
    public override void Dispose()
    {
        // dispose the base data
        base.Dispose();
    }
}
