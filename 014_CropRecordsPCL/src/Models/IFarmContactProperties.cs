/*
 * Stored columns of a farm contact link: contact, farm, obsolete flag and whole-farm permission,
 * alongside role properties.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmContactProperties : CropRecordsPCL.Role.IRoleProperties
{
    Guid ContactID { get; set; }
    Guid FarmContactID { get; set; }
    Guid FarmID { get; set; }
    bool Obsolete { get; set; }
    bool WholeFarmPermission { get; set; }
}
