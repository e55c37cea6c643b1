/*
 * Opens the controls test menu by resolving its view model from the service provider, linking it
 * to the tabbed view and App, and adding it with a null key.
 */
using DalbeZo.Views.MapsTesting;
using DalbeZo.Views.WPFControlsTest;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class WPFControlsTestMenuView_TabNavigator
    {
        readonly IServiceProvider _serviceProvider;
        public WPFControlsTestMenuView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayWPFControlsTestMenuView(TabbedView_ViewModel tabbedView)
        {
            // GetRequiredService throws if this view model is not registered; no existence check
            // precedes it.
            var vm = _serviceProvider.GetRequiredService<WPFControlsTestMenuView_ViewModel>();
            vm.TabbedView = tabbedView;
            vm.SetApp(tabbedView.App);
            tabbedView.AddDocument(vm, null);

            return;
        }
    }
}
