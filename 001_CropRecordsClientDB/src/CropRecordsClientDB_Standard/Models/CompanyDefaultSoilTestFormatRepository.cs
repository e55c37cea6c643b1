/*
 * Builds company default soil test format objects bound to the user database of the injected
 * CRDataContext. GetByID passes an id so that an existing record is loaded, and CreateNew leaves
 * the id out.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models.Company.CompanyDefaultSoilTestFormat;
using System;

using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace CropRecordsClientDB_Standard.Models
{
    [SRDISingletonAsInterfaces()]
    public class CompanyDefaultSoilTestFormatRepository : ICompanyDefaultSoilTestRepository
    {
        private CRDataContext _dataContext;
        public CompanyDefaultSoilTestFormatRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }
        public ICompanyDefaultSoilTestFormatProperties GetByID(Guid id)
        {
           // UserDBInfo is read from the context on each call rather than captured in the
           // constructor, so later calls see any change to it.
           return new CompanyDefaultSoilTestFormat(_dataContext.UserDBInfo, id);
        }
        public ICompanyDefaultSoilTestFormatProperties CreateNew()
        {
            return new CompanyDefaultSoilTestFormat(_dataContext.UserDBInfo);
        }
    }
}
