/*
 * View model that shows one map overlay, with WPFViewType tying it to JDMapView. The constructor
 * takes the map control view model that it draws on. SetApp stores a layer name, a latitude and
 * longitude bounding box and a file path, then hands them to that map control at once through
 * LoadMap.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.JohnDeere
{
    [SRDITransient]
    public class JDMapView_ViewModel : ViewModelBase
    {
        private double minimumLatitude;
        private double maximumLatitude;
        private double minimumLongitude;
        private double maximumLongitude;

        public override System.Type WPFViewType()
        {
            return typeof(JDMapView);
        }

        public Maps.CropRecordsMapControl2_ViewModel CropRecordsMapControl2ViewModel { get; set; }
        private string mapLayerName = "";
        private string filePath = "";

        public JDMapView_ViewModel(Maps.CropRecordsMapControl2_ViewModel cropRecordsMapControl2ViewModel)
        {
            //INIT.
            this.HeaderText = "JD Map";

            this.CropRecordsMapControl2ViewModel = cropRecordsMapControl2ViewModel;
        }

        /// <summary>
        /// Every value is assigned before LoadMap runs, because LoadMap reads all of them from the
        /// fields when it calls AddJDMapOverlay.
        /// </summary>
        public void SetApp(CropRecordsApp app, string mapLayerName, double minimumLatitude, double maximumLatitude, double minimumLongitude, double maximumLongitude, string filePath)
        {
            this.App = app;
            this.mapLayerName = mapLayerName;
            this.minimumLatitude = minimumLatitude;
            this.maximumLatitude = maximumLatitude;
            this.minimumLongitude = minimumLongitude;
            this.maximumLongitude = maximumLongitude;
            this.filePath = filePath;

            LoadMap();
        }

        private void LoadMap()
        {
            // The four bounds go in the order minimum latitude, maximum latitude, minimum
            // longitude, maximum longitude, which is the same order SetApp receives them in.
            this.CropRecordsMapControl2ViewModel.AddJDMapOverlay(this.mapLayerName, this.minimumLatitude, this.maximumLatitude, this.minimumLongitude, this.maximumLongitude, this.filePath);
        }
    }
}
