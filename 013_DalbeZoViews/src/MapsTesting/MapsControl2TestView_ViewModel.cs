/*
 * Drives the maps test screen. It holds an injected map-control view model and exposes commands
 * that switch on that model's layers viewer, debug tools and land locations before running one of
 * its test routines, or that remove all of its layers. Each command getter builds a new
 * DelegateCommand on every read, and the view bound to this model is MapsControl2TestView.
 */
using System;
using System.Reflection.Emit;
using System.Windows.Input;
using DalbeZo.Maps;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using Newtonsoft.Json;
using NLog.Targets.Wrappers;

namespace DalbeZo.Views.MapsTesting
{
    [SRDITransient]
    public class MapsControl2TestView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(MapsControl2TestView);
        }

        /// <summary>
        /// The constructor sets this and it is public, so bindings and every command below act on
        /// the same injected instance.
        /// </summary>
        public CropRecordsMapControl2_ViewModel WelteToMapControl2ViewModel { get; set; }

        public MapsControl2TestView_ViewModel(CropRecordsMapControl2_ViewModel welteToMapControl2ViewModel)
        {
            // The header text is fixed here; App stays unset until SetApp is called.
            HeaderText = "Maps 2 Test";
            WelteToMapControl2ViewModel = welteToMapControl2ViewModel;
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
        }

        public ICommand Test1Command
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    WelteToMapControl2ViewModel.ShowLayersViewer = true;
                    WelteToMapControl2ViewModel.ShowDebugTools = true;
                    WelteToMapControl2ViewModel.ShowLandLocations = true;
                    WelteToMapControl2ViewModel.TestAddingRectangles();
                    WelteToMapControl2ViewModel.TestAddingOverlays();
                });
            }
        }

        public ICommand Test3Command
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    WelteToMapControl2ViewModel.ShowLayersViewer = true;
                    WelteToMapControl2ViewModel.ShowDebugTools = true;
                    WelteToMapControl2ViewModel.ShowLandLocations = true;
                    // Applies the same three display switches as Test1Command but runs only the
                    // land-locations test.
                    WelteToMapControl2ViewModel.TestLandLocations();
                });
            }
        }


        public ICommand ClearLayersCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    WelteToMapControl2ViewModel.RemoveAllLayers();
                });
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
