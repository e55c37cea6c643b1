/*
 * Opens a map of the given ElnoRex entries in the tabbed view. The view model is resolved, linked,
 * and given the app and the list through SetApp before it is added.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using DalbeZo.Views.ElnoRex.ElnoRexMap;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexsOnMapView_TabNavigator
    {
        readonly IServiceProvider serviceProvider;

        public ElnoRexsOnMapView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// No screen key is built and no open map is looked up, so every call reaches AddDocument.
        /// </summary>
        public void DisplayElnoRexsOnMapView(TabbedView_ViewModel tabbedView, List<ElnoRexMap_ElnoRex> elnoRexes)
        {
            var viewModel = serviceProvider.GetRequiredService<ElnoRexMapView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, elnoRexes);

            tabbedView.AddDocument(viewModel);
            return;
        }
    }
}
