/*
 * Drives a nitrogen-use-efficiency panel made of three summary images: a map legend, a map and a
 * by-zone chart. The images are resolved from the current user's service provider at construction
 * and kept both in fields and in a list. SetCropPlanting saves the planting and asks
 * ICropPlantingSummaryImagesManager for each image's content. The list lets
 * RefreshChildTabbedViews hand the shared TabbedView to every image, and Dispose releases the
 * three images before the base class cleans up.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;

namespace DalbeZo.Views.YieldPotentialProgram
{
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_NitrogenUseEfficiency_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetCropPlanting assigns it; the three image queries read it directly.
        /// </summary>
        private ICropPlanting _cropPlanting;

        private readonly ClientDeviceUser _clientDeviceUser;

        private readonly DelegateCommand_Factory _delegateCommandFactory;
        private readonly ICurrentUser _currentUser;
        /// <summary>
        /// Comes from the current user's object, so the images are resolved from that user's
        /// provider.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType() => typeof(YieldPotentialProgramViewOnly_View);

        private YieldPotentialProgramViewOnlyImage _nitrogenUseEfficiencyMapLegend;
        /// <summary>
        /// The setters notify bindings and replace what later loads and Dispose use, but they leave
        /// the list built in the constructor unchanged.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage NitrogenUseEfficiencyMapLegend
        {
            get => _nitrogenUseEfficiencyMapLegend;
            set
            {
                _nitrogenUseEfficiencyMapLegend = value;
                RaisePropertyChanged(nameof(NitrogenUseEfficiencyMapLegend));
            }
        }

        private YieldPotentialProgramViewOnlyImage _nitrogenUseEfficiencyMap;
        public YieldPotentialProgramViewOnlyImage NitrogenUseEfficiencyMap
        {
            get => _nitrogenUseEfficiencyMap;
            set
            {
                _nitrogenUseEfficiencyMap = value;
                RaisePropertyChanged(nameof(NitrogenUseEfficiencyMap));
            }
        }

        private YieldPotentialProgramViewOnlyImage _nitrogenUseEfficiencyByZoneChart;
        public YieldPotentialProgramViewOnlyImage NitrogenUseEfficiencyByZoneChart
        {
            get => _nitrogenUseEfficiencyByZoneChart;
            set
            {
                _nitrogenUseEfficiencyByZoneChart = value;
                RaisePropertyChanged(nameof(NitrogenUseEfficiencyByZoneChart));
            }
        }

        /// <summary>
        /// GetRequiredService throws when no registration exists, so construction stops early
        /// rather than leaving a null image.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            var newYieldPotentialProgramViewOnlyImage = _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
            return newYieldPotentialProgramViewOnlyImage;
        }

        /// <summary>
        /// Holds the constructor's three images in creation order and is never changed afterwards.
        /// </summary>
        readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        public YieldPotentialProgramViewOnly_NitrogenUseEfficiency_ViewModel(CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            // This assignment must come before the image calls below, which depend on it.
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            // Assigning the backing fields bypasses the property setters, so no change notices
            // fire here.
            _nitrogenUseEfficiencyMapLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _nitrogenUseEfficiencyMap = GetNewYieldPotentialProgramViewOnlyImage();
            _nitrogenUseEfficiencyByZoneChart = GetNewYieldPotentialProgramViewOnlyImage();

            YieldPotentialProgramViewOnlyImages.Add(_nitrogenUseEfficiencyMapLegend);
            YieldPotentialProgramViewOnlyImages.Add(_nitrogenUseEfficiencyMap);
            YieldPotentialProgramViewOnlyImages.Add(_nitrogenUseEfficiencyByZoneChart);
        }

        /// <summary>
        /// Each call replaces the stored planting and refills all three existing images from it.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadNitrogenUseEfficiencyMaps();
        }

        private void LoadNitrogenUseEfficiencyMaps()
        {
            // Legend, map and by-zone chart each take their own manager result for the planting
            // and a fixed caption.
            _nitrogenUseEfficiencyMapLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPNitrogenUseEfficiencyLegend(_cropPlanting), "NUE Legend");
            _nitrogenUseEfficiencyMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPNitrogenUseEfficiencyMap(_cropPlanting), "NUE Map");
            _nitrogenUseEfficiencyByZoneChart.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPNitrogenUseEfficiencyByZoneChart(_cropPlanting), "NUE By Zone Chart");
        }

        public override void RefreshChildTabbedViews()
        {
            // Gives each child image the same TabbedView as this view model, then lets the base
            // refresh continue.
            foreach (var yppvoi in YieldPotentialProgramViewOnlyImages)
            {
                yppvoi.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            try
            {
                // A throw from any image skips the remaining Dispose calls in this block and is
                // swallowed, and base.Dispose still runs.
                _nitrogenUseEfficiencyMap?.Dispose();
                _nitrogenUseEfficiencyByZoneChart?.Dispose();
                _nitrogenUseEfficiencyMapLegend?.Dispose();
            }
            catch (Exception ex)
            {
                // not needed but adding in place to trap stop on exceptions
            }

            base.Dispose();
        }
    }
}
