/*
 * Contract for producing PDF output from invoice view models, either a whole list or a single one;
 * isPreview defaults to false in both.
 */
using DalbeZo.Views.Invoices.DataRows;
using System.Collections.Generic;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IInvoiceViewModelToPdfConverter
{
    void ConvertViewModelsToPdf(List<IInvoice_Invoice_ViewModel> viewModels, string statusText,
        bool isPreview = false);
    void ConvertToPdf(IInvoice_Invoice_ViewModel viewModel, string statusText, bool isPreview = false);
}
