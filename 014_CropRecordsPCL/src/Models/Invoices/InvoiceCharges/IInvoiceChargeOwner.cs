/*
 * Persistence contract for the party a charge is billed to. It can be loaded by charge ID or from
 * a data row, and it saves inside the caller's connection and transaction.
 */
using System;
using System.Data;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges
{
    public interface IInvoiceChargeOwner
    {
        bool Load(Guid invoiceChargeID);
        bool LoadFromDataRow(DataRow dr1);
        void Save(Guid invoiceChargeID, IDbConnection connection, IDbTransaction transaction);
    }
}
