/*
 * Splits each farm of an invoice into partner documents. Fields with no owners go into one
 * document that also carries the farm's charge payments, with every field counted at 100 percent.
 * Fields with owners are flattened into field-owner pairs and grouped by owner name, giving one
 * document per owner with that owner's fields and no farm charge payments. MakeInvoiceReportFarm
 * turns each document's data into charges and a total, scaling each charge group by the owner's
 * percentage.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public class PartnerInvoiceToDocumentConverter : IInvoiceToDocumentConverter
{
    public IEnumerable<IInvoiceDocument> Convert(IInvoice_Invoice_ViewModel invoice, string statusText)
    {
        var invoiceReports = new List<IInvoiceDocument>();

        foreach (var farm in invoice.Farms)
        {
            if (farm is null)
                continue;

            var fieldsWithoutOwners = farm.Fields.Where(f =>
                    f.FieldOwners is null || !f.FieldOwners.Any())
                .ToList();

            // Farm-level charge payments go only into this document; the owner documents below
            // pass an empty list.
            if (fieldsWithoutOwners.Any())
            {
                var farmSummaryDocumentData = new InvoiceFarmSummaryDocumentData(
                    farm.ChargePayments,
                    fieldsWithoutOwners,
                    farm.FarmName,
                    farm.AcresGPS,
                    farm.TotalAnnualSwatMapAcres,
                    farm.TotalNewSwatMapAcres);
                // An empty owner name and a percentage function that returns 100 for any field
                // mean these charges count in full.
                invoiceReports.Add(new PartnerInvoiceDocument(
                    MakeInvoiceReportFarm(farmSummaryDocumentData, "", _ => 100),
                    statusText));
            }

            var fieldsWithOwners = farm.Fields.Where(f => f.FieldOwners is not null && f.FieldOwners.Any());

            // One entry per field-owner pair, so a field with two owners appears in both owners'
            // groups.
            var fieldOwnerPairs = fieldsWithOwners.SelectMany(f =>
                f.FieldOwners.Select(o => new { Owner = o, Field = f })).ToList();

            // Grouping is by owner name, so owner entries sharing a name merge into one document,
            // and group keys are unique so ToDictionary cannot meet a duplicate key.
            var fieldsGroupedByOwner = fieldOwnerPairs.GroupBy(x => x.Owner.OwnerName)
                .ToDictionary(g => g.Key, g => g.Select(x => x.Field).ToList());

            foreach (var fieldsGrouped in fieldsGroupedByOwner)
            {
                // Finds this group owner's percentage for the named field, first match by field
                // name winning, and falls back to 100 when none matches. Example: owner "A"
                // holding 40 on field "North" gives 40 for "North" and 100 for any other name.
                double GetPercentagePerFieldOwners(string fieldName)
                {
                    return fieldOwnerPairs
                            .Where(x => x.Owner.OwnerName == fieldsGrouped.Key)
                            .FirstOrDefault(y => y.Field.FieldName == fieldName)?.Owner.Percentage
                        ?? 100;
                }

                var farmSummaryDocumentData = new InvoiceFarmSummaryDocumentData(
                    [],
                    fieldsGrouped.Value,
                    farm.FarmName,
                    farm.AcresGPS,
                    farm.TotalAnnualSwatMapAcres,
                    farm.TotalNewSwatMapAcres);
                var invoiceReportFarm = MakeInvoiceReportFarm(farmSummaryDocumentData, fieldsGrouped.Key,
                    GetPercentagePerFieldOwners);
                var partnerDocument = new PartnerInvoiceDocument(
                    invoiceReportFarm,
                    statusText)
                {
                    FieldOwner = fieldsGrouped.Key
                };
                invoiceReports.Add(partnerDocument);
            }
        }

        return invoiceReports;
    }

    private InvoiceReportFarm MakeInvoiceReportFarm(InvoiceFarmSummaryDocumentData invoiceFarmDocumentData,
        string fieldOwner, Func<string, double> getPercentagePerFieldOwners)
    {
        var paymentData = InvoiceDocumentPaymentDataCreator.GetInvoiceCharges(invoiceFarmDocumentData, true);

        var invoiceCharges = InvoiceDocumentChargeCreator.MakeInvoiceChargePayments(paymentData, fieldOwner,
            getPercentagePerFieldOwners, true).ToList();

        // Each charge group's amounts are summed and scaled by its percentage on a 0–100 scale:
        // charges 200 and 100 at 40 give 300 × 40 / 100 = 120.
        var totalCost = invoiceCharges.Sum(x => x.Charges.Sum(y => y.ChargeAmount) * x.PercentageOwned / 100);

        var partnerChargeTypes = InvoiceDocumentChargeCreator.GetPartnerChargeTypes(paymentData);

        return new InvoiceReportFarm(invoiceFarmDocumentData.FarmName,
            invoiceCharges,
            partnerChargeTypes,
            totalCost,
            0,
            invoiceFarmDocumentData.TotalAnnualSwatMapAcres,
            invoiceFarmDocumentData.TotalNewSwatMapAcres);
    }
}
