/*
 * Resolves the viewers editor view model and links it to the tabbed view. It then hands SetApp the
 * app, the lorbebex result, the company list and the calling connect-screen view model, and only
 * after that adds the editor to the tabbed view.
 */
using System;
using System.Collections.Generic;
using DalbeZo.Views.LorbeBex.LorbeBexConnect;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Opens the viewers editor for one lorbebex, with a link back to the connect screen that asked
    /// for it.
    /// </summary>
    [SRDISingleton]
    public class LorbeBexViewersEditor_View_TabNavigator
    {
        private readonly IServiceProvider serviceProvider;

        public LorbeBexViewersEditor_View_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }


        /// <summary>
        /// No screen key is built, so nothing checks whether this lorbebex already has an editor
        /// open, and every call reaches AddDocument.
        /// </summary>
        public void DisplayLorbeBexViewersEditor_View(TabbedView_ViewModel tabbedView,  ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex, List<CompanySummary> companies,  LorbeBexConnect_View_ViewModel parent)
        {
            var viewModel = serviceProvider.GetRequiredService<LorbeBexViewersEditor_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // The parent connect view model goes in together with the data, so the editor holds a
            // reference back to the screen that opened it.
            viewModel.SetApp(tabbedView.App, lorbeBex, companies, parent);

            tabbedView.AddDocument(viewModel);
            return;
        }
    }
}
