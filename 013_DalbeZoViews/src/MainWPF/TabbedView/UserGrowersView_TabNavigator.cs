/*
 * Opens a new growers tab: the view model is resolved from the service provider, given the tabbed
 * view and then the tabbed view's App, and added as a document.
 */
using DalbeZo.Views.UserView.UserGrowersView;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class UserGrowersView_TabNavigator
    {
        IServiceProvider services;

        public UserGrowersView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayUserGrowersView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            var view = services.GetRequiredService<UserGrowers_View_ViewModel>();
            view.TabbedView = tabbedView;
            // SetApp receives only the App; the company argument is not handed to the view model.
            view.SetApp(tabbedView.App);
            tabbedView.AddDocument(view);
        }
    }
}
