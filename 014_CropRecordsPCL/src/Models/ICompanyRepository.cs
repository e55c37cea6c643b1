/*
 * Fetches a company by ID, or creates a new one.
 */
using CropRecordsPCL.ServerConnection;
using System;

namespace CropRecordsPCL.Models
{
    public interface ICompanyRepository
    {
        ICompany GetByID(Guid id);

        ICompany CreateNew();
    }
}
