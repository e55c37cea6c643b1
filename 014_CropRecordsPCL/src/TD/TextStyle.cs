/*
 * Text drawing style, where Default is also the enum's default value.
 */
namespace CropRecordsPCL.TD
{
	public enum TextStyle
	{
		Default,
		Bold,
		Outline
	}
}
