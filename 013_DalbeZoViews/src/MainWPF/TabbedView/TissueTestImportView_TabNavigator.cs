/*
 * Opens the tissue test import screen in a new tab on every call. The view model is resolved from
 * the container, wired to the tabbed view and its app, and added with a null key, so no tab is
 * reused.
 */
using CropRecordsPCL;
using DalbeZo.Views.TissueTests.TissueTestImportWPF;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TissueTestImportView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        public TissueTestImportView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayTissueTestImportView(TabbedView_ViewModel tabbedView)
        {
			var screen = _serviceProvider.GetRequiredService<TissueTestImport_ViewModel>();
			screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App);
            tabbedView.AddDocument(screen, null);

        }
    }
}
