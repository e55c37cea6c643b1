/*
 * Opens the edit-charge tab, keyed by the client device ID so that each device gets at most one
 * such tab. If that tab already exists, it is focused and its view model is reinitialized through
 * SetApp with the new request. Otherwise a view model is resolved from the service provider, given
 * the tabbed view, added as a document, and then initialized.
 */
namespace DalbeZo.Views.Invoices.ChargePayments;

using DalbeZo.Views.Invoices.HelperFunctions;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;

[SRDISingleton]
public class EditChargePaymentTabNavigator
{
    IServiceProvider serviceProvider;
    ClientDeviceUser clientDeviceUser;

    public EditChargePaymentTabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
    {
        this.serviceProvider = serviceProvider;
        this.clientDeviceUser = clientDeviceUser;
    }

    public void ShowEditChargePaymentPage(TabbedView_ViewModel tabbedView, InvoiceCommandMediator commandMediator, ChargeRequestType chargeRequestType, IAdditionalChargeRequest? chargePayment = null, List<ChargeDescriptionOption>? chargeDescriptionOptions = null)
    {
        string screenID = $"EditCharge {clientDeviceUser.ClientDeviceID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
            // The tab is found by ID alone, so a document of any other type under this ID causes
            // an exception rather than a second tab.
            if (tabbedView.GetDocument(screenID) is not EditChargePaymentViewModel viewModel)
            {
                throw new ObjectNotFoundException($"The ViewModel {nameof(EditChargePaymentViewModel)} doesn't exist.");
            }
            viewModel.SetApp(commandMediator, chargeRequestType, chargePayment, chargeDescriptionOptions);
            return;
        }

        // TabbedView is assigned before AddDocument, and SetApp runs only after the document has
        // been added.
        EditChargePaymentViewModel viewModelToAdd = serviceProvider.GetRequiredService<EditChargePaymentViewModel>();
        viewModelToAdd.TabbedView = tabbedView;
        tabbedView.AddDocument(viewModelToAdd, screenID);
        viewModelToAdd.SetApp(commandMediator, chargeRequestType, chargePayment, chargeDescriptionOptions);
    }
}
