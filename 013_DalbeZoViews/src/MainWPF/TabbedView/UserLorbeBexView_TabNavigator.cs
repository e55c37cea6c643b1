/*
 * Resolves the user lorbebex view model, links it to the tabbed view, gives it the app and the
 * lorbebex name through SetApp, and adds it without a screen key.
 */
using System;
using DalbeZo.Views.LorbeBex.UserLorbeBex;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Opens one lorbebex by name for the user.
    /// </summary>
    [SRDISingleton]
    public class UserLorbeBexView_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public UserLorbeBexView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Nothing checks whether this name is already open, so every call reaches AddDocument.
        /// </summary>
        public void DisplayUserLorbeBexView(TabbedView_ViewModel tabbedView, string lorbeBexName)
        {
            var viewModel = serviceProvider.GetRequiredService<UserLorbeBex_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, lorbeBexName);

            tabbedView.AddDocument(viewModel);
        }

    }
}
