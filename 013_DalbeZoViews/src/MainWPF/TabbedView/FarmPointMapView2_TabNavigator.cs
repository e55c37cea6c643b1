/*
 * Opens a map tab for a single tagged point on a farm, passing the app, the farm and the point to
 * the view model. It makes no existing-tab check, so each call adds a tab.
 */
using DalbeZo.Views.FarmView.FarmPoints;
using DalbeZo.Views.FarmView.FarmSettings;
using CropRecordsClientDB;
using CropRecordsPCL;
using GeoLibrary.Model;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Threading;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmPointMapView2_TabNavigator
    {
        IServiceProvider serviceProvider;
        public FarmPointMapView2_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmPointMapView2(TabbedView_ViewModel tabbedView, Farm_Desktop farm, TaggedPoint farmPoint)
        {
            var viewModel = this.serviceProvider.GetRequiredService<FarmPointMap_View2_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // SetFarmPoint runs before AddDocument, so the view model already holds the farm and
            // point when the tab is added.
            viewModel.SetFarmPoint(tabbedView.App, farm, farmPoint);
            tabbedView.AddDocument(viewModel);
        }
    }
}
