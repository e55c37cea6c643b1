/*
 * Opens the most recent soil tests for one farm and field. The view model is resolved, linked to
 * the tabbed view, and given the farm and field before it is added.
 */
using System;
using DalbeZo.Views.SoilTests.SoilTestsMostRecent;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SoilTestsMostRecent_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public SoilTestsMostRecent_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// SetField gets no app, and no screen key is built, so every call reaches AddDocument.
        /// </summary>
        public void DisplaySoilTestsMostRecent(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field)
        {
            var viewModel = serviceProvider.GetRequiredService<SoilTestsMostRecent_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetField(farm, field);

            tabbedView.AddDocument(viewModel);
            return;
        }


    }
}
