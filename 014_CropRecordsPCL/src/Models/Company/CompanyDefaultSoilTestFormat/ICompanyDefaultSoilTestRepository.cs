/*
 * Declares synchronous lookup by Guid and creation of a company default soil test format.
 */
using System;

namespace CropRecordsPCL.Models.Company.CompanyDefaultSoilTestFormat;

public interface ICompanyDefaultSoilTestRepository
{
    ICompanyDefaultSoilTestFormatProperties GetByID(Guid id);
    ICompanyDefaultSoilTestFormatProperties CreateNew();
}
