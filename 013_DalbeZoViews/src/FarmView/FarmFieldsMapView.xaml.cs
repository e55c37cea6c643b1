/*
 * Draws a farm's field boundaries on a shared map control and opens a field's edit tab when its
 * boundary is pressed. The view model receives the map view model in its constructor and listens
 * for the map's canvas-loaded event. SetApp supplies the farm later. The canvas and the farm can
 * arrive in either order, so two flags make sure LoadMap runs only once both exist. LoadMap adds
 * one layer per field that has a boundary, tags it with the field ID, and zooms to fit.
 * OnFieldPressed uses that tag to find the field again.
 */
using DalbeZo.Maps;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DalbeZo.Views.FarmView
{
    /// <summary>
    /// Interaction logic for FarmFieldsMapView.xaml
    /// </summary>
    public partial class FarmFieldsMapView : UserControl
    {
        public FarmFieldsMapView()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class FarmFieldsMapView_ViewModel : ViewModelBase
    {
        #region Fields
        Farm_Desktop farm = null;
        private readonly EditFieldViewView_TabNavigator _editFieldViewViewTabNavigator;
        ClientDeviceUser clientDeviceUser = null;
        private readonly CRDataContext _dataContext;
        /// <summary>
        /// Set once the map canvas has raised its loaded event. After that, SetApp can draw the map
        /// at once.
        /// </summary>
        private bool canvasLoaded = false;
        /// <summary>
        /// Set when SetApp ran before the canvas was ready, so the pending load runs from the
        /// canvas-loaded handler.
        /// </summary>
        private bool mapNeedsLoaded = false;
        #endregion Fields

        public override Type WPFViewType()
        {
            return typeof(FarmFieldsMapView);
        }

        #region Properties
        public DalbeZo.Maps.CropRecordsMapControl2_ViewModel CropRecordsMapControl2ViewModel { get; set; }
        #endregion Properties

        public FarmFieldsMapView_ViewModel(DalbeZo.Maps.CropRecordsMapControl2_ViewModel cropRecordsMapControl2ViewModel, CRDataContext dataContext, EditFieldViewView_TabNavigator editFieldViewViewTabNavigator, ClientDeviceUser clientDeviceUser)
        {
            this.clientDeviceUser = clientDeviceUser;
            _editFieldViewViewTabNavigator = editFieldViewViewTabNavigator;
            _dataContext = dataContext;
            HeaderText = "Fields Map";
            CropRecordsMapControl2ViewModel = cropRecordsMapControl2ViewModel;
            CropRecordsMapControl2ViewModel.OnCanvasLoaded += CropRecordsMapControl2ViewModel_OnCanvasLoaded;
            CropRecordsMapControl2ViewModel.ShowTray = true;
        }

        /// <summary>
        /// If a farm is already waiting, the map is drawn here and the pending flag is cleared.
        /// Either way, later SetApp calls will load immediately.
        /// </summary>
        private void CropRecordsMapControl2ViewModel_OnCanvasLoaded()
        {
            if (mapNeedsLoaded)
            {
                LoadMap();
                mapNeedsLoaded = false;
            }
            canvasLoaded = true;
        }

        /// <summary>
        /// Stores the farm, then either loads the map now or defers the load to the canvas-loaded
        /// event. The header is renamed to include the farm name in both cases.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm)
        {
            App = app;
            this.farm = farm;
            if (canvasLoaded)
            {
                LoadMap();
            }
            else
            {
                mapNeedsLoaded = true;
            }

            HeaderText = "Map-" + farm.FarmName;

        }
        /// <summary>
        /// Needs the farm set by SetApp. Fields with no boundary region, or with an empty shape
        /// string, are skipped, so they get no layer and cannot be pressed.
        /// </summary>
        private void LoadMap()
        {
            List<Field> fieldsList = farm.Fields();

            foreach (Field field in fieldsList)
            {
                IFieldRegion fieldRegion = FieldManager.GetFieldBoundary(field, farm);
                // Each layer is named and labelled with the field name. The field ID is passed as
                // the tag that OnFieldPressed receives later.
                if (fieldRegion != null && fieldRegion.Shape != "")
                {
                    //Add the field region
                    CropRecordsMapControl2ViewModel.AddMapLayerFromWKT(field.FieldName, fieldRegion.Shape, field.FieldName, OnFieldPressed, field.FieldID);
                }
            }

            // Zoom to the layers
            CropRecordsMapControl2ViewModel.ZoomExtents();
        }

        /// <summary>
        /// Runs when a field layer is pressed. The tag must be a Guid, which is what LoadMap
        /// supplies. A field is built from the farm's database info and that ID, and the edit tab
        /// opens only if the field still exists in the database.
        /// </summary>
        private void OnFieldPressed(object tag)
        {
            if (tag != null && tag is Guid)
            {
                Guid fieldID = (Guid)tag;
                Field field = new Field(farm.DBInfo, fieldID);
                if (field.ExistsInDatabase)
                {
                    // The call waits for the asynchronous navigation to finish before the handler
                    // returns.
                    _editFieldViewViewTabNavigator.DisplayEditFieldViewView(this.TabbedView, farm, field).GetAwaiter().GetResult();
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }


    }
}
