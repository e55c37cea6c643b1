/*
 * Backs the in-season imagery section of the yield potential program editor with five image view
 * models: a legend, three maps and a field biomass versus yield by zone chart. The constructor
 * resolves each image from the service provider and records it in both a private list and the base
 * section's list. Nothing is loaded until SetCropPlanting stores a planting. Each image is then
 * filled from the device user's database info and the value ICropPlantingSummaryImagesManager
 * returns for that planting. RefreshChildTabbedViews copies the section's TabbedView onto all five
 * images.
 */
using System.Windows;
using System.Windows.Controls;
using Blazor3D;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    [SRDITransient]
    public class YieldPotentialProgramEditor_InSeasonImagery_ViewModel : YieldPotentialProgramEditorSection
    {
        /// <summary>
        /// Taken from the device user once, in the constructor, and passed to every image load;
        /// reassigning the user's dbinfo later is not seen here.
        /// </summary>
        private DBInfo _dbinfo;
        /// <summary>
        /// Null until SetCropPlanting runs. The loading methods are reached only through that
        /// method, so they always work with the planting it just stored.
        /// </summary>
        private ICropPlanting? _cropPlanting;
        private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;

        private readonly RelayCommand_Factory _relayCommandFactory;

        private YieldPotentialProgramEditorImage_ViewModel _inSeasonSatelliteImageryLegend;
        /// <summary>
        /// The setters raise PropertyChanged for bindings and change which instance
        /// LoadInSeasonImagery fills, but both image lists keep the instances added in the
        /// constructor.
        /// </summary>
        public YieldPotentialProgramEditorImage_ViewModel InSeasonSatelliteImageryLegend
        {
            get => _inSeasonSatelliteImageryLegend;
            set { _inSeasonSatelliteImageryLegend = value; RaisePropertyChanged(); }
        }

        private YieldPotentialProgramEditorImage_ViewModel _inSeasonSatelliteImageryMap1;
        public YieldPotentialProgramEditorImage_ViewModel InSeasonSatelliteImageryMap1
        {
            get => _inSeasonSatelliteImageryMap1;
            set { _inSeasonSatelliteImageryMap1 = value; RaisePropertyChanged(); }
        }

        private YieldPotentialProgramEditorImage_ViewModel _inSeasonSatelliteImageryMap2;
        public YieldPotentialProgramEditorImage_ViewModel InSeasonSatelliteImageryMap2
        {
            get => _inSeasonSatelliteImageryMap2;
            set { _inSeasonSatelliteImageryMap2 = value; RaisePropertyChanged(); }
        }

        private YieldPotentialProgramEditorImage_ViewModel _inSeasonSatelliteImageryMap3;
        public YieldPotentialProgramEditorImage_ViewModel InSeasonSatelliteImageryMap3
        {
            get => _inSeasonSatelliteImageryMap3;
            set { _inSeasonSatelliteImageryMap3 = value; RaisePropertyChanged(); }
        }

        private YieldPotentialProgramEditorImage_ViewModel _fieldBiomassVsYieldByZone;
        public YieldPotentialProgramEditorImage_ViewModel FieldBiomassVsYieldByZone
        {
            get => _fieldBiomassVsYieldByZone;
            set { _fieldBiomassVsYieldByZone = value; RaisePropertyChanged(); }
        }


        public override Type WPFViewType() => typeof(YieldPotentialProgramEditor_View);

        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Called once per image slot, five times in all. GetRequiredService throws if the type has
        /// no registration, so construction fails instead of leaving a slot null.
        /// </summary>
        private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }

        /// <summary>
        /// Shadows the base member of the same name, so unqualified uses here mean this list. It
        /// holds just this section's five images, in legend, map 1, map 2, map 3, chart order.
        /// </summary>
        List<YieldPotentialProgramEditorImage_ViewModel> YieldPotentialProgramEditorImages = new List<YieldPotentialProgramEditorImage_ViewModel>();

        public YieldPotentialProgramEditor_InSeasonImagery_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            this.App = app;

            this._dbinfo = clientDeviceUser.dbinfo;
            _logger = logger;
            this._relayCommandFactory = relayCommandFactory;

            // Assigned to the fields rather than through the properties, so no change notification
            // fires while the object is being built.
            _inSeasonSatelliteImageryLegend = GetNewYieldPotentialProgramEditorImage();
            _inSeasonSatelliteImageryMap1 = GetNewYieldPotentialProgramEditorImage();
            _inSeasonSatelliteImageryMap2 = GetNewYieldPotentialProgramEditorImage();
            _inSeasonSatelliteImageryMap3 = GetNewYieldPotentialProgramEditorImage();
            _fieldBiomassVsYieldByZone = GetNewYieldPotentialProgramEditorImage();
            
            YieldPotentialProgramEditorImages.Add(_inSeasonSatelliteImageryLegend);
            YieldPotentialProgramEditorImages.Add(_inSeasonSatelliteImageryMap1);
            YieldPotentialProgramEditorImages.Add(_inSeasonSatelliteImageryMap2);
            YieldPotentialProgramEditorImages.Add(_inSeasonSatelliteImageryMap3);
            YieldPotentialProgramEditorImages.Add(_fieldBiomassVsYieldByZone);

            // Copies the same five instances into the base section's list, so base-class code and
            // this class share identical image objects.
            base.YieldPotentialProgramEditorImages.AddRange(YieldPotentialProgramEditorImages);
            
        }

        /// <summary>
        /// Each call stores the planting and loads all five images again at once, so calling it
        /// with another planting sets every image from that planting.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadData();
        }

        private void LoadData()
        {
            LoadInSeasonImagery();
           
        }

        private void LoadInSeasonImagery()
       {
            // The legend and the biomass chart pass an empty string as the last argument, while
            // the three maps pass "Date". Every call also passes the stored database info, the
            // value derived for the planting, and a display title.
            _inSeasonSatelliteImageryLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPInSeasonSatelliteImageryLegend(_cropPlanting), "In Season Imagery Legend", "");
            _inSeasonSatelliteImageryMap1.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPInSeasonSatelliteImageryMap1(_cropPlanting), "In Season Imagery Map 1", "Date");
            _inSeasonSatelliteImageryMap2.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPInSeasonSatelliteImageryMap2(_cropPlanting), "In Season Imagery Map 2", "Date");
            _inSeasonSatelliteImageryMap3.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPInSeasonSatelliteImageryMap3(_cropPlanting), "In Season Imagery Map 3", "Date");
            _fieldBiomassVsYieldByZone.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPFieldBiomassVsYieldByZone(_cropPlanting), "Field Biomass Vs Yield Chart", "");
        }

        /// <summary>
        /// Sets the current TabbedView on each child image before the base version runs, so the
        /// images already carry it when the base handling follows.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var item in YieldPotentialProgramEditorImages)
            {
                item.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            
            
            base.Dispose();
        }
    }
}
