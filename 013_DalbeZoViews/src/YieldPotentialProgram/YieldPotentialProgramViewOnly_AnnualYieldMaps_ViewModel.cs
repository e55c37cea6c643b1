/*
 * Presents six images for a crop planting: a legend and a map for each of three years, going by
 * the captions (two years ago, one year ago, this year). The constructor obtains six
 * YieldPotentialProgramViewOnlyImage instances from the current user's service provider and keeps
 * them both in named fields and in a list. SetCropPlanting stores the planting, asks
 * ICropPlantingSummaryImagesManager for each image, and hands each result to the matching instance
 * with a caption. RefreshChildTabbedViews copies this object's TabbedView onto the six instances,
 * and Dispose disposes them before the base cleanup.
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
    public class YieldPotentialProgramViewOnly_AnnualYieldMaps_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramViewOnly_View);
        }

        /// <summary>
        /// Each image property raises its change notice on set. Replacing an image here neither
        /// disposes the old instance nor updates the list that RefreshChildTabbedViews walks.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage AnnualYieldMapTwoYearsAgoLegend
        {
            get { return _annualYieldMapTwoYearsAgoLegend; }
            set
            {
                _annualYieldMapTwoYearsAgoLegend = value;
                RaisePropertyChanged("AnnualYieldMapTwoYearsAgoLegend");
            }
        }

        public YieldPotentialProgramViewOnlyImage AnnualYieldMapTwoYearsAgoMap
        {
            get { return _annualYieldMapTwoYearsAgoMap; }
            set
            {
                _annualYieldMapTwoYearsAgoMap = value;
                RaisePropertyChanged("AnnualYieldMapTwoYearsAgoMap");
            }
        }

        public YieldPotentialProgramViewOnlyImage AnnualYieldMapOneYearAgoLegend
        {
            get { return _annualYieldMapOneYearAgoLegend; }
            set
            {
                _annualYieldMapOneYearAgoLegend = value;
                RaisePropertyChanged("AnnualYieldMapOneYearAgoLegend");
            }
        }

        public YieldPotentialProgramViewOnlyImage AnnualYieldMapOneYearAgoMap
        {
            get { return _annualYieldMapOneYearAgoMap; }
            set
            {
                _annualYieldMapOneYearAgoMap = value;
                RaisePropertyChanged("AnnualYieldMapOneYearAgoMap");
            }
        }

        public YieldPotentialProgramViewOnlyImage AnnualYieldMapThisYearLegend
        {
            get { return _annualYieldMapThisYearLegend; }
            set
            {
                _annualYieldMapThisYearLegend = value;
                RaisePropertyChanged("AnnualYieldMapThisYearLegend");
            }
        }

        public YieldPotentialProgramViewOnlyImage AnnualYieldMapThisYearMap
        {
            get { return _annualYieldMapThisYearMap; }
            set
            {
                _annualYieldMapThisYearMap = value;
                RaisePropertyChanged("AnnualYieldMapThisYearMap");
            }
        }

        /// <summary>
        /// GetRequiredService throws when no YieldPotentialProgramViewOnlyImage is registered, so a
        /// missing registration fails in the constructor rather than later. This method reads
        /// _serviceProvider, which must already be assigned.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        /// <summary>
        /// Filled once in the constructor with the same six instances as the fields, in
        /// two-years-ago to this-year order; only RefreshChildTabbedViews reads it.
        /// </summary>
        private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        /// <summary>
        /// Order matters here: _serviceProvider is taken from the current user before any image is
        /// requested, because GetNewYieldPotentialProgramViewOnlyImage reads it. The images exist
        /// from construction on, so bindings see non-null objects even before SetCropPlanting loads
        /// content.
        /// </summary>
        public YieldPotentialProgramViewOnly_AnnualYieldMaps_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            _annualYieldMapTwoYearsAgoLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _annualYieldMapTwoYearsAgoMap = GetNewYieldPotentialProgramViewOnlyImage();
            _annualYieldMapOneYearAgoLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _annualYieldMapOneYearAgoMap = GetNewYieldPotentialProgramViewOnlyImage();
            _annualYieldMapThisYearLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _annualYieldMapThisYearMap = GetNewYieldPotentialProgramViewOnlyImage();


            YieldPotentialProgramViewOnlyImages.Add(_annualYieldMapTwoYearsAgoLegend);
            YieldPotentialProgramViewOnlyImages.Add(_annualYieldMapTwoYearsAgoMap);
            YieldPotentialProgramViewOnlyImages.Add(_annualYieldMapOneYearAgoLegend);
            YieldPotentialProgramViewOnlyImages.Add(_annualYieldMapOneYearAgoMap);
            YieldPotentialProgramViewOnlyImages.Add(_annualYieldMapThisYearLegend);
            YieldPotentialProgramViewOnlyImages.Add(_annualYieldMapThisYearMap);
        }

        /// <summary>
        /// Can be called again to reload all six images for a different planting; the same image
        /// instances are reused.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;

            LoadAnnualYieldMaps();
        }

        /// <summary>
        /// Each call pairs one manager lookup with one image instance and a caption. The six
        /// lookups run in the order shown, so an exception from one leaves the later images with
        /// their previous content.
        /// </summary>
        private void LoadAnnualYieldMaps()
        {
            _annualYieldMapTwoYearsAgoLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPAnnualYieldMapTwoYearsAgoLegend(_cropPlanting), "Annual Yield 2 Years Ago Legend");
            _annualYieldMapTwoYearsAgoMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPAnnualYieldMapTwoYearsAgoMap(_cropPlanting), "Annual Yield 2 Years Ago Map");
            _annualYieldMapOneYearAgoLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPAnnualYieldMapOneYearAgoLegend(_cropPlanting), "Annual Yield 1 Year Ago Legend");
            _annualYieldMapOneYearAgoMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPAnnualYieldMapOneYearAgoMap(_cropPlanting), "Annual Yield 1 Year Ago Map");
            _annualYieldMapThisYearLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPAnnualYieldMapThisYearLegend(_cropPlanting), "Annual Yield This Year Legend");
            _annualYieldMapThisYearMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPAnnualYieldMapThisYearMap(_cropPlanting), "Annual Yield This Year Map");
        }

        /// <summary>
        /// The six images receive this object's current TabbedView before the base implementation
        /// runs, so calling this again after TabbedView changes passes on the new value.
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
        /// The null-conditional calls skip any image that is null. If one Dispose throws, the
        /// remaining calls in the try block are skipped, but the exception is swallowed so
        /// base.Dispose always runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                _annualYieldMapTwoYearsAgoMap?.Dispose();
                _annualYieldMapThisYearLegend?.Dispose();
                _annualYieldMapOneYearAgoLegend?.Dispose();
                _annualYieldMapThisYearMap?.Dispose();
                _annualYieldMapOneYearAgoMap?.Dispose();
                _annualYieldMapTwoYearsAgoLegend?.Dispose();
            }
            catch (Exception ex)
            {
                // do nothing!
            }

            base.Dispose();
        }

        /// <summary>
        /// Null until SetCropPlanting runs; LoadAnnualYieldMaps passes it to the manager as it
        /// stands.
        /// </summary>
        private ICropPlanting _cropPlanting;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly DelegateCommand_Factory _delegateCommandFactory;
        /// <summary>
        /// Read in the constructor to reach the service provider.
        /// </summary>
        private readonly ICurrentUser _currentUser;
        private readonly IServiceProvider _serviceProvider;
        private YieldPotentialProgramViewOnlyImage _annualYieldMapTwoYearsAgoLegend;
        private YieldPotentialProgramViewOnlyImage _annualYieldMapTwoYearsAgoMap;
        private YieldPotentialProgramViewOnlyImage _annualYieldMapOneYearAgoLegend;
        private YieldPotentialProgramViewOnlyImage _annualYieldMapOneYearAgoMap;
        private YieldPotentialProgramViewOnlyImage _annualYieldMapThisYearLegend;
        private YieldPotentialProgramViewOnlyImage _annualYieldMapThisYearMap;
    }
}
