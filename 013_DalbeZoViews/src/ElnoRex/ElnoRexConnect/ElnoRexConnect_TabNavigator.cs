/*
 * Opens the admin ElnoRex connect screen as a tab, or focuses the tab already open under the same
 * header. A new view model is resolved from the service provider, wired to the tab view and its
 * parent window, added as a document, and only then loaded through SetApp with the admin-mode
 * flag.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
    [SRDISingleton]
    public class ElnoRexConnect_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        public ElnoRexConnect_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }
        public async Task DisplayElnoRexConnect(TabbedView_ViewModel tabbedView, bool isAdministratorMode)
        {
            // The same header string is used both to find an existing tab and to add the new one.
            var header = "Admin SWAT CAMs";
            if (tabbedView.ScreenAlreadyExists(header))
            {
                tabbedView.FocusTab(header);
            }
            else
            {
                var elnoRexConnectViewModel = _serviceProvider.GetRequiredService<ElnoRexConnectViewModel>();
                elnoRexConnectViewModel.ShowTabCloseButton = true;
                elnoRexConnectViewModel.TabbedView = tabbedView;
                elnoRexConnectViewModel.ParentWindow = tabbedView.ParentWindow;
                tabbedView.AddDocument(elnoRexConnectViewModel, header);
                // Awaited after AddDocument, so the tab is shown before loading finishes.
                await elnoRexConnectViewModel.SetApp(tabbedView.App, isAdministratorMode);
            }


        }
    }
}
