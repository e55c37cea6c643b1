/*
 * Opens company settings either as a per-company tab or as a separate settings window sized from
 * the main form. The tab path resolves a view model, awaits its company load and only then adds
 * it; the window path resolves a menu view model and hands it to the app to display.
 */
using DalbeZo.Views.UserView.CompanySettings;

using CropRecordsPCL;

using Microsoft.Extensions.DependencyInjection;

using System;
using System.Threading.Tasks;

using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton()]
    public class CompanySettingsView_TabNavigator
    {
        IServiceProvider services;
        /// <summary>
        /// App injected through the constructor; used only by the dialog method, which has no
        /// tabbed view to take App from.
        /// </summary>
        CropRecordsApp app;

        public CompanySettingsView_TabNavigator(IServiceProvider serviceProvider, CropRecordsApp app)
        {
            services = serviceProvider;
            this.app = app;
        }

        /// <summary>
        /// Returns a Task; when the tab already exists it completes after focusing it without
        /// touching any view model.
        /// </summary>
        public async Task DisplayCompanySettingsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            var screenID = $"CompanySettings {company.CompanyID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                var viewModel = services.GetRequiredService<CompanySettingsView_ViewModel>();
                viewModel.TabbedView = tabbedView;
                // AddDocument runs only after SetCompany's task completes, so the tab is added
                // only when the load finishes, and if SetCompany throws no tab is added.
                await viewModel.SetCompany(tabbedView.App, company);
                tabbedView.AddDocument(viewModel, screenID);
            }
        }
        
        public void Display_CompanySettings_View_Dialog()
        {
            // The window is 50 units smaller than the main form in each dimension, e.g. a 1200 by
            // 800 main form gives 1150 by 750.
            var width = app.MainForm.Width - 50;
            var height = app.MainForm.Height - 50;

            var viewModel = services.GetRequiredService<CompanySettingsMenu_View_ViewModel>();
            viewModel.SetApp(app);
            // The menu is shown as the whole content of the window, so its tab close button is
            // hidden; closing happens through the window.
            viewModel.ShowTabCloseButton = false;

            app.DisplayWPFTabbedWindow(true, "Settings", ResizeMode.CanResizeWithGrip, viewModel, width, height);
        }
    }
}
