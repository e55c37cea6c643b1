using System;
using System.Collections.Generic;
using DalbeZo.Views.LorbeBex.LorbeBexConnect;
using DalbeZo.Views.LorbeBex.UserLorbeBexes;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Opens the user's viewers editor for one lorbebex, with the user swat boxes screen as parent.
    /// </summary>
    [SRDISingleton]
    public class UserLorbeBexViewersEditor_View_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public UserLorbeBexViewersEditor_View_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void DisplayUserLorbeBexViewersEditor_View(TabbedView_ViewModel tabbedView, ServerSync_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex, List<ServerSync_GetLorbeBexes_Company_Result_V1> companies, UserLorbeBexes_View_ViewModel parent)
        {
            // Each call adds a new tab; the lorbebex, companies and parent go to SetApp together.
            var viewModel = serviceProvider.GetRequiredService<UserLorbeBexViewersEditor_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, lorbeBex, companies, parent);

            tabbedView.AddDocument(viewModel);
        }
    }
}
