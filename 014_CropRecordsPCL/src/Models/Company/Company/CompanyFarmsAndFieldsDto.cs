/*
 * Groups arrays of farm, field and farm-field-setting DTOs in one object; each array starts empty
 * rather than null.
 */
using CropRecordsPCL.Models.Farm.FarmFieldSetting;

namespace CropRecordsPCL.Models.Company.Company;

public class CompanyFarmsAndFieldsDto
{
   public FarmDto[] Farms { get; set; } = [];
   public FieldDto[] Fields { get; set; } = [];
   public FarmFieldSettingDto[] FarmFieldSettings { get; set; } = [];
}
