/*
 * Hands out CompanyInvoice objects bound to the data context's user database. GetByID loads the
 * given invoice, and CreateNew returns an empty one that is not yet saved.
 */
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CompanyInvoice_Repository : ICompanyInvoiceRepository
    {
        private CRDataContext _dataContext;

        public CompanyInvoice_Repository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }
        public ICompanyInvoice GetByID(Guid id)
        {
            // An unknown or empty ID still returns an object, cleared and carrying that ID.
            return new CompanyInvoice(_dataContext.UserDBInfo, id);
        }

        public ICompanyInvoice CreateNew()
        {
            return new CompanyInvoice(_dataContext.UserDBInfo);
        }

    }
}
