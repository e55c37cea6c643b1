/*
 * Holds two image view models, a SWAT map legend and a SWAT map, for one section of the yield
 * potential program editor. The constructor resolves both from the service provider and registers
 * them in the inherited YieldPotentialProgramEditorImages collection. SetCropPlanting stores the
 * planting and loads both images through the client device user's DBInfo. RefreshChildTabbedViews
 * passes the section's TabbedView down to both images. Neither image has content before
 * SetCropPlanting is called.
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
public class YieldPotentialProgramEditor_SwatMap_ViewModel : YieldPotentialProgramEditorSection
{
    private DBInfo _dbinfo;

    /// <summary>
    /// Null until SetCropPlanting runs; LoadSwatMapsData passes it to both lookups.
    /// </summary>
    private CropRecordsPCL.Models.ICropPlanting _cropPlanting;

    private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;

    private readonly RelayCommand_Factory _relayCommandFactory;

    /// <summary>
    /// Created and registered once in the constructor. Replacing it through the property setter
    /// does not update the registered collection.
    /// </summary>
    private YieldPotentialProgramEditorImage_ViewModel _swatMapLegendViewModel;

    private YieldPotentialProgramEditorImage_ViewModel _swatMapViewModel;

    private readonly IServiceProvider _serviceProvider;

    #region View model type

    public override Type WPFViewType()
    {
        return typeof(YieldPotentialProgramEditor_View);
    }
    #endregion View model type

    #region Public properties 
    public YieldPotentialProgramEditorImage_ViewModel SwatMapLegendViewModel
    {
        get
        {
            return _swatMapLegendViewModel;
        }
        set
        {
            _swatMapLegendViewModel = value;
            RaisePropertyChanged("SwatMapLegendViewModel");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel SwatMapViewModel
    {
        get
        {
            return _swatMapViewModel;
        }
        set
        {
            _swatMapViewModel = value;
            RaisePropertyChanged("SwatMapViewModel");
        }
    }


    /// <summary>
    /// Throws if no image view model is registered. The two images are separate objects only if the
    /// registration is not a singleton.
    /// </summary>
    private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
    {
        return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
    }

    #endregion Public properties
 
    #region Constructor

    /// <summary>
    /// Both images are created and registered here, but they stay empty until SetCropPlanting runs.
    /// </summary>
    public YieldPotentialProgramEditor_SwatMap_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;

        App = app;
        _dbinfo = clientDeviceUser.dbinfo;
        _logger = logger;
        _relayCommandFactory = relayCommandFactory;
  
        _swatMapLegendViewModel = GetNewYieldPotentialProgramEditorImage();
        _swatMapViewModel = GetNewYieldPotentialProgramEditorImage();
     

        YieldPotentialProgramEditorImages.Add(_swatMapLegendViewModel);
        YieldPotentialProgramEditorImages.Add(_swatMapViewModel);
    }
    #endregion Constructor
 
    #region Other
    /// <summary>
    /// Calling this again with another planting reloads both images from it.
    /// </summary>
    public void SetCropPlanting(CropRecordsPCL.Models.ICropPlanting cropPlanting)
    {
        _cropPlanting = cropPlanting;
        LoadData();
    }

    private void LoadData()
    { 
        LoadSwatMapsData();
    }

    /// <summary>
    /// Both calls pass the DBInfo, the manager's lookup for the stored planting, a display title
    /// and an empty final argument.
    /// </summary>
    private void LoadSwatMapsData()
    {
        _swatMapLegendViewModel.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSwatMapLegend(_cropPlanting), "SWAT Map Legend", "");
        _swatMapViewModel.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSwatMap(_cropPlanting), "SWAT Map", "");
    }

    /// <summary>
    /// Images receive the TabbedView before the base refresh runs.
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
