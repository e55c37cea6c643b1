/*
 * This yield-map section of the editor drives three image view models: a legend, a map and a
 * by-zone yield versus farm average chart. The constructor resolves each one from the service
 * provider and adds it to the inherited YieldPotentialProgramEditorImages collection.
 * SetCropPlanting then loads each image from the crop planting through
 * ICropPlantingSummaryImagesManager, together with its label strings. RefreshChildTabbedViews
 * hands the section's TabbedView to every image in that collection, and Dispose disposes the three
 * images before the base.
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
    public class YieldPotentialProgramEditor_YieldMap_ViewModel : YieldPotentialProgramEditorSection
    {
        #region Private vars
        /// <summary>
        /// Taken from the ClientDeviceUser at construction and passed to every image load.
        /// </summary>
        private CropRecordsClientDB.DBInfo _dbinfo;
        /// <summary>
        /// Set by SetCropPlanting. LoadYieldMapData reads it, so images can only load after that
        /// call.
        /// </summary>
        private ICropPlanting _cropPlanting;
        private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
        private readonly RelayCommand_Factory _relayCommandFactory;
        private YieldPotentialProgramEditorImage_ViewModel _yieldMapLegendViewModel;
        private YieldPotentialProgramEditorImage_ViewModel _yieldMapViewModel;
        private YieldPotentialProgramEditorImage_ViewModel _yieldVsFarmAverageByZoneChartViewModel;
        /// <summary>
        /// The two Actual fields start null and are assigned only through their property setters.
        /// </summary>
        private YieldPotentialProgramEditorImage_ViewModel _actualYieldMapLegendViewModel;
        private YieldPotentialProgramEditorImage_ViewModel _actualYieldMapViewModel;
        private readonly IServiceProvider _serviceProvider;
        #endregion Private vars
        #region ctor
        public YieldPotentialProgramEditor_YieldMap_ViewModel(
            CropRecordsApp app,
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
            ILogger<YieldPotentialProgramEditor_ViewModel> logger,
            RelayCommand_Factory relayCommandFactory,
            IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            this.App = app;
            this._dbinfo = clientDeviceUser.dbinfo;
            _logger = logger;
            _relayCommandFactory = relayCommandFactory;


            _yieldMapLegendViewModel = GetNewYieldPotentialProgramEditorImage();
            _yieldMapViewModel = GetNewYieldPotentialProgramEditorImage();
            _yieldVsFarmAverageByZoneChartViewModel = GetNewYieldPotentialProgramEditorImage();

            // The add order here (legend, map, chart) becomes the order of
            // YieldPotentialProgramEditorImages, which is the collection RefreshChildTabbedViews
            // walks.
            this.YieldPotentialProgramEditorImages.Add(_yieldMapLegendViewModel);
            this.YieldPotentialProgramEditorImages.Add(_yieldMapViewModel);
            this.YieldPotentialProgramEditorImages.Add(_yieldVsFarmAverageByZoneChartViewModel);
        }
        #endregion ctor

        #region WPFViewType
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramEditor_View);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Replacing one of these properties changes the field that LoadYieldMapData and Dispose
        /// use, but not the instance already held in YieldPotentialProgramEditorImages.
        /// </summary>
        public YieldPotentialProgramEditorImage_ViewModel YieldMapLegendViewModel
        {
            get => _yieldMapLegendViewModel;
            set
            {
                _yieldMapLegendViewModel = value;
                RaisePropertyChanged("YieldMapLegendViewModel");
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel YieldMapViewModel
        {
            get => _yieldMapViewModel;
            set
            {
                _yieldMapViewModel = value;
                RaisePropertyChanged("YieldMapViewModel");
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel YieldVsFarmAverageByZoneChartViewModel
        {
            get => _yieldVsFarmAverageByZoneChartViewModel;
            set
            {
                _yieldVsFarmAverageByZoneChartViewModel = value;
                RaisePropertyChanged("YieldVsFarmAverageByZoneChartViewModel");
            }
        }

        public YieldPotentialProgramEditorImage_ViewModel ActualYieldMapLegendViewModel
        {
            get => _actualYieldMapLegendViewModel;
            set
            {
                _actualYieldMapLegendViewModel = value;
                RaisePropertyChanged("ActualYieldMapLegendViewModel");
            }
        }
        public YieldPotentialProgramEditorImage_ViewModel ActualYieldMapViewModel
        {
            get => _actualYieldMapViewModel;
            set
            {
                _actualYieldMapViewModel = value;
                RaisePropertyChanged("ActualYieldMapViewModel");
            }
        }
      

        #endregion Properties

        #region Subascision Views
        /// <summary>
        /// Resolves an image view model from the service provider. GetRequiredService throws
        /// InvalidOperationException if the type is not registered.
        /// </summary>
        private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }
        #endregion Subascision Views

        #region SetCropPlanting
        /// <summary>
        /// Stores the planting and loads the images straight away, so calling it again with another
        /// planting reloads all three.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadData();
            
        }
        void LoadData()
        {
            LoadYieldMapData();
        }
        private void LoadYieldMapData()
        {
            // Each image receives the database info, a value that
            // ICropPlantingSummaryImagesManager derives from the planting, and two label strings.
            // For the legend, the second label is empty.
            _yieldMapLegendViewModel.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPYieldMapLegend(_cropPlanting),
                "Legend", "");
            
            _yieldMapViewModel.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPYieldMap(_cropPlanting),
                "Map", "Field Average");
            

            _yieldVsFarmAverageByZoneChartViewModel.SetCropPlantingSummaryImage(
                _dbinfo,
                ICropPlantingSummaryImagesManager.YPPYieldVsFarmAverageByZoneChart(_cropPlanting), "Yield vs Farm Average By Zone", "");
        }
        #endregion SetCropPlanting
          
        #region RefreshChildTabbedViews
        public override void RefreshChildTabbedViews()
        {

            foreach (var yppei_vm in this.YieldPotentialProgramEditorImages)
            {
                // Each child image receives the section's TabbedView before
                // base.RefreshChildTabbedViews runs.
                yppei_vm.TabbedView = this.TabbedView;
            }
            base.RefreshChildTabbedViews();
        }
        #endregion RefreshChildTabbedViews
         
        #region Dispose
        public override void Dispose()
        {
            // Any exception thrown while disposing the images is caught, so base.Dispose still
            // runs afterwards.
            try
            {
                _yieldMapLegendViewModel?.Dispose();
                _yieldVsFarmAverageByZoneChartViewModel?.Dispose();
                _yieldMapViewModel?.Dispose();
            }
            catch (System.Exception)
            {


            }

            base.Dispose();
        }
        #endregion Dispose
    }
}
