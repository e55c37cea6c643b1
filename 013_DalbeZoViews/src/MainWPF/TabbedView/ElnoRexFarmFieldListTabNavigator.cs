/*
 * Shows one farm-field list tab for each ordered list of ElnoRex names and reuses an open one.
 * This navigator has no injected provider. It resolves the view model from the current user's own
 * service provider, which it reads from the clientDeviceUser argument, so it opens nothing new
 * when CurrentUser is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRexFarmFieldList;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexFarmFieldListTabNavigator
    {
        public async Task DisplayElnoRexFarmFieldList(TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser, List<string> elnoRexNames, bool isAdministratorMode)
        {

            //find tab so we can reuse one
            var screenID = "ElnoRexFarmFieldList " + string.Join(" ", elnoRexNames);

            // Names are joined with single spaces. For example ["A","B"] gives
            // "ElnoRexFarmFieldList A B", and an empty list gives "ElnoRexFarmFieldList " with a
            // trailing space. The same names in another order open another tab.
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                //create new
                IServiceProvider serviceProvider;

                // The user check runs only when no tab matches, so an open tab is still focused
                // even when there is no current user.
                if (clientDeviceUser.CurrentUser != null)
                    serviceProvider = clientDeviceUser.CurrentUser.ServiceProvider;

                else
                    return;

                // serviceProvider is always assigned here, because the branch without a user has
                // already returned.
                var viewModel = serviceProvider.GetRequiredService<ElnoRexFarmFieldList_ViewModel>();
                viewModel.ShowTabCloseButton = true;
                viewModel.TabbedView = tabbedView;
                viewModel.ParentWindow = tabbedView.ParentWindow;
                tabbedView.AddDocument(viewModel, screenID);
                await viewModel.SetApp(tabbedView.App, elnoRexNames, isAdministratorMode);
            }
            return;
        }
    }
}
