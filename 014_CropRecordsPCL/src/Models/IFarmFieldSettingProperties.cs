/*
 * Stored columns of a farm field setting: its ID, farm, field and active flag.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFarmFieldSettingProperties
    {
        bool Active { get; set; }
        Guid FarmFieldSettingID { get; set; }
        Guid FarmID { get; set; }
        Guid FieldID { get; set; }
    }
}
