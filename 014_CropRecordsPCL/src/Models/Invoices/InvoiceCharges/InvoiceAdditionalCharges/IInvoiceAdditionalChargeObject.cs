/*
 * Persistence side of an additional charge. It loads by charge ID or from a data row, clears its
 * state, and saves within a connection and transaction supplied by the caller. It also carries the
 * creating contact and a flag for charges that come from the database.
 */
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeSchedules;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeTypes;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeWindow;
using System;
using System.Data;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges
{
    public interface IInvoiceAdditionalChargeObject
    {
        Guid CreatedByContactID { get; set; }
        bool ExistsInDatabase { get; set; } // a charge that hits in the DB path vs Charge Per Field path
        /// <summary>
        /// Connection and transaction come from the caller, so this save joins the caller's unit of
        /// work instead of opening its own.
        /// </summary>
        void Save(Guid invoiceChargeID, IDbConnection connection, IDbTransaction transaction);
        bool Load(Guid invoiceChargeID);
        bool LoadFromDataRow(DataRow dr1);
        void ClearObject();
    }
}
