/*
 * Both overloads follow the same steps: resolve the area map view model, link it to the tabbed
 * view, prepare it with SetApp and add it without a screen key. They differ only in whether a
 * company ID is also passed to SetApp.
 */
using System;
using DalbeZo.Views.LorbeBex.LorbeBexAreaMapped;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Opens the lorbebex area map, either unfiltered or for one company.
    /// </summary>
    [SRDISingleton]
    public class LorbebexAreaMapped_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public LorbebexAreaMapped_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }


        /// <summary>
        /// In the unfiltered form, SetApp receives only the app.
        /// </summary>
        public void DisplayLorbebexAreaMapped(TabbedView_ViewModel tabbedView)
        {
            var viewModel = serviceProvider.GetRequiredService<LorbeBexAreaMapped_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel);
        }

        /// <summary>
        /// SetApp also receives companyID. Nothing looks for an open map of the same company, so
        /// every call reaches AddDocument.
        /// </summary>
        public void DisplayLorbebexAreaMapped(TabbedView_ViewModel tabbedView, Guid companyID)
        {
            var viewModel = serviceProvider.GetRequiredService<LorbeBexAreaMapped_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, companyID);
            tabbedView.AddDocument(viewModel);
        }
    }
}
