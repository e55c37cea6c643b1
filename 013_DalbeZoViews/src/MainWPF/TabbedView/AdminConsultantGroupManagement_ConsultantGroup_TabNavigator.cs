using System;
using System.Threading.Tasks;
using DalbeZo.Views.UserView.AdminConsultantGroups;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminConsultantGroupManagement_ConsultantGroup_TabNavigator
    {
        private IServiceProvider _serviceProvider;

        public AdminConsultantGroupManagement_ConsultantGroup_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }


        /// <summary>
        /// One tab per company: the key holds the company ID, so a different company opens a
        /// separate tab.
        /// </summary>
        public async Task DisplayAdminConsultantGroupManagement_ConsultantGroup(TabbedView_ViewModel tabbedView, Guid companyID)
        {
            string screenID = $"DisplayAdminConsultantGroupManagement_ConsultantGroup {companyID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminConsultantGroupManagement_ConsultantGroup_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ConsultantGroup_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // The document is added before the awaited SetApp, so the tab shows at once while its
            // data loads. It is added under the screen ID, so the tabbed view can find it again.
            tabbedView.AddDocument(viewModel, screenID);
            await viewModel.SetApp(tabbedView.App, companyID);
        }


    }
}
