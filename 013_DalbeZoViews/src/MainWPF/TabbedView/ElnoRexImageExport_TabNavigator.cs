/*
 * Opens a new ElnoRex image export tab on every call. A fresh GUID is appended to the screen key,
 * so no existing tab is looked up or reused. The resolved view model gets a close button, the
 * tabbed view and its parent window before it is added.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRexFarmFieldList;
using DalbeZo.Views.ElnoRex.ElnoRexConnect;
using DalbeZo.Views.ElnoRex.ElnoRexImageList;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexImageExport_TabNavigator
    {
        private readonly IServiceProvider serviceProvider;

        public ElnoRexImageExport_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }


        public async Task DisplayElnoRexImageExport(TabbedView_ViewModel tabbedView, List<string> elnoRexNames, ElnoRexFarmFieldRowViewModel? elnoRexFarmFieldRowViewModel = null, ElnoRexRowViewModel? elnoRexRowViewModel = null, bool isAdministratorMode = false)
        {
            var screenID = "ElnoRexImageExport " + Guid.NewGuid();

            //create new
            var viewModel = serviceProvider.GetRequiredService<ElnoRexImageExportViewModel>();
            viewModel.ShowTabCloseButton = true;
            viewModel.TabbedView = tabbedView;
            viewModel.ParentWindow = tabbedView.ParentWindow;
            tabbedView.AddDocument(viewModel, screenID);
            // The two row view models default to null and the administrator flag defaults to
            // false, and all three pass unchanged to SetApp. SetApp runs after AddDocument, so
            // nothing here removes the tab if SetApp throws.
            await viewModel.SetApp(tabbedView.App, elnoRexNames, elnoRexFarmFieldRowViewModel, elnoRexRowViewModel, isAdministratorMode);

            return;
        }
    }
}
