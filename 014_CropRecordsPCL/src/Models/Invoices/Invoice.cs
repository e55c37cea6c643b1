/*
 * Invoice contracts. IInvoiceProperties holds the ID, company, date ticks and completed flag, plus
 * an async list of farms and total. IInvoice adds blocking Load by ID, Save and Reload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Invoices.InvoiceFarms;
using NLog;
using SQLite;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.Invoices
{
    public interface IInvoice: IInvoiceProperties
    {
        /// <summary>
        /// Load and Reload return bool, while Save returns nothing.
        /// </summary>
        bool Load(Guid invoice);

        void Save();

        bool Reload();
    }

    public interface IInvoiceProperties
    {
        Guid InvoiceID { get; set; }

        Guid CompanyID { get; set; }

        Task<List<IInvoiceFarm>> Farms();
        
        long DateTicks { get; set; }

        bool Completed { get; set; }

        Task<double> Total();
    }
}
