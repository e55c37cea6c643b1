/*
 * Links a contact to a farm, adding navigation to both objects and loading by ID.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmContact : IFarmContactProperties, CropRecordsPCL.Role.IRoleProperties
{
    IContact IContact { get; set; }
    IFarm IFarm { get; set; }
    bool Load(Guid FarmContactIDToLoad);
    bool ExistsInDatabase { get; }
}
