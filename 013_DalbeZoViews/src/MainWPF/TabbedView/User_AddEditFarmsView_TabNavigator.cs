/*
 * Opens a new add and edit farms tab for a company: the view model is resolved from the service
 * provider, given the tabbed view, then the company, and added as a document.
 */
using DalbeZo.Views.UserView.User_AddEditFarms;

using CropRecordsPCL;

using Microsoft.Extensions.DependencyInjection;

using System;
using System.Windows.Controls;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    public class User_AddEditFarmsView_TabNavigator
    {
        IServiceProvider services;

        public User_AddEditFarmsView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayUser_AddEditFarmsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            var view = services.GetRequiredService<User_AddEditFarms_View_ViewModel>();
            view.TabbedView = tabbedView;
            // SetApp receives only the company, not the tabbed view's App, and no screen id is
            // used, so each call adds a tab.
            view.SetApp(company);
            tabbedView.AddDocument(view);
        }
    }
}
