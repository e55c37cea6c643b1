/*
 * Supplies six image view models, a legend and a map for each of two years ago, one year ago and
 * this year, to an editor section of a yield potential program. The constructor creates all six
 * from the service provider and registers them both in a local list and in the base class's image
 * list. SetCropPlanting stores the planting and fills each image from that planting's summary
 * images, so the images have no content until it is called. RefreshChildTabbedViews pushes this
 * section's TabbedView to each of the six images before the base refresh runs.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Windows;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    [SRDITransient]
    public class YieldPotentialProgramEditor_AnnualYieldMaps_ViewModel : YieldPotentialProgramEditorSection
    {
        public override Type WPFViewType() { return typeof(YieldPotentialProgramEditor_View); }
        /// <summary>
        /// Database info of the current device user, taken at construction and passed to every
        /// image load.
        /// </summary>
        private DBInfo _dbinfo;
        /// <summary>
        /// Null until SetCropPlanting; LoadAnnualYieldMaps reads it.
        /// </summary>
        private ICropPlanting _cropPlanting;
        private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
        private readonly RelayCommand_Factory _relayCommandFactory;
        
        private YieldPotentialProgramEditorImage_ViewModel _annualYieldMapTwoYearsAgoLegend;
        public YieldPotentialProgramEditorImage_ViewModel AnnualYieldMapTwoYearsAgoLegend { get => _annualYieldMapTwoYearsAgoLegend; set { _annualYieldMapTwoYearsAgoLegend = value; RaisePropertyChanged(nameof(AnnualYieldMapTwoYearsAgoLegend)); } }
        
        private YieldPotentialProgramEditorImage_ViewModel _annualYieldMapTwoYearsAgoMap;
        public YieldPotentialProgramEditorImage_ViewModel AnnualYieldMapTwoYearsAgoMap { get => _annualYieldMapTwoYearsAgoMap; set { _annualYieldMapTwoYearsAgoMap = value; RaisePropertyChanged(nameof(AnnualYieldMapTwoYearsAgoMap)); } }
        
        private YieldPotentialProgramEditorImage_ViewModel _annualYieldMapOneYearAgoLegend;
        public YieldPotentialProgramEditorImage_ViewModel AnnualYieldMapOneYearAgoLegend { get => _annualYieldMapOneYearAgoLegend; set { _annualYieldMapOneYearAgoLegend = value; RaisePropertyChanged(nameof(AnnualYieldMapOneYearAgoLegend)); } }
        
        private YieldPotentialProgramEditorImage_ViewModel _annualYieldMapOneYearAgoMap;
        public YieldPotentialProgramEditorImage_ViewModel AnnualYieldMapOneYearAgoMap { get => _annualYieldMapOneYearAgoMap; set { _annualYieldMapOneYearAgoMap = value; RaisePropertyChanged(nameof(AnnualYieldMapOneYearAgoMap)); } }
        
        private YieldPotentialProgramEditorImage_ViewModel _annualYieldMapThisYearLegend;
        public YieldPotentialProgramEditorImage_ViewModel AnnualYieldMapThisYearLegend { get => _annualYieldMapThisYearLegend; set { _annualYieldMapThisYearLegend = value; RaisePropertyChanged(nameof(AnnualYieldMapThisYearLegend)); } }
        
        private YieldPotentialProgramEditorImage_ViewModel _annualYieldMapThisYearMap;
        public YieldPotentialProgramEditorImage_ViewModel AnnualYieldMapThisYearMap { get => _annualYieldMapThisYearMap; set { _annualYieldMapThisYearMap = value; RaisePropertyChanged(nameof(AnnualYieldMapThisYearMap)); } }
        
        private readonly IServiceProvider _serviceProvider;
        
        /// <summary>
        /// GetRequiredService throws when the image view model is not registered, so construction
        /// fails instead of leaving an image null.
        /// </summary>
        private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }
        /// <summary>
        /// Local list of the six images; its name hides the base member of the same name, which is
        /// why the constructor names the base list explicitly.
        /// </summary>
        private List<YieldPotentialProgramEditorImage_ViewModel> YieldPotentialProgramEditorImages = new List<YieldPotentialProgramEditorImage_ViewModel>();
        public YieldPotentialProgramEditor_AnnualYieldMaps_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            App = app;
            _dbinfo = clientDeviceUser.dbinfo;
            _logger = logger;
            _relayCommandFactory = relayCommandFactory;

            // All six images are created up front, so the bound properties are not null before a
            // planting is set.
            _annualYieldMapTwoYearsAgoLegend = GetNewYieldPotentialProgramEditorImage();
            _annualYieldMapTwoYearsAgoMap = GetNewYieldPotentialProgramEditorImage();
            _annualYieldMapOneYearAgoLegend = GetNewYieldPotentialProgramEditorImage();
            _annualYieldMapOneYearAgoMap = GetNewYieldPotentialProgramEditorImage();
            _annualYieldMapThisYearLegend = GetNewYieldPotentialProgramEditorImage();
            _annualYieldMapThisYearMap = GetNewYieldPotentialProgramEditorImage();

            // Added by year, legend before map; RefreshChildTabbedViews walks this list.
            YieldPotentialProgramEditorImages.Add(_annualYieldMapTwoYearsAgoLegend);
            YieldPotentialProgramEditorImages.Add(_annualYieldMapTwoYearsAgoMap);
            YieldPotentialProgramEditorImages.Add(_annualYieldMapOneYearAgoLegend);
            YieldPotentialProgramEditorImages.Add(_annualYieldMapOneYearAgoMap);
            YieldPotentialProgramEditorImages.Add(_annualYieldMapThisYearLegend);
            YieldPotentialProgramEditorImages.Add(_annualYieldMapThisYearMap);

            // The base section receives the same six instances, not copies.
            base.YieldPotentialProgramEditorImages.AddRange(YieldPotentialProgramEditorImages);
        }
        
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            // Setting a new planting reloads every image at once.
            LoadData();
        }
        
        private void LoadData()
        {
            LoadAnnualYieldMaps();
        }
        
        private void LoadAnnualYieldMaps()
        {
            // Each image gets the matching summary image of the planting plus a title; legends
            // pass an empty last argument and maps pass Year.
            _annualYieldMapTwoYearsAgoLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPAnnualYieldMapTwoYearsAgoLegend(_cropPlanting), "Annual Yield 2 Years Ago Legend", "");
            _annualYieldMapTwoYearsAgoMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPAnnualYieldMapTwoYearsAgoMap(_cropPlanting), "Annual Yield 2 Years Ago Map", "Year");
            _annualYieldMapOneYearAgoLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPAnnualYieldMapOneYearAgoLegend(_cropPlanting), "Annual Yield 1 Year Ago Legend", "");
            _annualYieldMapOneYearAgoMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPAnnualYieldMapOneYearAgoMap(_cropPlanting), "Annual Yield 1 Year Ago Map", "Year");
            _annualYieldMapThisYearLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPAnnualYieldMapThisYearLegend(_cropPlanting), "Annual Yield This Year Legend", "");
            _annualYieldMapThisYearMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPAnnualYieldMapThisYearMap(_cropPlanting), "Annual Yield This Year Map", "Year");
        }
        
        public override void RefreshChildTabbedViews()
        {
            foreach (var yieldPotentialProgramEditorImage in YieldPotentialProgramEditorImages)
            {
                yieldPotentialProgramEditorImage.TabbedView = TabbedView;
            }
            // The images receive the TabbedView before the base refresh runs.
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
