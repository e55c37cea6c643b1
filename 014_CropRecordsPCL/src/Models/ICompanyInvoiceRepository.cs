/*
 * Fetches a company invoice by ID, or creates a new one.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ICompanyInvoiceRepository
    {
        ICompanyInvoice GetByID(Guid id);

        ICompanyInvoice CreateNew();
    }
}
