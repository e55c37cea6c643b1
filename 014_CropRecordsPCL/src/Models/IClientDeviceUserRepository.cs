/*
 * Looks up device users by ID, creates new ones, and fetches their contacts and farms.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IClientDeviceUserRepository
    {
        IClientDeviceUser GetByID(Guid id);
        IClientDeviceUser CreateNew();

        List<IContact> Contacts(IClientDeviceUser clientDeviceUser);

        /// <summary>
        /// Unlike the other members, this returns a task, and it takes an extra
        /// excludeArchivedForCompany flag.
        /// </summary>
        Task<List<IFarm>> Farms(IClientDeviceUser clientDeviceUser, bool onlySubscribedOrNewFarms, bool includeObsolete, bool excludeArchivedForCompany);
    }
}
