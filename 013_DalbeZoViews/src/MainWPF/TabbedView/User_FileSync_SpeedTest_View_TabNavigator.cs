/*
 * Opens the file sync speed test screen in a tab. Its view model is resolved from the container,
 * attached to the tabbed view, passed the tabbed view's App and added with a null screen ID.
 */
using DalbeZo.Views.UserView.User_FileSync_View;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class User_FileSync_SpeedTest_View_TabNavigator
    {
        IServiceProvider serviceProvider;

        public User_FileSync_SpeedTest_View_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void Display_User_FileSync_SpeedTest_View(TabbedView_ViewModel tabbedView)
        {
            User_FileSync_SpeedTest_View_ViewModel viewModel = this.serviceProvider.GetRequiredService<User_FileSync_SpeedTest_View_ViewModel>();

            viewModel.TabbedView = tabbedView;

            viewModel.SetApp(tabbedView.App);

            // No existence check precedes this, so each call adds another view model.
            tabbedView.AddDocument(viewModel, null);
        }
    }
}
