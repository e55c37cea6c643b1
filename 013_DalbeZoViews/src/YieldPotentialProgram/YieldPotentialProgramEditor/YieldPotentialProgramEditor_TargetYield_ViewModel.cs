/*
 * Builds the editor section that shows three target-yield images for one crop planting: a map
 * legend, a map and an actual-versus-target chart. The constructor resolves the three image view
 * models from the service provider and adds them to the inherited
 * YieldPotentialProgramEditorImages collection in that order. SetCropPlanting stores the planting
 * and loads each image through the static ICropPlantingSummaryImagesManager helpers.
 * RefreshChildTabbedViews copies this section's TabbedView onto every image in the collection.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    [SRDITransient]
    public class YieldPotentialProgramEditor_TargetYield_ViewModel : YieldPotentialProgramEditorSection
    {
        /// <summary>
        /// Captured from the ClientDeviceUser once at construction and reused for all three image
        /// loads.
        /// </summary>
        private DBInfo _dbinfo;
        /// <summary>
        /// Null until SetCropPlanting is called, and LoadTargetYield reads it for each image.
        /// </summary>
        private ICropPlanting _cropPlanting;
        private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
        private readonly RelayCommand_Factory _relayCommandFactory;

        private YieldPotentialProgramEditorImage_ViewModel _targetYieldMapLegendViewModel;
        private YieldPotentialProgramEditorImage_ViewModel _targetYieldMapViewModel;
        private YieldPotentialProgramEditorImage_ViewModel _actualVsTargetYieldChartViewModel;

        readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramEditor_View);
        }

        #region props
        /// <summary>
        /// The setters swap only the field and notify. The collection keeps the instance added in
        /// the constructor, while LoadTargetYield writes to whatever the field holds.
        /// </summary>
        public YieldPotentialProgramEditorImage_ViewModel TargetYieldMapLegendViewModel
        {
            get => _targetYieldMapLegendViewModel;
            set
            {
                _targetYieldMapLegendViewModel = value;
                RaisePropertyChanged(nameof(TargetYieldMapLegendViewModel));
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel TargetYieldMapViewModel
        {
            get => _targetYieldMapViewModel;
            set
            {
                _targetYieldMapViewModel = value;
                RaisePropertyChanged(nameof(TargetYieldMapViewModel));
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel ActualVsTargetYieldChartViewModel
        {
            get => _actualVsTargetYieldChartViewModel;
            set
            {
                _actualVsTargetYieldChartViewModel = value;
                RaisePropertyChanged(nameof(ActualVsTargetYieldChartViewModel));
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Throws rather than returning null when the image view model is not registered with the
        /// container.
        /// </summary>
        YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }
        /// <summary>
        /// _serviceProvider is assigned first because the image resolution below depends on it.
        /// </summary>
        public YieldPotentialProgramEditor_TargetYield_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            this.App = app;
            this._dbinfo = clientDeviceUser.dbinfo;
            this._logger = logger;
            _relayCommandFactory = relayCommandFactory;

            // All three slots are filled before any Add, fixing the collection order as legend,
            // map, then chart.
            _targetYieldMapLegendViewModel = GetNewYieldPotentialProgramEditorImage();
            _targetYieldMapViewModel = GetNewYieldPotentialProgramEditorImage();
            _actualVsTargetYieldChartViewModel = GetNewYieldPotentialProgramEditorImage();
            YieldPotentialProgramEditorImages.Add(_targetYieldMapLegendViewModel);
            YieldPotentialProgramEditorImages.Add(_targetYieldMapViewModel);
            YieldPotentialProgramEditorImages.Add(_actualVsTargetYieldChartViewModel);
        }

        /// <summary>
        /// Storing the planting before LoadData matters, because the load reads the field. A repeat
        /// call reloads the same three view models.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            this._cropPlanting = cropPlanting;
            LoadData();
        }

        void LoadData()
        {
            LoadTargetYield();
        }
        void LoadTargetYield()
        {
            _targetYieldMapLegendViewModel.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPTargetYieldMapLegend(_cropPlanting), "Target Yield Map Legend", "");
            // This is the only load here with a non-empty last argument, "Field Average"; the
            // legend and chart pass an empty string.
            _targetYieldMapViewModel.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPTargetYieldMap(_cropPlanting), "Target Yield Map", "Field Average");
            _actualVsTargetYieldChartViewModel.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPActualVsTargetYieldChart(_cropPlanting), "Actual vs Target Chart", "");
        }
        /// <summary>
        /// Only images still in the collection receive the TabbedView, and they get it before the
        /// base implementation runs.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var image in YieldPotentialProgramEditorImages)
            {
                image.TabbedView = this.TabbedView;
            }

            base.RefreshChildTabbedViews();
        }

        /// <summary>
        /// Contributes no cleanup beyond the base call.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
    }
}
