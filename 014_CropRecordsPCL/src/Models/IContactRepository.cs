/*
 * Gets a contact by Guid, creates a new one, or saves one asynchronously with a bool result.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IContactRepository
    {
        IContact GetByID(Guid id);
        IContact CreateNew();
        Task<bool> SaveAsync(IContact contact);
    }
}
