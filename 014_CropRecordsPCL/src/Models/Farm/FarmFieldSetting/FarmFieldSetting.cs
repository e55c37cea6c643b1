/*
 * Holds the four farm-field setting values as a plain transfer object.
 */
namespace CropRecordsPCL.Models.Farm.FarmFieldSetting;

public class FarmFieldSettingDto : IFarmFieldSettingProperties
{
	public bool Active { get; set; }
	public Guid FarmFieldSettingID { get; set; }
	public Guid FarmID { get; set; }
	public Guid FieldID { get; set; }
}
