/*
 * Opens a web browser view on the given URL in a new tab. Its view model comes from the container,
 * and the tab is added with a null screen ID, so each call adds another one.
 */
using DalbeZo.Views.WebBrowserView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class WebBrowser_View_TabNavigator
    {
        IServiceProvider serviceProvider;
        
        public WebBrowser_View_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void DisplayWebBrowserView(TabbedView_ViewModel tabbedView, string url)
        {
            WebBrowser_View_ViewModel wbvm = this.serviceProvider.GetRequiredService<WebBrowser_View_ViewModel>();

            wbvm.TabbedView = tabbedView;

            // The URL string is forwarded unchanged, with no check here.
            wbvm.SetApp(tabbedView.App, url);

            tabbedView.AddDocument(wbvm, null);
        }
    }
}
