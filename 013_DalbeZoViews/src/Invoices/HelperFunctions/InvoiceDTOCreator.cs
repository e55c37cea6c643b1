/*
 * Builds an update DTO for one invoice by walking its farm, field and charge-payment rows and
 * collecting the IDs of the rows the user deselected. The three ID lists are created in
 * MakeSingleInvoiceDTO and filled in place by the nested Check methods, each level calling the
 * next only for selected rows. A deselected farm or field records just its own ID, so nothing
 * beneath it is examined. Charge payments are read only from fields. The two static helpers make
 * bare farm and field DTOs from summaries.
 */
using System.Collections.Generic;
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public abstract class InvoiceDTOCreator
{
    /// <summary>
    /// The result's ID lists hold only deselected items, so a fully selected invoice gives three
    /// empty lists. Example: farm A deselected, and farm B selected with field X deselected, gives
    /// farms [A], fields [X], and charges only from B's other fields.
    /// </summary>
    public UpdatedInvoiceDTO MakeSingleInvoiceDTO(IInvoice_Invoice_ViewModel viewModel)
    {
        var deselectedFarms = new List<Guid>();
        var deselectedFields = new List<Guid>();
        var deselectedCharges = new List<Guid>();

        CheckFarmSelectionStatus(viewModel, deselectedFarms, deselectedFields, deselectedCharges);

        var updatedInvoice = new UpdatedInvoiceDTO
        {
            InvoiceID = viewModel.InvoiceID,
            InvoiceFarmIDs = deselectedFarms,
            InvoiceFieldIDs = deselectedFields,
            InvoiceChargePaymentIDs = deselectedCharges
        };

        return updatedInvoice;
    }

    private static void CheckFarmSelectionStatus(IInvoice_Invoice_ViewModel viewModel,
        List<Guid> invoiceFarmIDs, List<Guid> invoiceFieldIDs, List<Guid> invoiceChargeIDs)
    {
        foreach (var farm in viewModel.Farms)
        {
            // A deselected farm stands for everything under it, so its fields are skipped rather
            // than added one by one.
            if (farm.IsSelected is false)
            {
                invoiceFarmIDs.Add(farm.InvoiceFarmID);
                continue;
            }

            CheckFieldSelectionStatus(invoiceFieldIDs, invoiceChargeIDs, farm);
        }
    }

    private static void CheckFieldSelectionStatus(List<Guid> invoiceFieldIDs, List<Guid> invoiceChargeIDs,
        Invoice_FarmRow_ViewModel farm)
    {
        foreach (var field in farm.Fields)
        {
            if (field.IsSelected is false)
            {
                invoiceFieldIDs.Add(field.InvoiceFieldID);
                continue;
            }

            CheckChargePaymentSelectionStatus(invoiceChargeIDs, field);
        }
    }

    private static void CheckChargePaymentSelectionStatus(List<Guid> invoiceChargeIDs,
        Invoice_FieldRow_ViewModel field)
    {
        // Every unselected charge payment of a selected field is added, in the field's order.
        invoiceChargeIDs.AddRange(field.ChargePayments
            .Where(charge => charge.IsSelected is false)
            .Select(charge => charge.InvoiceChargePaymentID));
    }

    /// <summary>
    /// The farm DTO starts with empty field and charge lists and zero SWAT map acre totals for
    /// callers to fill.
    /// </summary>
    public static InvoiceFarmDTO MakeInvoiceFarmDTOFromSummary(FarmSummary farmSummary)
    {
        return new InvoiceFarmDTO
        {
            FarmName = farmSummary.FarmName,
            FarmID = farmSummary.FarmID,
            Fields = [],
            ChargePayments = [],
            TotalAnnualSwatMapAcres = 0,
            TotalNewSwatMapAcres = 0
        };
    }

    public static InvoiceFieldDTO MakeInvoiceFieldDTOFromSummary(FieldSummary fieldSummary)
    {
        return new InvoiceFieldDTO
        {
            FieldName = fieldSummary.FieldName,
            FieldID = fieldSummary.FieldId
        };
    }
}
