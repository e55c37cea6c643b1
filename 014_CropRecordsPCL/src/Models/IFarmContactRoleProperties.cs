/*
 * One role a farm contact holds, with its own cellular number and email.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmContactRoleProperties
{
    Guid FarmContactRoleID { get; set; }
    Guid FarmContactID { get; set; }
    string Role { get; set; }
    string Cellular { get; set; }
    string Email { get; set; }
}
