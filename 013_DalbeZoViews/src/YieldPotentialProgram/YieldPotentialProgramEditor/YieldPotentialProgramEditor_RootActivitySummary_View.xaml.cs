/*
 * Supplies a WPF user control and a section view model that show two stored summary images for a
 * crop planting's root activity: a root activity chart and a date-of-first-root-access chart. The
 * constructor requests both image view models from the service provider and adds them to the
 * inherited YieldPotentialProgramEditorImages collection. SetCropPlanting stores the planting and
 * loads both images. RefreshChildTabbedViews hands the section's TabbedView to each collected
 * image before the base refresh.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Timers;
using System.Windows;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

/// <summary>
/// Interaction logic for YieldPotentialProgramEditor_RootActivitySummary_View.xaml
/// </summary>
public partial class YieldPotentialProgramEditor_RootActivitySummary_View : System.Windows.Controls.UserControl
{
    public YieldPotentialProgramEditor_RootActivitySummary_View()
    {
        // Loads the paired XAML markup.
        InitializeComponent();
    }
}

[SRDITransient]
public class YieldPotentialProgramEditor_RootActivitySummary_ViewModel : YieldPotentialProgramEditorSection
{
    private DBInfo _dbinfo;
    /// <summary>
    /// Null until SetCropPlanting runs; LoadElnoRexSummary reads it, so that method must not run
    /// earlier.
    /// </summary>
    private ICropPlanting _cropPlanting = null!;
    private ILogger<YieldPotentialProgramEditor_ViewModel> _logger = null!;

    private readonly CropRecordsWPF.RelayCommand_Factory _relayCommandFactory;

    public override Type WPFViewType()
    {
        return typeof(YieldPotentialProgramEditor_View);
    }

    #region properties

    private YieldPotentialProgramEditorImage_ViewModel _rootActivitySummaryChart;
    /// <summary>
    /// Replacing this swaps only the field and notifies bindings; the instance added in the
    /// constructor stays in the collection.
    /// </summary>
    public YieldPotentialProgramEditorImage_ViewModel RootActivitySummaryChart
    {
        get { return _rootActivitySummaryChart; }
        set
        {
            _rootActivitySummaryChart = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _rootActivitySummaryDateChart;
    public YieldPotentialProgramEditorImage_ViewModel RootActivitySummaryDateChart
    {
        get { return _rootActivitySummaryDateChart; }
        set
        {
            _rootActivitySummaryDateChart = value;
            RaisePropertyChanged();
        }
    }
    #endregion

    #region GetNew methods

    private readonly IServiceProvider _serviceProvider;

    private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
    {
        // Throws if the image view model is not registered, so construction fails instead of
        // holding a null image.
        return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
    }
    #endregion

    public YieldPotentialProgramEditor_RootActivitySummary_ViewModel(CropRecordsApp app,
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

        // Both models are created before being added, so the collection holds two real entries,
        // the chart first and then the date chart.
        _rootActivitySummaryChart = GetNewYieldPotentialProgramEditorImage();
        _rootActivitySummaryDateChart = GetNewYieldPotentialProgramEditorImage();

        YieldPotentialProgramEditorImages.Add(_rootActivitySummaryChart);
        YieldPotentialProgramEditorImages.Add(_rootActivitySummaryDateChart);
    }

    public void SetCropPlanting(CropRecordsPCL.Models.ICropPlanting cropPlanting)
    {
        // Set before loading because the load reads this field; a later call reloads both charts
        // for the new planting.
        _cropPlanting = cropPlanting;
        LoadData();
    }

    private void LoadData()
    {
        LoadElnoRexSummary();
    }

    /// <summary>
    /// Each manager helper derives a key from the current planting, and the image model receives it
    /// with the database info and a caption.
    /// </summary>
    private void LoadElnoRexSummary()
    {
        // YPP Root Activity Summary Chart
        _rootActivitySummaryChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPRootActivitySummaryChart(_cropPlanting), "Root Activity Chart", "");
        _rootActivitySummaryDateChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPRootActivitySummaryDateChart(_cropPlanting), "Date Of First Root Access Chart", "");
    }

    public override void RefreshChildTabbedViews()
    {
        // TabbedView is copied before the base refresh, so both charts share the section's host
        // when that refresh runs.
        foreach (var item in YieldPotentialProgramEditorImages) { item.TabbedView = TabbedView; }
        base.RefreshChildTabbedViews();
    }
    public override void Dispose()
    {
        // dispose the base data
        base.Dispose();
    }
}
