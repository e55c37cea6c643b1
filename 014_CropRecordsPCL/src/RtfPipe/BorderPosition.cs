/*
 * Sides of a border, numbered clockwise from Top at 0 to Left at 3.
 */
namespace RtfPipe
{
	public enum BorderPosition
	{
		Top = 0,
		Right = 1,
		Bottom = 2,
		Left = 3
	}
}
