/*
 * Backs the ideal volumetric water content section of the yield potential program editor with
 * three image view models: a legend, a map and a by-zone chart. The constructor resolves each
 * image from the service provider and records it in both a private list and the base section's
 * list. Nothing is loaded until SetCropPlanting stores a planting. Each image is then given the
 * database info taken from the device user, the value ICropPlantingSummaryImagesManager returns
 * for that planting, and a title. RefreshChildTabbedViews later copies the section's TabbedView
 * onto every image.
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
    public class YieldPotentialProgramEditor_IdealVolumetricWaterContent_ViewModel : YieldPotentialProgramEditorSection
    {
        /// <summary>
        /// Read from the device user once, in the constructor, and passed to every image load;
        /// reassigning the user's dbinfo afterwards is not seen here.
        /// </summary>
        private DBInfo _dbinfo;
        /// <summary>
        /// Null until SetCropPlanting runs; the loading methods are reached only through that
        /// method, so they see the planting it just stored.
        /// </summary>
        private ICropPlanting? _cropPlanting;
        private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;

        private readonly RelayCommand_Factory _relayCommandFactory;

        private YieldPotentialProgramEditorImage_ViewModel _idealVolumetricWaterContentLegend;
        /// <summary>
        /// The setters raise PropertyChanged for bindings and change which instance
        /// LoadVolumetricWaterContent fills, but both image lists keep the instances added in the
        /// constructor.
        /// </summary>
        public YieldPotentialProgramEditorImage_ViewModel IdealVolumetricWaterContentLegend
        {
            get => _idealVolumetricWaterContentLegend;
            set { _idealVolumetricWaterContentLegend = value; RaisePropertyChanged(); }
        }

        private YieldPotentialProgramEditorImage_ViewModel _idealVolumetricWaterContentMap;
        public YieldPotentialProgramEditorImage_ViewModel IdealVolumetricWaterContentMap
        {
            get => _idealVolumetricWaterContentMap;
            set { _idealVolumetricWaterContentMap = value; RaisePropertyChanged(); }
        }

        private YieldPotentialProgramEditorImage_ViewModel _idealVolumetricWaterContentByZoneChart;
        public YieldPotentialProgramEditorImage_ViewModel IdealVolumetricWaterContentByZoneChart
        {
            get => _idealVolumetricWaterContentByZoneChart;
            set { _idealVolumetricWaterContentByZoneChart = value; RaisePropertyChanged(); }
        }

        public override Type WPFViewType() => typeof(YieldPotentialProgramEditor_View);

        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Called once per image slot. GetRequiredService throws if the type has no registration,
        /// so construction fails instead of leaving an image null.
        /// </summary>
        private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }

        /// <summary>
        /// Shadows the base member of the same name, so unqualified uses in this class mean this
        /// list. It holds just this section's three images, in legend, map, chart order.
        /// </summary>
        List<YieldPotentialProgramEditorImage_ViewModel> YieldPotentialProgramEditorImages = new List<YieldPotentialProgramEditorImage_ViewModel>();

        public YieldPotentialProgramEditor_IdealVolumetricWaterContent_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            this.App = app;

            this._dbinfo = clientDeviceUser.dbinfo;
            _logger = logger;
            this._relayCommandFactory = relayCommandFactory;

            // Assigned to the fields rather than through the properties, so no change notification
            // is raised while the object is still being built.
            _idealVolumetricWaterContentLegend = GetNewYieldPotentialProgramEditorImage();
            _idealVolumetricWaterContentMap = GetNewYieldPotentialProgramEditorImage();
            _idealVolumetricWaterContentByZoneChart = GetNewYieldPotentialProgramEditorImage();

            YieldPotentialProgramEditorImages.Add(_idealVolumetricWaterContentLegend);
            YieldPotentialProgramEditorImages.Add(_idealVolumetricWaterContentMap);
            YieldPotentialProgramEditorImages.Add(_idealVolumetricWaterContentByZoneChart);

            // Copies the same three instances into the base section's list, so base-class code and
            // this class refer to identical image objects.
            base.YieldPotentialProgramEditorImages.AddRange(YieldPotentialProgramEditorImages);
        }

        /// <summary>
        /// Each call stores the planting and loads all three images again at once, so calling it
        /// with another planting sets every image from that planting.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadData();
        }

        private void LoadData()
        {
            LoadVolumetricWaterContent();
        }

        private void LoadVolumetricWaterContent()
        {
            // Each image gets the stored database info, the value derived for the current
            // planting, a display title, and an empty string as the last argument.
            _idealVolumetricWaterContentLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPIdealVolumetricWaterContentLegend(_cropPlanting), "Ideal Vol Water Content Legend", "");
            _idealVolumetricWaterContentMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPIdealVolumetricWaterContentMap(_cropPlanting), "Ideal Vol Water Content Map", "");
            _idealVolumetricWaterContentByZoneChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPIdealVolumetricWaterContentByZoneChart(_cropPlanting), "Ideal Vol Water Content By Zone Chart", "");
        }

        /// <summary>
        /// Sets the current TabbedView on every child image before the base version runs, so the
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
