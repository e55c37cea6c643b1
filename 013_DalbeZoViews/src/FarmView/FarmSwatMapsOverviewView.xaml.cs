/*
 * Draws the newest SWAT map of each field on a farm as overlays on one map. SetApp stores the farm
 * and builds the map at once, so the map view model passed to the constructor must be ready by
 * then. For each field, the stored SWAT map files are looked up and only the first one is kept.
 * Each kept KMZ file is turned into an overlay definition through the factory. Files the factory
 * cannot read are dropped, and the rest go to the map in a single call.
 */
using DalbeZo.Maps;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using NetTopologySuite.Features;
using NetTopologySuite.IO;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView
{
    /// <summary>
    /// Interaction logic for FarmSwatMapsOverviewView.xaml
    /// </summary>
    public partial class FarmSwatMapsOverviewView : UserControl
    {
        public FarmSwatMapsOverviewView()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class FarmSwatMapsOverviewView_ViewModel : ViewModelBase
    {
        #region Fields
        Farm_Desktop _farm = null;
        private readonly IFileSyncTopicRepository _fileSyncTopicRepository;
        private readonly MapOverlayDefinitionFactory _mapOverlayDefinitionFactory;
        #endregion Fields

        public override Type WPFViewType()
        {
            return typeof(FarmSwatMapsOverviewView);
        }

        #region Properties
        public DalbeZo.Maps.CropRecordsMapControl2_ViewModel CropRecordsMapControl2ViewModel { get; set; }
        #endregion Properties

        public FarmSwatMapsOverviewView_ViewModel(CropRecordsApp app, IFileSyncTopicRepository fileSyncTopicRepository, DalbeZo.Maps.CropRecordsMapControl2_ViewModel cropRecordsMapControl2ViewModel, MapOverlayDefinitionFactory mapOverlayDefinitionFactory)
        {
            this.App = app;
            _fileSyncTopicRepository = fileSyncTopicRepository;
            _mapOverlayDefinitionFactory = mapOverlayDefinitionFactory;
            HeaderText = "Farm Swat Maps";
            CropRecordsMapControl2ViewModel = cropRecordsMapControl2ViewModel;
        }

        /// <summary>
        /// Calling this again loads the farm's overlays again. Nothing here clears overlays added
        /// by an earlier call.
        /// </summary>
        public void SetApp(Farm_Desktop farm)
        {
            _farm = farm;
            LoadMap();
        }

        /// <summary>
        /// A field with no SWAT map files adds nothing, so a farm with none ends up passing an
        /// empty overlay list.
        /// </summary>
        private void LoadMap()
        {
            var fields = _farm.Fields();
            var kmzFilesToDisplay = new List<IFileSyncFile>();

            foreach (var field in fields)
            {
                var supportDocumentFiles = CropRecordsClientDB.FieldManager.GetSwatMapsInMobileAppFolder(field, _farm, _fileSyncTopicRepository);
                if (supportDocumentFiles.Count > 0)
                {
                    // Add newest record
                    kmzFilesToDisplay.Add(supportDocumentFiles[0]);
                }
            }

            var mapOverlayDefinitions = new List<MapOverlayDefinition>();
            foreach (IFileSyncFile fileSyncFile in kmzFilesToDisplay)
            {
                // Every overlay is created under the same label, and the KMZ file is read from the
                // file's local path.
                var mapOverlayDefinition = _mapOverlayDefinitionFactory.FromKMZ("swatmap", fileSyncFile.FilePath);
                // A null result means the file gave no overlay. It is skipped so the other fields
                // still draw.
                if (mapOverlayDefinition != null)
                {
                    mapOverlayDefinitions.Add(mapOverlayDefinition);
                }
            }

            // All overlays are handed over at once, after every field has been processed.
            CropRecordsMapControl2ViewModel.AddJDMapOverlays(mapOverlayDefinitions);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
