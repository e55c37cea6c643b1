/*
 * Opens the invoice editing screen as a tab whose key includes the current client device ID, and
 * reuses that tab if it is already open. When no such tab exists, it resolves a new view model,
 * links it to the tab host, starts loading the invoice in the background and adds the tab straight
 * away.
 */
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.Invoices.HelperFunctions;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Invoices.EditInvoice;

[SRDISingleton]
public class EditInvoice_TabNavigator
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ClientDeviceUser _clientDeviceUser;
    public EditInvoice_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
    {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
    }
    
    public void DisplayEditInvoiceView(TabbedView_ViewModel tabbedView, IInvoice_Invoice_ViewModel invoice, InvoiceCommandMediator commandMediator, bool isBeldavio)
    {
        // The key has no invoice ID, so there is one edit tab per device, and asking for a
        // different invoice while it is open only focuses the existing tab.
        var viewModelID = $"EditInvoice {_clientDeviceUser.ClientDeviceID}";
        if (tabbedView.ScreenAlreadyExists(viewModelID))
        {
            tabbedView.FocusTab(viewModelID);
            return;
        }

        //populate viewmodel
        var viewModel = _serviceProvider.GetRequiredService<EditInvoice_ViewModel>();
        viewModel.TabbedView = tabbedView;
        // This is not awaited, so the tab is added while SetApp may still be running.
        Task.Run(async () => await viewModel.SetApp(invoice, commandMediator, isBeldavio));

        //add the viewmodel to the document list
        tabbedView.AddDocument(viewModel, viewModelID);
    }



}
