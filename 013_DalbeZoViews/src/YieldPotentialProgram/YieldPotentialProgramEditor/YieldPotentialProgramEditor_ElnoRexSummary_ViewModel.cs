/*
 * Holds six image view models for the ElnoRex summary section of the yield potential program
 * editor and fills them from a crop planting. The constructor resolves each image from the service
 * provider and adds it to the inherited YieldPotentialProgramEditorImages collection.
 * SetCropPlanting stores the planting, then asks every image to load its summary image using the
 * DBInfo taken from the client device user. RefreshChildTabbedViews copies the section's
 * TabbedView onto each registered image before the base class refresh runs. No image has content
 * until SetCropPlanting has been called at least once.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using Microsoft.Extensions.Logging;
using CropRecordsWPF;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

[SRDITransient]
public class YieldPotentialProgramEditor_ElnoRexSummary_ViewModel : YieldPotentialProgramEditorSection
{
    /// <summary>
    /// Captured once from the client device user in the constructor and handed to every image load.
    /// </summary>
    private DBInfo _dbinfo;

    /// <summary>
    /// Null until SetCropPlanting is called; LoadElnoRexSummary passes it to each summary-image
    /// lookup.
    /// </summary>
    private CropRecordsPCL.Models.ICropPlanting _cropPlanting;

    private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;

    private readonly RelayCommand_Factory _relayCommandFactory;


    private YieldPotentialProgramEditorImage_ViewModel _elnoRexSummaryLegend;
    private YieldPotentialProgramEditorImage_ViewModel _elnoRexSummaryMap1;
    private YieldPotentialProgramEditorImage_ViewModel _elnoRexSummaryMap2;
    private YieldPotentialProgramEditorImage_ViewModel _elnoRexSummaryMap3;
    private YieldPotentialProgramEditorImage_ViewModel _elnoRexSummaryElnoRexMapVsYield;
    private YieldPotentialProgramEditorImage_ViewModel _elnoRexSummaryCorrelationReport;

    private readonly IServiceProvider _serviceProvider;

    #region View model type
    /// <summary>
    /// The SoilTestSummary and SwatMap sections in this folder return this same editor view type.
    /// </summary>
    public override Type WPFViewType()
    {
        return typeof(YieldPotentialProgramEditor_View);
    }
    #endregion View model type

    #region Public properties
    /// <summary>
    /// Setters on these image properties replace only the backing field. The instance added to
    /// YieldPotentialProgramEditorImages in the constructor stays in that collection, while
    /// LoadElnoRexSummary loads into whatever the field holds now.
    /// </summary>
    public YieldPotentialProgramEditorImage_ViewModel ElnoRexSummaryLegend
    {
        get
        {
            return _elnoRexSummaryLegend;
        }
        set
        {
            _elnoRexSummaryLegend = value;
            RaisePropertyChanged("ElnoRexSummaryLegend");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel ElnoRexSummaryMap1
    {
        get
        {
            return _elnoRexSummaryMap1;
        }
        set
        {
            _elnoRexSummaryMap1 = value;
            RaisePropertyChanged("ElnoRexSummaryMap1");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel ElnoRexSummaryMap2
    {
        get
        {
            return _elnoRexSummaryMap2;
        }
        set
        {
            _elnoRexSummaryMap2 = value;
            RaisePropertyChanged("ElnoRexSummaryMap2");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel ElnoRexSummaryMap3
    {
        get
        {
            return _elnoRexSummaryMap3;
        }
        set
        {
            _elnoRexSummaryMap3 = value;
            RaisePropertyChanged("ElnoRexSummaryMap3");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel ElnoRexSummaryElnoRexMapVsYield
    {
        get
        {
            return _elnoRexSummaryElnoRexMapVsYield;
        }
        set
        {
            _elnoRexSummaryElnoRexMapVsYield = value;
            RaisePropertyChanged("ElnoRexSummaryElnoRexMapVsYield");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel ElnoRexSummaryCorrelationReport
    {
        get
        {
            return _elnoRexSummaryCorrelationReport;
        }
        set
        {
            _elnoRexSummaryCorrelationReport = value;
            RaisePropertyChanged("ElnoRexSummaryCorrelationReport");
        }
    }

    /// <summary>
    /// GetRequiredService throws if no image view model is registered. The six fields are distinct
    /// objects only if that registration is not a singleton.
    /// </summary>
    private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
    {
        return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
    }

    #endregion Public properties


    #region Constructor

    /// <summary>
    /// All six images are created and registered here, but they stay empty until SetCropPlanting
    /// supplies a planting.
    /// </summary>
    public YieldPotentialProgramEditor_ElnoRexSummary_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        App = app;
        _dbinfo = clientDeviceUser.dbinfo;
        _logger = logger;
        _relayCommandFactory = relayCommandFactory;

        _elnoRexSummaryLegend = GetNewYieldPotentialProgramEditorImage();
        _elnoRexSummaryMap1 = GetNewYieldPotentialProgramEditorImage();
        _elnoRexSummaryMap2 = GetNewYieldPotentialProgramEditorImage();
        _elnoRexSummaryMap3 = GetNewYieldPotentialProgramEditorImage();
        _elnoRexSummaryElnoRexMapVsYield = GetNewYieldPotentialProgramEditorImage();
        _elnoRexSummaryCorrelationReport = GetNewYieldPotentialProgramEditorImage();

        // Registering each image here is what lets RefreshChildTabbedViews reach it. An image
        // created but not added would never receive the TabbedView.
        YieldPotentialProgramEditorImages.Add(_elnoRexSummaryLegend);
        YieldPotentialProgramEditorImages.Add(_elnoRexSummaryMap1);
        YieldPotentialProgramEditorImages.Add(_elnoRexSummaryMap2);
        YieldPotentialProgramEditorImages.Add(_elnoRexSummaryMap3);
        YieldPotentialProgramEditorImages.Add(_elnoRexSummaryElnoRexMapVsYield);
        YieldPotentialProgramEditorImages.Add(_elnoRexSummaryCorrelationReport);
    }


    #endregion Constructor

    #region Other
    /// <summary>
    /// Main way to give the section content. Calling it again with another planting reloads all six
    /// images from that planting.
    /// </summary>
    public void SetCropPlanting(CropRecordsPCL.Models.ICropPlanting cropPlanting)
    {
        _cropPlanting = cropPlanting;
        LoadData();
    }

    private void LoadData()
    {
        LoadElnoRexSummary();
    }

    /// <summary>
    /// Each image gets the DBInfo, the manager's lookup result for the current planting, and a
    /// display title. Maps 1 to 3 pass "Title" as the last argument, while the legend, map-vs-yield
    /// and correlation report pass an empty string.
    /// </summary>
    private void LoadElnoRexSummary()
    {
        _elnoRexSummaryLegend.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPElnoRexSummaryLegend(_cropPlanting), "SWAT Cam Summary Legend", "");
        _elnoRexSummaryMap1.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPElnoRexSummaryMap1(_cropPlanting), "SWAT Cam Summary Map 1", "Title");
        _elnoRexSummaryMap2.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPElnoRexSummaryMap2(_cropPlanting), "SWAT Cam Summary Map 2", "Title");
        _elnoRexSummaryMap3.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPElnoRexSummaryMap3(_cropPlanting), "SWAT Cam Summary Map 3", "Title");
        _elnoRexSummaryElnoRexMapVsYield.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPElnoRexSummaryElnoRexMapVsYield(_cropPlanting), "SWAT Cam Summary Map Vs Yield", "");
        _elnoRexSummaryCorrelationReport.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPElnoRexSummaryCorrelationReport(_cropPlanting), "Correlation Report", "");
    }

    /// <summary>
    /// The images get the section's current TabbedView before base.RefreshChildTabbedViews runs, so
    /// they already carry it when the base refresh happens.
    /// </summary>
    public override void RefreshChildTabbedViews()
    {
        // Update image columns to the new tabbed view
        foreach (YieldPotentialProgramEditorImage_ViewModel image in YieldPotentialProgramEditorImages)
        {
            image.TabbedView = TabbedView;
        }

        base.RefreshChildTabbedViews();
    }

    #endregion Other


    #region IDisposable Support
    /// <summary>
    /// Delegates entirely to the base class disposal.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
    }
    #endregion IDisposable Support
}
