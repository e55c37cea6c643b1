/*
 * Provides the yield versus protein section of the yield potential program editor, together with a
 * code-behind class that only loads its XAML. The view model holds five image slots: protein map
 * legend, protein map, yield versus protein legend and map, and a by-zone chart. The constructor
 * resolves the slots and registers them in the inherited list, so clear, folder and tab calls from
 * the base section reach all five. SetCropPlanting binds each slot to its summary image record for
 * the planting, with a fixed title and no description caption.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Sentry;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditor_YieldVsProtein_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditor_YieldVsProtein_View : UserControl
    {
        public YieldPotentialProgramEditor_YieldVsProtein_View()
        {
            InitializeComponent();
        }
    }

    [CropRecordsPCL.SRDITransient]
    public class YieldPotentialProgramEditor_YieldVsProtein_ViewModel : YieldPotentialProgramEditorSection
    {
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramEditor_View);
        }

        /// <summary>
        /// Taken from the client device user at construction and passed to each slot when it is
        /// bound.
        /// </summary>
        private DBInfo _dbinfo;

        /// <summary>
        /// The planting whose records the slots show. It is null until SetCropPlanting runs.
        /// </summary>
        ICropPlanting _cropPlanting;

        ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
        readonly RelayCommand_Factory _relayCommandFactory;


        /// <summary>
        /// The base section's clear, folder and tab loops use the list filled in the constructor,
        /// not these properties. A slot assigned through a setter is shown but not reached by them.
        /// </summary>
        YieldPotentialProgramEditorImage_ViewModel _proteinMapLegend;
        public YieldPotentialProgramEditorImage_ViewModel ProteinMapLegend
        {
            get { return _proteinMapLegend; }
            set
            {
                _proteinMapLegend = value;
                RaisePropertyChanged("ProteinMapLegend");
            }
        }

        YieldPotentialProgramEditorImage_ViewModel _proteinMap;
        public YieldPotentialProgramEditorImage_ViewModel ProteinMap
        {
            get { return _proteinMap; }
            set
            {
                _proteinMap = value;
                RaisePropertyChanged("ProteinMap");
            }
        }

        YieldPotentialProgramEditorImage_ViewModel _yieldVsProteinMapLegend;
        public YieldPotentialProgramEditorImage_ViewModel YieldVsProteinMapLegend
        {
            get { return _yieldVsProteinMapLegend; }
            set
            {
                _yieldVsProteinMapLegend = value;
                RaisePropertyChanged("YieldVsProteinMapLegend");
            }
        }

        YieldPotentialProgramEditorImage_ViewModel _yieldVsProteinMap;
        public YieldPotentialProgramEditorImage_ViewModel YieldVsProteinMap
        {
            get { return _yieldVsProteinMap; }
            set
            {
                _yieldVsProteinMap = value;
                RaisePropertyChanged("YieldVsProteinMap");
            }
        }

        YieldPotentialProgramEditorImage_ViewModel _yieldVsProteinMapByZoneChart;
        public YieldPotentialProgramEditorImage_ViewModel YieldVsProteinMapByZoneChart
        {
            get { return _yieldVsProteinMapByZoneChart; }
            set
            {
                _yieldVsProteinMapByZoneChart = value;
                RaisePropertyChanged("YieldVsProteinMapByZoneChart");
            }
        }

        /// <summary>
        /// One call per slot in the constructor gives each of the five properties its own resolved
        /// view model.
        /// </summary>
        private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }

        private readonly IServiceProvider _serviceProvider;

        public YieldPotentialProgramEditor_YieldVsProtein_ViewModel(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            ILogger<YieldPotentialProgramEditor_ViewModel> logger,
            RelayCommand_Factory relayCommandFactory,
            IServiceProvider serviceProvider
        ) : base()
        {
            // Assigned before the slot resolutions below, which read it through
            // GetNewYieldPotentialProgramEditorImage.
            _serviceProvider = serviceProvider;
            App = app;
            _dbinfo = clientDeviceUser.dbinfo;
            _logger = logger;
            _relayCommandFactory = relayCommandFactory;
            this._proteinMapLegend = GetNewYieldPotentialProgramEditorImage();
            this._proteinMap = GetNewYieldPotentialProgramEditorImage();
            this._yieldVsProteinMapLegend = GetNewYieldPotentialProgramEditorImage();
            this._yieldVsProteinMap = GetNewYieldPotentialProgramEditorImage();
            this._yieldVsProteinMapByZoneChart = GetNewYieldPotentialProgramEditorImage();
            // Order is protein legend, protein map, yield versus protein legend, map, then zone
            // chart. The base section's loops visit slots in this order.
            YieldPotentialProgramEditorImages.Add(_proteinMapLegend);
            YieldPotentialProgramEditorImages.Add(_proteinMap);
            YieldPotentialProgramEditorImages.Add(_yieldVsProteinMapLegend);
            YieldPotentialProgramEditorImages.Add(_yieldVsProteinMap);
            YieldPotentialProgramEditorImages.Add(_yieldVsProteinMapByZoneChart);
        }

        /// <summary>
        /// Stores the planting and rebinds all five slots. Calling it again moves every slot to the
        /// new planting's records.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            this._cropPlanting = cropPlanting;
            LoadData();
        }

        private void LoadData()
        {
            LoadNitrogenYieldVsProteinMaps();
        }


        /// <summary>
        /// The manager supplies the record for each slot from the planting. Every caption is "", so
        /// ShowDescription is false for all five.
        /// </summary>
        private void LoadNitrogenYieldVsProteinMaps()
        {
            _proteinMapLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPProteinMapLegend(this._cropPlanting), "Protein Map Legend", "");
            _proteinMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPProteinMap(this._cropPlanting), "Protein Map", "");
            _yieldVsProteinMapLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPYieldvsProteinMapLegend(this._cropPlanting), "Yield vs Protein Map Legend", "");
            _yieldVsProteinMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPYieldvsProteinMap(this._cropPlanting), "Yield vs Protein Map", "");
            _yieldVsProteinMapByZoneChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPYieldvsProteinByZoneChart(this._cropPlanting), "Yield vs Protein By Zone Chart", "");
        }

        /// <summary>
        /// Copies this section's TabbedView into each slot so image viewing opens in the same
        /// tabbed view, then calls the section base, which repeats the pass.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (YieldPotentialProgramEditorImage_ViewModel element in YieldPotentialProgramEditorImages)
            {
                element.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
