/*
 * Declares an empty public class with no fields, methods or behavior of its own.
 */
namespace CropRecordsPCL
{
	public class CropRecordsCoreReportsAssemblyMarker
	{
	}
}
