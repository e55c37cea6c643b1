/*
 * Supplies a WPF user control and a section view model showing four stored summary images for a
 * crop planting's profit: a map legend, a profit map, an actual-versus-expected profit chart and
 * an expenses-versus-income chart. The constructor obtains the image view models from the service
 * provider and adds them to the inherited YieldPotentialProgramEditorImages collection.
 * SetCropPlanting stores the planting, and LoadElnoRexSummary points each image at its key.
 * RefreshChildTabbedViews passes the section's TabbedView to each collected image before calling
 * the base.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

/// <summary>
/// Interaction logic for YieldPotentialProgramEditor_ProfitMap_View.xaml
/// </summary>
public partial class YieldPotentialProgramEditor_ProfitMap_View : System.Windows.Controls.UserControl
{
    public YieldPotentialProgramEditor_ProfitMap_View()
    {
        // Loads the paired XAML markup for the control.
        InitializeComponent();
    }
}

[SRDITransient]
public class YieldPotentialProgramEditor_ProfitMap_ViewModel : YieldPotentialProgramEditorSection
{
    /// <summary>
    /// Read once from the client device user in the constructor and passed to every image load.
    /// </summary>
    private DBInfo _dbinfo;
    /// <summary>
    /// Null until SetCropPlanting runs, and LoadElnoRexSummary depends on that.
    /// </summary>
    private ICropPlanting _cropPlanting = null!;
    private ILogger<YieldPotentialProgramEditor_ViewModel> _logger = null!;

    private readonly CropRecordsWPF.RelayCommand_Factory _relayCommandFactory;

    public override Type WPFViewType()
    {
        return typeof(YieldPotentialProgramEditor_View);
    }

    #region properties

    private YieldPotentialProgramEditorImage_ViewModel _profitMapLegend;
    /// <summary>
    /// The setter swaps only the field and raises notification; the collection still holds the
    /// instance added in the constructor.
    /// </summary>
    public YieldPotentialProgramEditorImage_ViewModel ProfitMapLegend
    {
        get { return _profitMapLegend; }
        set
        {
            _profitMapLegend = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _profitMap;
    public YieldPotentialProgramEditorImage_ViewModel ProfitMap
    {
        get { return _profitMap; }
        set
        {
            _profitMap = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _actualVsExpectedProfitChart;
    public YieldPotentialProgramEditorImage_ViewModel ActualVsExpectedProfitChart
    {
        get { return _actualVsExpectedProfitChart; }
        set
        {
            _actualVsExpectedProfitChart = value;
            RaisePropertyChanged();
        }
    }

    private YieldPotentialProgramEditorImage_ViewModel _expensesVsIncomeChart;
    public YieldPotentialProgramEditorImage_ViewModel ExpensesVsIncomeChart
    {
        get { return _expensesVsIncomeChart; }
        set
        {
            _expensesVsIncomeChart = value;
            RaisePropertyChanged();
        }
    }
    #endregion

    #region GetNew methods

    private readonly IServiceProvider _serviceProvider;

    private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
    {
        // Throws when the image view model has no registration, which makes construction of the
        // section fail.
        return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
    }
    #endregion

    public YieldPotentialProgramEditor_ProfitMap_ViewModel(CropRecordsApp app,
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


        // All four models exist before the adds below, so the collection holds no null entries.
        _profitMapLegend = GetNewYieldPotentialProgramEditorImage();
        _profitMap = GetNewYieldPotentialProgramEditorImage();
        _actualVsExpectedProfitChart = GetNewYieldPotentialProgramEditorImage();
        _expensesVsIncomeChart = GetNewYieldPotentialProgramEditorImage();

        // Add order sets the order RefreshChildTabbedViews visits: legend, map, then the two
        // charts.
        YieldPotentialProgramEditorImages.Add(_profitMapLegend);
        YieldPotentialProgramEditorImages.Add(_profitMap);
        YieldPotentialProgramEditorImages.Add(_actualVsExpectedProfitChart);
        YieldPotentialProgramEditorImages.Add(_expensesVsIncomeChart);
    }

    public void SetCropPlanting(CropRecordsPCL.Models.ICropPlanting cropPlanting)
    {
        // Assigning before LoadData matters because the load reads this field; each call reloads
        // every image for the given planting.
        _cropPlanting = cropPlanting;
        LoadData();
    }

    private void LoadData()
    {
        LoadElnoRexSummary();
    }

    /// <summary>
    /// Each manager helper turns the current planting into a summary-image key, and the image model
    /// receives it with the database info and a caption.
    /// </summary>
    private void LoadElnoRexSummary()
    {
        // YPP Profit Maps
        _profitMapLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPProfitMapLegend(_cropPlanting), "Profit Map Legend", "");
        _profitMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YppProfitMap(_cropPlanting), "Profit Map", "");
        _actualVsExpectedProfitChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YppActualVsExpectedProfitChart(_cropPlanting), "Actual vs Expected Profit Chart", "");
        _expensesVsIncomeChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YppExpensesVsIncomeChart(_cropPlanting), "Expenses vs Income", "");
    }

    public override void RefreshChildTabbedViews()
    {
        // TabbedView goes to every image before the base refresh, so all images share the
        // section's host when that refresh runs.
        foreach (var item in YieldPotentialProgramEditorImages) { item.TabbedView = TabbedView; }
        base.RefreshChildTabbedViews();
    }
    public override void Dispose()
    {
        // dispose the base data
        base.Dispose();
    }
}
