/*
 * Shows a list of named latitude/longitude points as fixed markers on a map control view model
 * passed in through the constructor. SetApp stores the app and the point list and redraws at once:
 * it clears the map's data, adds one non-movable marker per point, then zooms to fit. Calling
 * SetApp again replaces the markers instead of adding to them.
 */
using System;
using System.Collections.Generic;
using DalbeZo.Maps;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.ElnoRex.ElnoRexMap
{
    [SRDITransient]
    public class ElnoRexMapView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(ElnoRexMapView);
        }

        public CropRecordsMapControl2_ViewModel CropRecordsMapControl2ViewModel { get; set; }

        #region Constructor
        public ElnoRexMapView_ViewModel(CropRecordsMapControl2_ViewModel cropRecordsMapControl2ViewModel)
        {
            HeaderText = "SWAT CAM Map";
            CropRecordsMapControl2ViewModel = cropRecordsMapControl2ViewModel;
        }
        #endregion


        public void SetApp(CropRecordsApp app, List<ElnoRexMap_ElnoRex> elnoRexes)
        {
            App = app;
            this.elnoRexes = elnoRexes;
            LoadMap();
        }

        /// <summary>
        /// Set only by SetApp; a null list passed there makes the loop in LoadMap throw.
        /// </summary>
        private List<ElnoRexMap_ElnoRex> elnoRexes;
        private void LoadMap()
        {
            CropRecordsMapControl2ViewModel.ClearData();

            foreach (var courier in elnoRexes)
            {
                // The marker constructor takes latitude, then longitude, then the label.
                var marker = new CRMap_Marker(courier.Latitude, courier.Longitude, courier.ElnoRexName);
                marker.Moveable = false;
                CropRecordsMapControl2ViewModel.Markers.Add(marker);
            }

            // Runs after every marker is added, so the zoomed extent covers all of them.
            CropRecordsMapControl2ViewModel.ZoomExtents();
        }

        #region IDisposable
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion IDisposable
    }

    /// <summary>
    /// Data holder for one map point; the parameterless constructor leaves the name empty and both
    /// coordinates at 0.
    /// </summary>
    public class ElnoRexMap_ElnoRex
    {
        public string ElnoRexName { get; set; } = "";
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public ElnoRexMap_ElnoRex()
        {

        }

        public ElnoRexMap_ElnoRex(string elnoRexName, double latitude, double longitude)
        {
            ElnoRexName = elnoRexName;
            Latitude = latitude;
            Longitude = longitude;
        }
    }
}
