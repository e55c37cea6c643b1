/*
 * View model that shows one weather station summary chart for a crop planting. The constructor
 * resolves the current user's service provider and creates one image view model from it, kept both
 * as WeatherStationSummaryChart and in a list. SetCropPlanting must then be called to fill that
 * image with the planting's chart. RefreshChildTabbedViews passes this view model's TabbedView to
 * every image in the list before the base refresh runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;

namespace DalbeZo.Views.YieldPotentialProgram
{
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_WeatherStationSummary_ViewModel : ViewModelBase
    {
        #region member variables
        /// <summary>
        /// Null until SetCropPlanting is called.
        /// </summary>
        ICropPlanting _cropPlanting;
        readonly ClientDeviceUser _clientDeviceUser;
        readonly DelegateCommand_Factory _delegateCommandFactory;
        readonly ICurrentUser _currentUser;
        readonly IServiceProvider _serviceProvider;

        YieldPotentialProgramViewOnlyImage _weatherStationSummaryChart;
        /// <summary>
        /// Every image created here, so RefreshChildTabbedViews can reach each one.
        /// </summary>
        readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new();
        #endregion

        #region boiler plate overrides
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramViewOnly_View);
        }
        #endregion

        #region Bindings
        public YieldPotentialProgramViewOnlyImage WeatherStationSummaryChart
        {
            get
            {
                return _weatherStationSummaryChart;
            }
            set
            {
                // The list walked by RefreshChildTabbedViews still holds the image created in the
                // constructor, not one assigned here. LoadElnoRexSummary fills whichever image the
                // field holds.
                _weatherStationSummaryChart = value;
                RaisePropertyChanged(nameof(WeatherStationSummaryChart));
            }
        }
        #endregion

        YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            // GetRequiredService throws InvalidOperationException when the type is not registered
            // with the user's provider.
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>(); 
        }

        public YieldPotentialProgramViewOnly_WeatherStationSummary_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;                       

            // The null-forgiving operator only silences the compiler; with no current user, the
            // next line throws NullReferenceException.
            _currentUser = clientDeviceUser.CurrentUser!;
            _serviceProvider = _currentUser.ServiceProvider;
            HeaderText = "";

            // Created up front, so the binding has an object before any planting is set.
            _weatherStationSummaryChart = GetNewYieldPotentialProgramViewOnlyImage();
            YieldPotentialProgramViewOnlyImages.Add(_weatherStationSummaryChart);
        }

        #region external commands

        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadElnoRexSummary();
        }

        private void LoadElnoRexSummary()
        {
            // The chart and its caption are pushed into the existing image instead of replacing
            // it, so bindings to WeatherStationSummaryChart stay on the same object.
            _weatherStationSummaryChart.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPWeatherStationSummaryChart(_cropPlanting), "Weather Station Summary Chart");
        }
        #endregion



        #region boiler plate methods
        public override void RefreshChildTabbedViews()
        {
            foreach(YieldPotentialProgramViewOnlyImage cropPlantingImageUserControlViewModel in YieldPotentialProgramViewOnlyImages)
            {
                // Each child image takes the parent's TabbedView before the base refresh.
                cropPlantingImageUserControlViewModel.TabbedView = TabbedView;
            }      
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            // Only base cleanup runs; the image list is left as it is.
            base.Dispose();

        }
        #endregion



    }
}
