/*
 * Hands out Contact objects tied to the user database info from the injected data context, either
 * loaded by ID or new and unsaved. It also runs a contact's synchronous Save on the thread pool so
 * callers can await it.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Contacts in the signed-in user's database.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class ContactRepository_Desktop : IContactRepository
    {
        private readonly CRDataContext _dataContext;

        public ContactRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public IContact GetByID(Guid id)
        {
            return new Contact(_dataContext.UserDBInfo, id);
        }

        public IContact CreateNew()
        {
            return new Contact(_dataContext.UserDBInfo);
        }

        public Task<bool> SaveAsync(IContact contact)
        {
            // The cast means only Contact instances can be saved; any other IContact throws
            // InvalidCastException inside the returned task.
            return Task.Run(() => ((Contact)contact).Save());
        }
    }
}
