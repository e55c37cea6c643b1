/*
 * Presents three images for a crop planting: a legend, a map and a by-zone chart of ideal
 * volumetric water content, going by their captions. The constructor requests three
 * YieldPotentialProgramViewOnlyImage instances from the current user's service provider and also
 * lists them for RefreshChildTabbedViews. SetCropPlanting stores the planting and fills each
 * instance from ICropPlantingSummaryImagesManager with a caption. Dispose disposes all three
 * before the base cleanup.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Windows;
using CropRecordsWPF;
using CropRecordsClientDB;
using System.Windows.Forms;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.YieldPotentialProgram
{
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_IdealVolumetricWaterContent_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramViewOnly_View);
        }

        /// <summary>
        /// Setting a new image raises the change notice but neither disposes the previous instance
        /// nor replaces it in the list.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage IdealVolumetricWaterContentLegend
        {
            get { return _idealVolumetricWaterContentLegend; }
            set
            {
                _idealVolumetricWaterContentLegend = value;
                RaisePropertyChanged("IdealVolumetricWaterContentLegend");
            }
        }

        public YieldPotentialProgramViewOnlyImage IdealVolumetricWaterContentMap
        {
            get { return _idealVolumetricWaterContentMap; }
            set
            {
                _idealVolumetricWaterContentMap = value;
                RaisePropertyChanged("IdealVolumetricWaterContentMap");
            }
        }

        public YieldPotentialProgramViewOnlyImage IdealVolumetricWaterContentByZoneChart
        {
            get { return _idealVolumetricWaterContentByZoneChart; }
            set
            {
                _idealVolumetricWaterContentByZoneChart = value;
                RaisePropertyChanged("IdealVolumetricWaterContentByZoneChart");
            }
        }

        /// <summary>
        /// Throws if the service provider has no YieldPotentialProgramViewOnlyImage registration;
        /// it depends on _serviceProvider being set first.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        /// <summary>
        /// Holds the constructor's three instances in legend, map, chart order; read only by
        /// RefreshChildTabbedViews.
        /// </summary>
        private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        /// <summary>
        /// _serviceProvider must be assigned before the three image requests that read it. Creating
        /// the images here means bound properties are non-null before any planting is loaded.
        /// </summary>
        public YieldPotentialProgramViewOnly_IdealVolumetricWaterContent_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            _idealVolumetricWaterContentLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _idealVolumetricWaterContentMap = GetNewYieldPotentialProgramViewOnlyImage();
            _idealVolumetricWaterContentByZoneChart = GetNewYieldPotentialProgramViewOnlyImage();

            YieldPotentialProgramViewOnlyImages.Add(_idealVolumetricWaterContentLegend);
            YieldPotentialProgramViewOnlyImages.Add(_idealVolumetricWaterContentMap);
            YieldPotentialProgramViewOnlyImages.Add(_idealVolumetricWaterContentByZoneChart);
        }

        /// <summary>
        /// Calling it again reloads the same three instances with another planting's images.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;

            LoadIdealVolumetricWaterContent();
        }

        /// <summary>
        /// The lookups run in order, so an exception from one leaves the later images untouched.
        /// </summary>
        private void LoadIdealVolumetricWaterContent()
        {
            _idealVolumetricWaterContentLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPIdealVolumetricWaterContentLegend(_cropPlanting), "Ideal Vol Water Content Legend");
            _idealVolumetricWaterContentMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPIdealVolumetricWaterContentMap(_cropPlanting), "Ideal Vol Water Content Map");
            _idealVolumetricWaterContentByZoneChart.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPIdealVolumetricWaterContentByZoneChart(_cropPlanting), "Ideal Vol Water Content By Zone Chart");
        }

        /// <summary>
        /// Passes this object's current TabbedView down to each listed image before the base method
        /// runs.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var vm in YieldPotentialProgramViewOnlyImages)
            {
                vm.TabbedView = TabbedView;
            }

            base.RefreshChildTabbedViews();
        }

        /// <summary>
        /// Null-conditional calls skip null images. A throw stops the remaining disposals, but it
        /// is swallowed so base.Dispose still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                _idealVolumetricWaterContentLegend?.Dispose();
                _idealVolumetricWaterContentMap?.Dispose();
                _idealVolumetricWaterContentByZoneChart?.Dispose();
            }
            catch (Exception ex)
            {
                // do nothing!
            }

            base.Dispose();
        }

        /// <summary>
        /// Null until SetCropPlanting runs; LoadIdealVolumetricWaterContent passes it on as it
        /// stands.
        /// </summary>
        private ICropPlanting _cropPlanting;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly DelegateCommand_Factory _delegateCommandFactory;
        /// <summary>
        /// Used in the constructor only to obtain the service provider.
        /// </summary>
        private readonly ICurrentUser _currentUser;
        private readonly IServiceProvider _serviceProvider;
        private YieldPotentialProgramViewOnlyImage _idealVolumetricWaterContentLegend;
        private YieldPotentialProgramViewOnlyImage _idealVolumetricWaterContentMap;
        private YieldPotentialProgramViewOnlyImage _idealVolumetricWaterContentByZoneChart;
    }
}
