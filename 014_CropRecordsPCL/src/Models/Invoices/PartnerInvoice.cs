/*
 * Partner invoice contract that joins the base invoice with two small interfaces: one for a
 * ready-to-invoice flag and one for the ID of the company the invoice is payable to.
 */
using System;
using CropRecordsPCL.Models.Invoices.InvoiceFarms;
using NLog;
using SQLite;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.Invoices
{
    public interface IPartnerInvoice: IInvoice, IInvoiceProperties, IPartnerInvoiceProperties, IInvoicePayableCompany
    {
        void DeleteForUnitTest();
    }

    public interface IPartnerInvoiceProperties
    {
        bool IsReadyToInvoice { get; set; }
    }

    public interface IInvoicePayableCompany
    {
        Guid PayableToCompanyID { get; set; }
    }

}
