/*
 * Lists the soil survey components of one polygon. Load stores the app, takes dbinfo from the
 * app's navigation state and opens the polygon cache for the given ID. Only when that cache exists
 * in the database does it add a component view model for each component. Dispose clears the list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl
{
    public class SoilSurveyViewer_ViewModel : ViewModelBase
    {
        private DBInfo? dbinfo = null;

        private int polyID = 0;
        public String PolyID
        {
            get { return polyID.ToString(); }
        }

        /// <summary>
        /// Load does not empty SoilSurveyComponents first, so a second call adds to the components
        /// already listed.
        /// </summary>
        public void Load(CropRecordsApp app, int polyID)
        {
            App = app;
            dbinfo = app.NavigationState.dbinfo;
            this.polyID = polyID;

            //Load the components from the database
            var cacheData = new SoilSurveyPolygonCache(dbinfo!, polyID);
            // If the polygon is not in the database, the list is left exactly as it was.
            if (cacheData.ExistsInDatabase)
            {
                //Add the components from the cache
                var polygon = cacheData.SoilSurvey_Polygon_Obj_V1;
                foreach (var component in polygon.Components)
                {
                    var addModel = new SoilSurveyViewer_Cmp_ViewModel(component);
                    SoilSurveyComponents.Add(addModel);
                }
            }

        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<SoilSurveyViewer_Cmp_ViewModel>(SoilSurveyComponents);
            base.Dispose();
        }

        public BindingList<SoilSurveyViewer_Cmp_ViewModel> SoilSurveyComponents { set; get; } = new BindingList<SoilSurveyViewer_Cmp_ViewModel>();
    }
}
