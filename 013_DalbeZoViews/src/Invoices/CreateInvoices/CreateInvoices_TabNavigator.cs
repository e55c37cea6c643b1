/*
 * Opens or focuses the invoice tabs inside a tabbed view, with one tab per client device for each
 * screen kind. Each method builds a tab name from a prefix and the device ID. If that tab already
 * exists, it is focused and the other arguments go unused. Otherwise the method resolves a new
 * view model from the service provider, links it to the tabbed view, sets it up and adds it as a
 * document, and for the selection tabs it also starts loading invoices.
 */
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.Invoices.HelperFunctions;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;

namespace DalbeZo.Views.Invoices.CreateInvoices
{
    [SRDISingleton]
    public class CreateInvoices_TabNavigator
    {
        /// <summary>
        /// Used to resolve a new view model for each tab that gets opened.
        /// </summary>
        private IServiceProvider serviceProvider;
        private ClientDeviceUser clientDeviceUser;

        public CreateInvoices_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }

        public async Task DisplayCreateInvoices(TabbedView_ViewModel tabbedView, IInvoice_Invoice_ViewModel invoice, InvoiceCommandMediator commandMediator, Action<IInvoice_Invoice_ViewModel> removeProcessedInvoiceDelegate)
        {
            // Beldavio and partner invoices both use this name, so each device has at most one
            // create tab, and a request while it is open only focuses it and drops the passed
            // invoice, mediator and delegate.
            string proposedScreenName = $"CreateBeldavioInvoices {clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(proposedScreenName))
                tabbedView.FocusTab(proposedScreenName);
            else
            {
                // The tab is added before SetApp is awaited, so it appears while the invoice is
                // still being set up.
                var createInvoicesVM = serviceProvider.GetRequiredService<CreateInvoices_ViewModel>();
                createInvoicesVM.TabbedView = tabbedView;
                tabbedView.AddDocument(createInvoicesVM, proposedScreenName);

                await createInvoicesVM.SetApp(invoice, commandMediator, removeProcessedInvoiceDelegate);
            }
        }
        
        public void DisplayCreateBeldavioInvoicesSelection(TabbedView_ViewModel tabbedView, IEnumerable<CompanySummary> partnersSummary)
        {
            // Both selection modes share this tab name, so a partner selection request focuses an
            // open Beldavio selection tab and the other way round.
            string proposedScreenName = $"CreateInvoicesSelection {clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(proposedScreenName))
            {
                tabbedView.FocusTab(proposedScreenName);
            }
            else
            {
                var createInvoicesSelectionVM = serviceProvider.GetRequiredService<CreateInvoicesSelection_ViewModel>();
                createInvoicesSelectionVM.TabbedView = tabbedView;

                // Beldavio mode has no single partner company and no farms, so an empty Guid and
                // an empty farm list are passed.
                createInvoicesSelectionVM.SetApp(partnersSummary, partnerId: Guid.Empty, isBeldavio: true, farmSummaries: new List<FarmSummary>());

                // SetApp has already set the mode and partner list before the tab appears;
                // LoadInvoices then starts the fetch and returns at once.
                tabbedView.AddDocument(createInvoicesSelectionVM, proposedScreenName);
                createInvoicesSelectionVM.LoadInvoices();
            }
        }

        public void DisplayCreatePartnerInvoicesSelection(TabbedView_ViewModel tabbedView, Guid partnerCompId, IEnumerable<CompanySummary> growerSummaries, IEnumerable<FarmSummary> farmSummaries)
        {
            string proposedScreenName = $"CreateInvoicesSelection {clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(proposedScreenName))
            {
                tabbedView.FocusTab(proposedScreenName);
            }
            else
            {
                var createInvoicesSelectionVM = serviceProvider.GetRequiredService<CreateInvoicesSelection_ViewModel>();
                createInvoicesSelectionVM.TabbedView = tabbedView;

                // The partner company ID is what LoadInvoices uses to fetch this partner's
                // invoices in partner mode.
                createInvoicesSelectionVM.SetApp(growerSummaries, partnerCompId, isBeldavio: false, farmSummaries);

                tabbedView.AddDocument(createInvoicesSelectionVM, proposedScreenName);
                createInvoicesSelectionVM.LoadInvoices();
            }
        }
    }
}
