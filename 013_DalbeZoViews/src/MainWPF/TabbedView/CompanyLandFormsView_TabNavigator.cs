/*
 * Opens the land forms view model for a company as a tab, sharing one screen id per company
 * between both overloads. The second overload also carries a land form mod; when the tab already
 * exists, it pushes that mod into the open view model instead of creating a new one.
 */
using DalbeZo.Views.UserView.CompanyLandForms;

using CropRecordsPCL;


namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton()]
    public class CompanyLandFormsView_TabNavigator
    {
        public void DisplayCompanyLandForms(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            var screenID = $"CompanyLandForms {company.CompanyID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            // Created with new rather than resolved from a service provider, so this class holds
            // no provider and takes no constructor arguments.
            var viewModel = new CompanyLandFormsView_ViewModel();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company);
            tabbedView.AddDocument(viewModel, screenID);
        }

        public void DisplayCompanyLandForms(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, CropRecordsClientDB.LandFormMod landFormMod)
        {
            // Same id as the first overload, so a tab opened by either overload is found by the
            // other, e.g. CompanyID 8 gives "CompanyLandForms 8" in both.
            var screenID = $"CompanyLandForms {company.CompanyID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                // FocusTab's return value is used here; SetApp with the mod is called only when it
                // is a CompanyLandFormsView_ViewModel, and for anything else the tab is just
                // focused.
                var screen = tabbedView.FocusTab(screenID);
                if (screen is CompanyLandFormsView_ViewModel)
                {
                    (screen as CompanyLandFormsView_ViewModel).SetApp(tabbedView.App, company, landFormMod);
                }
            }
            else
            {
                // No tab yet: a new view model is given the mod during its first SetApp and then
                // registered under the shared id.
                var viewModel = new CompanyLandFormsView_ViewModel();
                viewModel.TabbedView = tabbedView;
                viewModel.SetApp(tabbedView.App, company, landFormMod);
                tabbedView.AddDocument(viewModel, screenID);
            }
        }
    }
}
