/*
 * Backs the nitrogen use efficiency section of the yield potential program editor with three image
 * view models: a legend, a map and a by-zone chart. The constructor resolves each image from the
 * service provider and records it in both a private list and the base section's list. Nothing is
 * loaded until SetCropPlanting stores a planting. Each image is then filled from the device user's
 * database info and the value ICropPlantingSummaryImagesManager returns for that planting.
 * RefreshChildTabbedViews copies the section's TabbedView onto every image. Dispose releases the
 * three images before the base disposal.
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
    public class YieldPotentialProgramEditor_NitrogenUseEfficiency_ViewModel : YieldPotentialProgramEditorSection
    {
        /// <summary>
        /// Read from the device user once, in the constructor, and passed to every image load;
        /// reassigning the user's dbinfo later is not seen here.
        /// </summary>
        private DBInfo _dbinfo;
        /// <summary>
        /// Null until SetCropPlanting runs; the loading methods are reached only through that
        /// method, so they see the planting it just stored.
        /// </summary>
        private ICropPlanting? _cropPlanting;
        private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;

        private readonly RelayCommand_Factory _relayCommandFactory;

        #region YieldPotentialProgramEditorImage

        private YieldPotentialProgramEditorImage_ViewModel _nitrogenUseEfficiencyMapLegend;
        /// <summary>
        /// The setters raise PropertyChanged for bindings and change which instance the loader
        /// fills and Dispose releases, but both image lists keep the instances added in the
        /// constructor.
        /// </summary>
        public YieldPotentialProgramEditorImage_ViewModel NitrogenUseEfficiencyMapLegend
        {
            get => _nitrogenUseEfficiencyMapLegend;
            set { _nitrogenUseEfficiencyMapLegend = value; RaisePropertyChanged(); }
        }

        private YieldPotentialProgramEditorImage_ViewModel _nitrogenUseEfficiencyMap;
        public YieldPotentialProgramEditorImage_ViewModel NitrogenUseEfficiencyMap
        {
            get => _nitrogenUseEfficiencyMap;
            set { _nitrogenUseEfficiencyMap = value; RaisePropertyChanged(); }
        }

        private YieldPotentialProgramEditorImage_ViewModel _nitrogenUseEfficiencyByZoneChart;
        public YieldPotentialProgramEditorImage_ViewModel NitrogenUseEfficiencyByZoneChart
        {
            get => _nitrogenUseEfficiencyByZoneChart;
            set { _nitrogenUseEfficiencyByZoneChart = value; RaisePropertyChanged(); }
        }

        #endregion //YieldPotentialProgramEditorImage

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
        /// Shadows the base member of the same name, so unqualified uses here mean this list. It
        /// holds only this section's three images, in legend, map, chart order.
        /// </summary>
        List<YieldPotentialProgramEditorImage_ViewModel> YieldPotentialProgramEditorImages = new List<YieldPotentialProgramEditorImage_ViewModel>();

        public YieldPotentialProgramEditor_NitrogenUseEfficiency_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

           this.App = app;

            this._dbinfo = clientDeviceUser.dbinfo;
            _logger = logger;
            this._relayCommandFactory = relayCommandFactory;

            // Assigned to the fields rather than through the properties, so no change notification
            // is raised during construction.
            _nitrogenUseEfficiencyMapLegend = GetNewYieldPotentialProgramEditorImage();
            _nitrogenUseEfficiencyMap = GetNewYieldPotentialProgramEditorImage();
            _nitrogenUseEfficiencyByZoneChart = GetNewYieldPotentialProgramEditorImage();

            YieldPotentialProgramEditorImages.Add(_nitrogenUseEfficiencyMapLegend);
            YieldPotentialProgramEditorImages.Add(_nitrogenUseEfficiencyMap);
            YieldPotentialProgramEditorImages.Add(_nitrogenUseEfficiencyByZoneChart);

            // Copies the same three instances into the base section's list, so base-class code and
            // this class share identical image objects.
            base.YieldPotentialProgramEditorImages.AddRange(YieldPotentialProgramEditorImages);
        }

        /// <summary>
        /// Each call stores the planting and loads all three images again immediately, so a new
        /// planting sets every image from it.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadData();
        }

        private void LoadData()
        {
            LoadNitrogenUseEfficiencyMaps();
        }

        private void LoadNitrogenUseEfficiencyMaps()
        {
            // Each image gets the stored database info, the value derived for the planting, a
            // display title and an empty last argument.
            _nitrogenUseEfficiencyMapLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPNitrogenUseEfficiencyLegend(_cropPlanting), "NUE Legend", "");
            _nitrogenUseEfficiencyMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPNitrogenUseEfficiencyMap(_cropPlanting), "NUE Map", "");
            _nitrogenUseEfficiencyByZoneChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPNitrogenUseEfficiencyByZoneChart(_cropPlanting), "NUE By Zone Chart", "");
        }

        /// <summary>
        /// Sets the current TabbedView on each child image before the base version runs, so the
        /// images carry it when the base handling follows.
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
            // The images are released in legend, chart, map order, and the null-conditional calls
            // skip any field set to null. An exception from one call skips the remaining calls but
            // is swallowed, so base.Dispose still runs.
            try
            {
                _nitrogenUseEfficiencyMapLegend?.Dispose();
                _nitrogenUseEfficiencyByZoneChart?.Dispose();
                _nitrogenUseEfficiencyMap?.Dispose();
            }
            catch (Exception)
            {
                
                
            }
            
            base.Dispose();
        }
    }
}
