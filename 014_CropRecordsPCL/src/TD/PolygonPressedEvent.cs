/*
 * Callback for a pressed polygon; the tag is an untyped object that the handler must cast.
 */
namespace CropRecordsPCL.TD
{
	public delegate void PolygonPressedEvent(object tag);
}
