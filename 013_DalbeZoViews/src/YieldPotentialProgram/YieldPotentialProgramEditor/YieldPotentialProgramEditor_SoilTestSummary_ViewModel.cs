/*
 * Holds ten image view models for the soil test summary section of the yield potential program
 * editor and loads them from a crop planting. The set is one legend plus nutrient maps for N, P,
 * K, S, OM, PH, salinity, Cu and Zn. The constructor resolves each image from the service provider
 * and registers it in the inherited YieldPotentialProgramEditorImages collection. SetCropPlanting
 * stores the planting, then LoadSoilTestSummary loads every image through the shared DBInfo.
 * RefreshChildTabbedViews pushes the section's TabbedView into the registered images. Dispose
 * releases the ten images before the base class disposal runs.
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
public class YieldPotentialProgramEditor_SoilTestSummary_ViewModel : YieldPotentialProgramEditorSection
{
    /// <summary>
    /// Taken from the client device user at construction and reused for every image load.
    /// </summary>
    private DBInfo _dbinfo;

    /// <summary>
    /// Null until SetCropPlanting runs; every lookup in LoadSoilTestSummary reads it.
    /// </summary>
    private CropRecordsPCL.Models.ICropPlanting _cropPlanting;

    private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;

    private readonly RelayCommand_Factory _relayCommandFactory;


    /// <summary>
    /// The legend and the nine nutrient maps are each created once in the constructor. Each is
    /// exposed through a matching property and disposed in Dispose.
    /// </summary>
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryLegend;
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryNutrientMapN;
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryNutrientMapP;
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryNutrientMapK;
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryNutrientMapS;
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryNutrientMapOm;
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryNutrientMapPh;
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryNutrientMapSalinity;
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryNutrientMapCu;
    private YieldPotentialProgramEditorImage_ViewModel _soilTestSummaryNutrientMapZn;
    /// <summary>
    /// Used only by GetNewYieldPotentialProgramEditorImage to resolve image view models.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;

    #region View model type
    /// <summary>
    /// Same editor view type as the ElnoRex summary and SwatMap sections return.
    /// </summary>
    public override Type WPFViewType()
    {
        return typeof(YieldPotentialProgramEditor_View);
    }
    #endregion View model type

    #region Public properties

    /// <summary>
    /// Setters here replace only the backing field. The collection keeps the instance registered by
    /// the constructor, while loading and Dispose act on whatever the field now holds.
    /// </summary>
    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryLegend
    {
        get
        {
            return _soilTestSummaryLegend;
        }
        set
        {
            _soilTestSummaryLegend = value;
            RaisePropertyChanged("SoilTestSummaryLegend");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryNutrientMapN
    {
        get
        {
            return _soilTestSummaryNutrientMapN;
        }
        set
        {
            _soilTestSummaryNutrientMapN = value;
            RaisePropertyChanged("SoilTestSummaryNutrientMapN");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryNutrientMapP
    {
        get
        {
            return _soilTestSummaryNutrientMapP;
        }
        set
        {
            _soilTestSummaryNutrientMapP = value;
            RaisePropertyChanged("SoilTestSummaryNutrientMapP");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryNutrientMapK
    {
        get
        {
            return _soilTestSummaryNutrientMapK;
        }
        set
        {
            _soilTestSummaryNutrientMapK = value;
            RaisePropertyChanged("SoilTestSummaryNutrientMapK");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryNutrientMapS
    {
        get
        {
            return _soilTestSummaryNutrientMapS;
        }
        set
        {
            _soilTestSummaryNutrientMapS = value;
            RaisePropertyChanged("SoilTestSummaryNutrientMapS");
        }
    }

    /// <summary>
    /// The property is spelled OM while its field is spelled Om. The string passed to
    /// RaisePropertyChanged must match the property name for WPF bindings to refresh.
    /// </summary>
    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryNutrientMapOM
    {
        get
        {
            return _soilTestSummaryNutrientMapOm;
        }
        set
        {
            _soilTestSummaryNutrientMapOm = value;
            RaisePropertyChanged("SoilTestSummaryNutrientMapOM");
        }
    }

    /// <summary>
    /// Same naming split as the OM map: the property is PH and the field is Ph, and the
    /// notification string follows the property.
    /// </summary>
    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryNutrientMapPH
    {
        get
        {
            return _soilTestSummaryNutrientMapPh;
        }
        set
        {
            _soilTestSummaryNutrientMapPh = value;
            RaisePropertyChanged("SoilTestSummaryNutrientMapPH");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryNutrientMapSalinity
    {
        get
        {
            return _soilTestSummaryNutrientMapSalinity;
        }
        set
        {
            _soilTestSummaryNutrientMapSalinity = value;
            RaisePropertyChanged("SoilTestSummaryNutrientMapSalinity");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryNutrientMapCu
    {
        get
        {
            return _soilTestSummaryNutrientMapCu;
        }
        set
        {
            _soilTestSummaryNutrientMapCu = value;
            RaisePropertyChanged("SoilTestSummaryNutrientMapCu");
        }
    }

    public YieldPotentialProgramEditorImage_ViewModel SoilTestSummaryNutrientMapZn
    {
        get
        {
            return _soilTestSummaryNutrientMapZn;
        }
        set
        {
            _soilTestSummaryNutrientMapZn = value;
            RaisePropertyChanged("SoilTestSummaryNutrientMapZn");
        }
    }

    /// <summary>
    /// GetRequiredService throws if no image view model is registered. The ten fields are separate
    /// objects only if that registration is not a singleton.
    /// </summary>
    private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
    {
        return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
    }

    #endregion Public properties

    #region Constructor
    /// <summary>
    /// Creates and registers all ten images, but none of them loads anything until SetCropPlanting
    /// provides a planting.
    /// </summary>
    public YieldPotentialProgramEditor_SoilTestSummary_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        App = app;
        _dbinfo = clientDeviceUser.dbinfo;
        _logger = logger;
        _relayCommandFactory = relayCommandFactory;

        _soilTestSummaryLegend = GetNewYieldPotentialProgramEditorImage();
        _soilTestSummaryNutrientMapN = GetNewYieldPotentialProgramEditorImage();
        _soilTestSummaryNutrientMapP = GetNewYieldPotentialProgramEditorImage();
        _soilTestSummaryNutrientMapK = GetNewYieldPotentialProgramEditorImage();
        _soilTestSummaryNutrientMapS = GetNewYieldPotentialProgramEditorImage();
        _soilTestSummaryNutrientMapOm = GetNewYieldPotentialProgramEditorImage();
        _soilTestSummaryNutrientMapPh = GetNewYieldPotentialProgramEditorImage();
        _soilTestSummaryNutrientMapSalinity = GetNewYieldPotentialProgramEditorImage();
        _soilTestSummaryNutrientMapCu = GetNewYieldPotentialProgramEditorImage();
        _soilTestSummaryNutrientMapZn = GetNewYieldPotentialProgramEditorImage();

        // Registration makes each image reachable by RefreshChildTabbedViews. An image that is
        // only assigned to a field is loaded and disposed but never gets the TabbedView.
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryLegend);
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryNutrientMapN);
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryNutrientMapP);
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryNutrientMapK);
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryNutrientMapS);
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryNutrientMapOm);
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryNutrientMapPh);
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryNutrientMapSalinity);
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryNutrientMapCu);
        YieldPotentialProgramEditorImages.Add(_soilTestSummaryNutrientMapZn);
    }


    #endregion Constructor

    #region Other
    /// <summary>
    /// Each call overwrites the stored planting and reloads all ten images from it.
    /// </summary>
    public void SetCropPlanting(CropRecordsPCL.Models.ICropPlanting cropPlanting)
    {
        _cropPlanting = cropPlanting;
        LoadData();
    }

    /// <summary>
    /// Single hook for loading; currently it only loads the soil test summary.
    /// </summary>
    private void LoadData()
    {

        LoadSoilTestSummary();
    }

    /// <summary>
    /// Each image receives the DBInfo, the manager's lookup result for the stored planting, and a
    /// display title. The fourth argument is an empty string for all ten.
    /// </summary>
    private void LoadSoilTestSummary()
    {
        _soilTestSummaryLegend.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryLegend(_cropPlanting), "Soil Test Summary Legend", "");
        _soilTestSummaryNutrientMapN.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapN(_cropPlanting), "Soil Test Summary Map N", "");
        _soilTestSummaryNutrientMapP.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapP(_cropPlanting), "Soil Test Summary Map P", "");
        _soilTestSummaryNutrientMapK.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapK(_cropPlanting), "Soil Test Summary Map K", "");
        _soilTestSummaryNutrientMapS.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapS(_cropPlanting), "Soil Test Summary Map S", "");
        // The manager's lookups for the OM and PH maps keep the upper-case spelling of the
        // properties, not the field spelling.
        _soilTestSummaryNutrientMapOm.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapOM(_cropPlanting), "Soil Test Summary Map OM", "");
        _soilTestSummaryNutrientMapPh.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapPH(_cropPlanting), "Soil Test Summary Map PH", "");
        _soilTestSummaryNutrientMapSalinity.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapSalinity(_cropPlanting), "Soil Test Summary Map Salinity", "");
        _soilTestSummaryNutrientMapCu.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapCu(_cropPlanting), "Soil Test Summary Map Cu", "");
        _soilTestSummaryNutrientMapZn.SetCropPlantingSummaryImage(_dbinfo, CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapZn(_cropPlanting), "Soil Test Summary Map Zn", "");
    }

    /// <summary>
    /// Copies this section's current TabbedView into every registered image before the base refresh
    /// runs.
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
    /// Disposes the ten images in an order that differs from their construction order, then always
    /// calls base.Dispose. The null-conditional calls skip any field that is null.
    /// </summary>
    public override void Dispose()
    {
        // An exception from any image is caught and discarded so base.Dispose still runs. The
        // images after the one that threw in this block are then left undisposed.
        try
        {
            _soilTestSummaryNutrientMapN?.Dispose();
            _soilTestSummaryNutrientMapS?.Dispose();
            _soilTestSummaryNutrientMapCu?.Dispose();
            _soilTestSummaryNutrientMapK?.Dispose();
            _soilTestSummaryNutrientMapPh?.Dispose();
            _soilTestSummaryLegend?.Dispose();
            _soilTestSummaryNutrientMapOm?.Dispose();
            _soilTestSummaryNutrientMapP?.Dispose();
            _soilTestSummaryNutrientMapZn?.Dispose();
            _soilTestSummaryNutrientMapSalinity?.Dispose();
        }
        catch (Exception)
        {
        }

        // Runs after the image disposal whether or not that disposal succeeded.
        base.Dispose();
    }
    #endregion IDisposable Support
}
