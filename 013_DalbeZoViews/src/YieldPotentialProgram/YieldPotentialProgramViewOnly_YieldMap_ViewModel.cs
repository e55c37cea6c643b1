/*
 * View model for the view-only yield map. On construction it creates three image view models from
 * the current user's service provider: the legend, the map, and the yield versus farm average by
 * zone chart. Each is kept in its own field and also in one list. SetCropPlanting stores the
 * planting and fills all three images in legend, map, chart order. RefreshChildTabbedViews hands
 * this view model's TabbedView to each listed image before the base refresh. Because the images
 * exist from construction, the bindings have objects before any planting is set.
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
    public class YieldPotentialProgramViewOnly_YieldMap_ViewModel : ViewModelBase
    {
        #region member variables
        /// <summary>
        /// Null until SetCropPlanting runs; LoadYieldMapData reads it.
        /// </summary>
        ICropPlanting _cropPlanting;
        readonly ClientDeviceUser _clientDeviceUser;
        readonly DelegateCommand_Factory _delegateCommandFactory;
        readonly ICurrentUser _currentUser;
        readonly IServiceProvider _serviceProvider;

        YieldPotentialProgramViewOnlyImage _yieldMapLegendViewModel;
        YieldPotentialProgramViewOnlyImage _yieldMapViewModel;
        YieldPotentialProgramViewOnlyImage _yieldVsFarmAverageByZoneChartViewModel;
        /// <summary>
        /// Holds the three images in creation order so that RefreshChildTabbedViews can reach each
        /// one.
        /// </summary>
        readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new();
        #endregion

        #region boiler plate overrides
        public override Type WPFViewType()
        {
            // Returns the shared view-only view type, not
            // YieldPotentialProgramViewOnly_YieldMap_View.
            return typeof(YieldPotentialProgramViewOnly_View);
        }
        #endregion

        #region Bindings
        public YieldPotentialProgramViewOnlyImage YieldMapLegendViewModel
        {
            get
            {
                return _yieldMapLegendViewModel;
            }
            set
            {
                // Assigning here updates the binding but not the list, so RefreshChildTabbedViews
                // keeps reaching the constructor's image. LoadYieldMapData fills whichever image
                // the field now holds. The same applies to the other two image properties.
                _yieldMapLegendViewModel = value;
                RaisePropertyChanged(nameof(YieldMapLegendViewModel));
            }
        }

        /// <summary>
        /// Yield map image
        /// </summary>
        public YieldPotentialProgramViewOnlyImage YieldMapViewModel
        {
            get
            {
                return _yieldMapViewModel;
            }
            set
            {
                _yieldMapViewModel = value;
                RaisePropertyChanged(nameof(YieldMapViewModel));
            }
        }

        /// <summary>
        /// Yield versus farm average by zone chart
        /// </summary>
        public YieldPotentialProgramViewOnlyImage YieldVsFarmAverageByZoneChartViewModel
        {
            get
            {
                return _yieldVsFarmAverageByZoneChartViewModel;
            }
            set
            {
                _yieldVsFarmAverageByZoneChartViewModel = value;
                RaisePropertyChanged(nameof(YieldVsFarmAverageByZoneChartViewModel));
            }
        }
        #endregion

        YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            // GetRequiredService throws InvalidOperationException when the type is not registered
            // with the user's provider.
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>(); 
        }

        public YieldPotentialProgramViewOnly_YieldMap_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;                       

            // The null-forgiving operator only silences the compiler; with no current user, the
            // next line throws NullReferenceException.
            _currentUser = clientDeviceUser.CurrentUser!;
            _serviceProvider = _currentUser.ServiceProvider;
            HeaderText = "";

            // Three separate resolves, one for each picture, so that legend, map and chart each
            // have their own image to fill.
            _yieldMapLegendViewModel = GetNewYieldPotentialProgramViewOnlyImage();
            _yieldMapViewModel = GetNewYieldPotentialProgramViewOnlyImage();
            _yieldVsFarmAverageByZoneChartViewModel = GetNewYieldPotentialProgramViewOnlyImage();
            YieldPotentialProgramViewOnlyImages.Add(_yieldMapLegendViewModel);
            YieldPotentialProgramViewOnlyImages.Add(_yieldMapViewModel);
            YieldPotentialProgramViewOnlyImages.Add(_yieldVsFarmAverageByZoneChartViewModel);
        }

        #region external commands

        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadYieldMapData();
        }

        private void LoadYieldMapData()
        {
            // Each image is filled in place with its picture and caption, so the bound properties
            // keep the same objects. Call SetCropPlanting again to reload all three.
            _yieldMapLegendViewModel.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPYieldMapLegend(_cropPlanting), "Legend");
            _yieldMapViewModel.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPYieldMap(_cropPlanting), "Map");
            _yieldVsFarmAverageByZoneChartViewModel.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPYieldVsFarmAverageByZoneChart(_cropPlanting), "Yield vs Farm Average By Zone");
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
            // Only base cleanup runs; the three images and the list are left as they are.
            base.Dispose();

        }
        #endregion



    }
}
