/*
 * Hands out FieldOperation objects bound to the user database of the injected CRDataContext,
 * either loaded by ID or new and unsaved.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class FieldOperationRepository : IFieldOperationRepository
    {
        private CRDataContext dbContext;

        public FieldOperationRepository(CRDataContext dataContext)
        {
            this.dbContext = dataContext;
        }

        public IFieldOperation GetByID(Guid id)
        {
            // If no row has this ID, the returned object is cleared and has an empty ID.
            return new FieldOperation(dbContext.UserDBInfo, id);
        }

        public IFieldOperation CreateNew()
        {
            return new FieldOperation(dbContext.UserDBInfo);
        }

    }
}
