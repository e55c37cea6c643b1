/*
 * Backs the multi-year yield section of a view-only yield potential program display with four
 * image holders: a yield map legend, the yield map, a by-zone average chart and a by-zone by-crop
 * chart. The constructor resolves the holders from the current user's service provider.
 * SetCropPlanting then fills them for one planting. RefreshChildTabbedViews hands each holder the
 * parent's TabbedView, and Dispose releases them with the view model.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;

namespace DalbeZo.Views.YieldPotentialProgram
{
    [CropRecordsPCL.SRDITransient]
    public class YieldPotentialProgramViewOnly_MultiYearYieldMaps_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until SetCropPlanting runs. LoadMultiYearYieldMaps passes whatever it holds
        /// straight to the image manager, so the holders show planting data only after that call.
        /// </summary>
        private ICropPlanting? _cropPlanting;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly DelegateCommand_Factory _delegateCommandFactory;
        private readonly ICurrentUser _currentUser;
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Reports the shared YieldPotentialProgramViewOnly_View type as the WPF view for this
        /// model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramViewOnly_View);
        }

        //***** CONCRETE PROPERTIES *****//


        private YieldPotentialProgramViewOnlyImage _multiYearYieldMapLegend;
        /// <summary>
        /// Each setter raises PropertyChanged with the property name as a string literal, so
        /// renaming a property means editing that literal too, or bindings stop updating.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage MultiYearYieldMapLegend
        {
            get
            {
                return _multiYearYieldMapLegend;
            }
            set
            {
                _multiYearYieldMapLegend = value;
                RaisePropertyChanged("MultiYearYieldMapLegend");
            }
        }
        private YieldPotentialProgramViewOnlyImage _multiYearYieldMap;
        public YieldPotentialProgramViewOnlyImage MultiYearYieldMap
        {
            get
            {
                return _multiYearYieldMap;
            }
            set
            {
                _multiYearYieldMap = value;
                RaisePropertyChanged("MultiYearYieldMap");
            }
        }
        private YieldPotentialProgramViewOnlyImage _multiYearYieldByZoneAvgChart;
        public YieldPotentialProgramViewOnlyImage MultiYearYieldByZoneAvgChart
        {
            get
            {
                return _multiYearYieldByZoneAvgChart;
            }
            set
            {
                _multiYearYieldByZoneAvgChart = value;
                RaisePropertyChanged("MultiYearYieldByZoneAvgChart");
            }
        }
        private YieldPotentialProgramViewOnlyImage _multiYearYieldByZoneByCropChart;
        public YieldPotentialProgramViewOnlyImage MultiYearYieldByZoneByCropChart
        {
            get
            {
                return _multiYearYieldByZoneByCropChart;
            }
            set
            {
                _multiYearYieldByZoneByCropChart = value;
                RaisePropertyChanged("MultiYearYieldByZoneByCropChart");
            }
        }

        /// <summary>
        /// GetRequiredService throws if YieldPotentialProgramViewOnlyImage is not registered with
        /// the current user's provider, and that would make the constructor fail.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        /// <summary>
        /// Filled only in the constructor with the same four holders the fields reference, so
        /// RefreshChildTabbedViews can loop over them.
        /// </summary>
        private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        public YieldPotentialProgramViewOnly_MultiYearYieldMaps_ViewModel(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            // This assignment must come before the holders are created below, because
            // GetNewYieldPotentialProgramViewOnlyImage reads _serviceProvider.
            _serviceProvider = _currentUser.ServiceProvider;

            // Header text
            HeaderText = "";
            // Assigning the backing fields directly raises no PropertyChanged while the object is
            // still being built.
            _multiYearYieldMapLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _multiYearYieldMap = GetNewYieldPotentialProgramViewOnlyImage();
            _multiYearYieldByZoneAvgChart = GetNewYieldPotentialProgramViewOnlyImage();
            _multiYearYieldByZoneByCropChart = GetNewYieldPotentialProgramViewOnlyImage();

            YieldPotentialProgramViewOnlyImages.Add(_multiYearYieldMapLegend);
            YieldPotentialProgramViewOnlyImages.Add(_multiYearYieldMap);
            YieldPotentialProgramViewOnlyImages.Add(_multiYearYieldByZoneAvgChart);
            YieldPotentialProgramViewOnlyImages.Add(_multiYearYieldByZoneByCropChart);
        }
        /// <summary>
        /// Stores the planting and at once loads all four images from it. Calling it again with
        /// another planting reloads the same holders in place.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadMultiYearYieldMaps();
        }

        //Load data methods
        private void LoadMultiYearYieldMaps()
        {
            // Each holder receives the image that a static manager method builds for the current
            // planting, together with a text label.
            _multiYearYieldMapLegend.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearYieldMapLegend(_cropPlanting), "MultiYear Yield Legend");
            _multiYearYieldMap.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearYieldMap(_cropPlanting), "MultiYear Yield Map");
            _multiYearYieldByZoneAvgChart.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearYieldByZoneAvgChart(_cropPlanting), "Multi Year Yield By Zone Chart");
            _multiYearYieldByZoneByCropChart.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearYieldByZoneByCropChart(_cropPlanting), "Yield % of Average By Zone");
        }

        /// <summary>
        /// Copies this view model's TabbedView onto every holder before the base refresh runs.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (YieldPotentialProgramViewOnlyImage x in YieldPotentialProgramViewOnlyImages)
            {
                x.TabbedView = this.TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        /// <summary>
        /// Exceptions from the holders' Dispose calls are swallowed so base.Dispose still runs. The
        /// null-conditional calls skip any holder that is null.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                _multiYearYieldMapLegend?.Dispose();
                _multiYearYieldByZoneAvgChart?.Dispose();
                _multiYearYieldMap?.Dispose();
                _multiYearYieldByZoneByCropChart?.Dispose();
            }
            catch (Exception) { }
            base.Dispose();
        }
    }
}
