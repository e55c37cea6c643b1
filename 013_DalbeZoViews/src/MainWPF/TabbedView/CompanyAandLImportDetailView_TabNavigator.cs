using CropRecordsPCL;
using DalbeZo.Views.UserView.CompanyAandL;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Opens the detail of one lab sample import, with a tab for each import.
    /// </summary>
    [SRDISingleton]
    public class CompanyAandLImportDetailView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        public CompanyAandLImportDetailView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// The key holds only the import ID, so the same import under a different company focuses
        /// the tab that is already open.
        /// </summary>
        public void DisplayCompanyAandLImportDetailView(TabbedView_ViewModel tabbedView, Company company, Guid companyAandLSamplesImportID)
        {
            // Create a unique identifier for this specific screen instance
            var screenIdentifier = $"CompanyAandLImportDetail {companyAandLSamplesImportID.ToString()}";

            // Check if this screen is already open
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                // If so, focus the existing screen instead of creating a new one
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            // Get the view model from dependency injection
            var screen = _serviceProvider.GetRequiredService<CompanyAandLImportDetailView_ViewModel>();

            // Set the hosting tab view
            screen.TabbedView = tabbedView;

            // Initialize the view model with the company and import ID
            screen.SetApp(tabbedView.App, company, companyAandLSamplesImportID);

            // Add the new document (screen) to the tabbed view with the unique identifier
            tabbedView.AddDocument(screen, screenIdentifier);

        }
    }
}
