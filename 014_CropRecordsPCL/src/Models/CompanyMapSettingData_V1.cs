/*
 * Map settings payload for a company, holding one string that is empty by default.
 */
namespace CropRecordsPCL.Models;

#nullable enable

public class CompanyMapSettingData_V1
{
    public string Test1 { get; set; } = "";
}
