/*
 * Opens a maps control test screen: the view model comes from the service provider, is linked to
 * the tabbed view and its App, and is added as a document.
 */
using DalbeZo.Views.MapsTesting;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class yMapsControl2TestView_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;

        public yMapsControl2TestView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayMapsControl2TestView(TabbedView_ViewModel tabbedView)
        {
            var screenView_ViewModel = _serviceProvider.GetRequiredService<MapsControl2TestView_ViewModel>();
            screenView_ViewModel.TabbedView = tabbedView;
            screenView_ViewModel.SetApp(tabbedView.App);
            // A null screen ID is passed and no existing tab is looked for.
            tabbedView.AddDocument(screenView_ViewModel, null);
        }
    }
}
