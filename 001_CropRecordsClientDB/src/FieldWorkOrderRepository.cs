/*
 * Builds field work order objects from the user database info held by the data context passed to
 * the constructor. GetByID hands the given Guid to the FieldWorkOrder constructor, while CreateNew
 * calls it without an ID.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class FieldWorkOrderRepository : IFieldWorkOrderRepository
    {
        private CRDataContext _context;

        public FieldWorkOrderRepository(CRDataContext dataContext)
        {
            _context = dataContext;
        }

        public IFieldWorkOrder GetByID(Guid id)
        {
            return new FieldWorkOrder(_context.UserDBInfo, id);
        }

        public IFieldWorkOrder CreateNew()
        {
            return new FieldWorkOrder(_context.UserDBInfo);
        }
    }
}
