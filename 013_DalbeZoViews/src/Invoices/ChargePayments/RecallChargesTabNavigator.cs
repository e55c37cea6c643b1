/*
 * Opens the Recall Charges tab, or focuses it if a tab with that name already exists, in which
 * case nothing is reloaded. A new tab gets its view model from the service provider and is added
 * to the tabbed view before its data load is awaited. The tab therefore appears while its rows are
 * still loading.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.Invoices.ChargePayments
{
    [SRDISingleton]
    public class RecallChargesTabNavigator
    {
        private IServiceProvider _serviceProvider;
        public RecallChargesTabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public async Task DisplayRecallChargesPage(TabbedView_ViewModel tabbedView, Guid companyId, Guid partnerFarmId, Guid invoiceId, Func<Task> refreshInvoiceDelegate)
        {
            var tabName = "Recall Charges";
            if (tabbedView.ScreenAlreadyExists(tabName))
            {
                tabbedView.FocusTab(tabName);
            }
            else
            {
                // Because the view model is transient, each new tab gets its own instance.
                var viewModel = _serviceProvider.GetRequiredService<RecallChargesViewModel>();
                viewModel.TabbedView = tabbedView;
                viewModel.HeaderText = "Recall Charges";
                tabbedView.AddDocument(viewModel, tabName);

                await viewModel.LoadDataAsync(companyId, partnerFarmId, invoiceId, refreshInvoiceDelegate);
            }
        }
    }
}
