/*
 * Builds the editor section that shows seven crop-planting summary images for one planting: a
 * summary legend with spring, harvest and end-of-season maps, then a water storage deficit legend
 * and map, and a moisture-needed chart. The constructor resolves one image view model per slot
 * from the service provider and appends each to the inherited YieldPotentialProgramEditorImages
 * collection in a fixed order. No image has content until SetCropPlanting stores the planting and
 * calls LoadQualeVex. That method points every image at its summary image through the static
 * ICropPlantingSummaryImagesManager helpers, using the database info captured at construction.
 * RefreshChildTabbedViews later pushes this section's TabbedView down to every image in that
 * collection.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Windows;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Each image is referenced twice, once by its own field and once from the inherited
    /// collection. LoadQualeVex writes through the fields, while RefreshChildTabbedViews walks the
    /// collection.
    /// </summary>
    [SRDITransient]
    public class YieldPotentialProgramEditor_QualeVex_ViewModel : YieldPotentialProgramEditorSection
    {
        /// <summary>
        /// Read from the ClientDeviceUser once, in the constructor, and passed unchanged into every
        /// image load; a later reassignment of that user's dbinfo is not seen here.
        /// </summary>
        private DBInfo _dbinfo;
        /// <summary>
        /// Stays null until SetCropPlanting runs; LoadQualeVex hands it to every summary-image
        /// helper, so a load before a planting is set would pass null to all seven calls.
        /// </summary>
        private ICropPlanting _cropPlanting;
        private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
        private readonly RelayCommand_Factory _relayCommandFactory;

        private YieldPotentialProgramEditorImage_ViewModel _qualeVexSummaryLegend;
        private YieldPotentialProgramEditorImage_ViewModel _qualeVexSummarySpringMap;
        private YieldPotentialProgramEditorImage_ViewModel _qualeVexSummaryHarvestMap;
        private YieldPotentialProgramEditorImage_ViewModel _qualeVexSummaryEndOfSeasonMap;
        private YieldPotentialProgramEditorImage_ViewModel _qualeVexStorageDeficitMapLegend;
        private YieldPotentialProgramEditorImage_ViewModel _qualeVexStorageDeficitMap;
        private YieldPotentialProgramEditorImage_ViewModel _qualeVexMoistureNeededToReachFieldCapacityChart;

        readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramEditor_View);            
        }

        #region props
        /// <summary>
        /// Each setter here only swaps the field and raises the change notification. The instance
        /// added to YieldPotentialProgramEditorImages in the constructor stays in that collection,
        /// while later loads go to the new instance.
        /// </summary>
        public YieldPotentialProgramEditorImage_ViewModel QualeVexSummaryLegend
        {
            get => _qualeVexSummaryLegend;
            set
            {
                _qualeVexSummaryLegend = value;
                RaisePropertyChanged(nameof(QualeVexSummaryLegend));
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel QualeVexSummarySpringMap
        {
            get => _qualeVexSummarySpringMap;
            set
            {
                _qualeVexSummarySpringMap = value;
                RaisePropertyChanged(nameof(QualeVexSummarySpringMap));
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel QualeVexSummaryHarvestMap
        {
            get => _qualeVexSummaryHarvestMap;
            set
            {
                _qualeVexSummaryHarvestMap = value;
                RaisePropertyChanged(nameof(QualeVexSummaryHarvestMap));
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel QualeVexSummaryEndOfSeasonMap
        {
            get => _qualeVexSummaryEndOfSeasonMap;
            set
            {
                _qualeVexSummaryEndOfSeasonMap = value;
                RaisePropertyChanged(nameof(QualeVexSummaryEndOfSeasonMap));
            }
        }

        public YieldPotentialProgramEditorImage_ViewModel QualeVexStorageDeficitMapLegend
        {
            get => _qualeVexStorageDeficitMapLegend;
            set
            {
                _qualeVexStorageDeficitMapLegend = value;
                RaisePropertyChanged(nameof(QualeVexStorageDeficitMapLegend));
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel QualeVexStorageDeficitMap
        {
            get => _qualeVexStorageDeficitMap;
            set
            {
                _qualeVexStorageDeficitMap = value;
                RaisePropertyChanged(nameof(QualeVexStorageDeficitMap));
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel QualeVexMoistureNeededToReachFieldCapacityChart
        {
            get => _qualeVexMoistureNeededToReachFieldCapacityChart;
            set
            {
                _qualeVexMoistureNeededToReachFieldCapacityChart = value;
                RaisePropertyChanged(nameof(QualeVexMoistureNeededToReachFieldCapacityChart));
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// GetRequiredService throws instead of returning null when the image view model is not
        /// registered, so a missing registration fails inside the constructor.
        /// </summary>
        YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }
        /// <summary>
        /// Dependencies are stored before the images are resolved, because
        /// GetNewYieldPotentialProgramEditorImage reads _serviceProvider.
        /// </summary>
        public YieldPotentialProgramEditor_QualeVex_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            this.App = app;
            this._dbinfo = clientDeviceUser.dbinfo;
            this._logger = logger;
            _relayCommandFactory = relayCommandFactory;

            // Every slot is filled before any is added, so the collection gets no null entry. The
            // seven Add calls fix its order: summary legend, spring, harvest and end-of-season
            // maps, then deficit legend, deficit map and moisture chart.
            _qualeVexSummaryLegend = GetNewYieldPotentialProgramEditorImage();
            _qualeVexSummarySpringMap = GetNewYieldPotentialProgramEditorImage();
            _qualeVexSummaryHarvestMap = GetNewYieldPotentialProgramEditorImage();
            _qualeVexSummaryEndOfSeasonMap = GetNewYieldPotentialProgramEditorImage();
            _qualeVexStorageDeficitMapLegend = GetNewYieldPotentialProgramEditorImage();
            _qualeVexStorageDeficitMap = GetNewYieldPotentialProgramEditorImage();
            _qualeVexMoistureNeededToReachFieldCapacityChart = GetNewYieldPotentialProgramEditorImage();
            YieldPotentialProgramEditorImages.Add(_qualeVexSummaryLegend);
            YieldPotentialProgramEditorImages.Add(_qualeVexSummarySpringMap);
            YieldPotentialProgramEditorImages.Add(_qualeVexSummaryHarvestMap);
            YieldPotentialProgramEditorImages.Add(_qualeVexSummaryEndOfSeasonMap);
            YieldPotentialProgramEditorImages.Add(_qualeVexStorageDeficitMapLegend);
            YieldPotentialProgramEditorImages.Add(_qualeVexStorageDeficitMap);
            YieldPotentialProgramEditorImages.Add(_qualeVexMoistureNeededToReachFieldCapacityChart);
        }

        /// <summary>
        /// The planting must be stored before LoadData runs, since the loads read _cropPlanting.
        /// Calling this again with another planting reloads all seven images into the same view
        /// models.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            this._cropPlanting = cropPlanting;
            LoadData();
        }

        void LoadData()
        {
            LoadQualeVex();
        }
        /// <summary>
        /// Each call passes the database info, the image chosen by a static manager helper for the
        /// current planting, a caption string and an empty last argument. The captions are the only
        /// text that differs between the calls.
        /// </summary>
        void LoadQualeVex()
        {
            _qualeVexSummaryLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexSummaryLegend(_cropPlanting), "QualeVex Summary Legend", "");
            _qualeVexSummarySpringMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexSummarySpringMap(_cropPlanting), "Jan-Jun Map", "");
            _qualeVexSummaryHarvestMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexSummaryHarvestMap(_cropPlanting), "Harvest Map", "");
            _qualeVexSummaryEndOfSeasonMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexSummaryEndOfSeasonMap(_cropPlanting), "End Of Season Map", "");

            // The last three images, the deficit legend, deficit map and moisture chart, use the
            // same call shape as the four summary images above.
            _qualeVexStorageDeficitMapLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexStorageDeficitMapLegend(_cropPlanting), "Water Storage Deficit Legend", "");
            _qualeVexStorageDeficitMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexStorageDeficitMap(_cropPlanting), "Water Storage Deficit Map", "");
            _qualeVexMoistureNeededToReachFieldCapacityChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexMoistureNeededToReachFieldCapacity(_cropPlanting), "Moisture Needed Chart", "");
        }

        /// <summary>
        /// The current TabbedView is assigned to every image before the base implementation runs.
        /// Images replaced through a property setter are not in the collection and do not get it.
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
        /// Adds no cleanup of its own and does not touch the seven image view models directly.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
    }
}
