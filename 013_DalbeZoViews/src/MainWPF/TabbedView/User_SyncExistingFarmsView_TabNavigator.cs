/*
 * Opens a new tab for syncing existing farms of a company: the view model is resolved, given the
 * tabbed view, then the app and company, and added as a document.
 */
using DalbeZo.Views.UserView.User_AddEditFarms;

using Microsoft.Extensions.DependencyInjection;

using System;

using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class User_SyncExistingFarmsView_TabNavigator
    {
        IServiceProvider services;

        public User_SyncExistingFarmsView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayUser_SyncExistingFarmsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, Window parentWindow)
        {
            var view = services.GetRequiredService<User_SyncExistingFarms_View_ViewModel>();
            view.TabbedView = tabbedView;
            view.SetApp(tabbedView.App, company);
            // Added without a screen id, so repeated calls each open another tab; the parent
            // window is not handed to the view model.
            tabbedView.AddDocument(view);
        }
    }
}
