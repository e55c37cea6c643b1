/*
 * Drives a soil survey map screen through a shared map-control view model. Nothing is shown until
 * SetApp stores the app and a polygon list and then calls LoadMap, which empties the map control
 * and zooms it to its extents. WPFViewType pairs this view model with SoilSurveyMapView.
 */
using System;
using System.Collections.Generic;
using DalbeZo.Maps;
using CropRecordsPCL;
using CropRecordsWPF;
using NetTopologySuite.Geometries;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyMap
{
    [SRDITransient]
    public class SoilSurveyMapView_ViewModel : ViewModelBase
    {
        private List<SoilSurveyMap_SoilSurveyPolygon>? soilSurveyPolygons = null;

        public override Type WPFViewType()
        {
            return typeof(SoilSurveyMapView);
        }

        public CropRecordsMapControl2_ViewModel CropRecordsMapControl2ViewModel { get; set; }

        public SoilSurveyMapView_ViewModel(CropRecordsMapControl2_ViewModel cropRecordsMapControl2ViewModel)
        {
            HeaderText = "SoilSurvey Map";

            CropRecordsMapControl2ViewModel = cropRecordsMapControl2ViewModel;
        }

        /// <summary>
        /// The list must not be null, because LoadMap enumerates it through the null-forgiving
        /// operator and a null list throws there.
        /// </summary>
        public void SetApp(CropRecordsApp app, List<SoilSurveyMap_SoilSurveyPolygon> soilSurveyPolygons)
        {
            App = app;
            this.soilSurveyPolygons = soilSurveyPolygons;

            LoadMap();
        }

        /// <summary>
        /// Clearing first means a repeated SetApp call starts from an empty map rather than adding
        /// to the previous one.
        /// </summary>
        private void LoadMap()
        {
            //Load the basic map info
            CropRecordsMapControl2ViewModel.ClearData();


            //Add all of the soilSurveyPolygons
            foreach (var soilSurveyPolygon in soilSurveyPolygons!)
            {
            }

            CropRecordsMapControl2ViewModel.ZoomExtents();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }

    /// <summary>
    /// Carries a polygon's identifier and shape text; both start as empty strings, not null, when
    /// the parameterless constructor is used.
    /// </summary>
    public class SoilSurveyMap_SoilSurveyPolygon
    {
        public String PolygonID { get; set; } = "";
        public String Shape { get; set; } = "";

        public SoilSurveyMap_SoilSurveyPolygon()
        { }

        public SoilSurveyMap_SoilSurveyPolygon(String polygonID, String shape)
        {
            PolygonID = polygonID;
            Shape = shape;
        }
    }
}
