/*
 * Opens the tissue test sample ID search screen in a new tab on every call. The view model is
 * resolved, wired to the tabbed view and its app, and added with a null key, so no tab is reused.
 */
using CropRecordsPCL;
using DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDSearchWPF;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TissueTestSampleIDSearchScreen_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        public TissueTestSampleIDSearchScreen_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayTissueTestSampleIDSearchScreen(TabbedView_ViewModel tabbedView)
        {
			var screen = _serviceProvider.GetRequiredService<TissueTestSampleIDSearchView_ViewModel>();
			screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App);
            tabbedView.AddDocument(screen, null);

		}
    }
}
