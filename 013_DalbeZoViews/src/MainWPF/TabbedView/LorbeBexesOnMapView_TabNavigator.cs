/*
 * Opens a map of the given lorbebex entries. The view model is resolved, linked to the tabbed
 * view, and given the app and the list through SetApp before it is added.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using DalbeZo.Views.LorbeBex.LorbeBexMap;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class LorbeBexesOnMapView_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public LorbeBexesOnMapView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// No screen key is built and no open map is looked up, so every call reaches AddDocument.
        /// </summary>
        public void DisplayLorbeBexesOnMapView(TabbedView_ViewModel tabbedView, List<LorbeBexMap_LorbeBex> lorbeBexes)
        {
            var viewModel = serviceProvider.GetRequiredService<LorbeBexMapView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, lorbeBexes);

            tabbedView.AddDocument(viewModel);
            return;
        }
    }
}
