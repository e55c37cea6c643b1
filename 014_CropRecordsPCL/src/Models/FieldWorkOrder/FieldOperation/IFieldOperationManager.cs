/*
 * Deletes each field operation in the list, passing sourceScreen to every Delete call.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

public static class IFieldOperationManager
{
	public static void DeleteAll(this List<IFieldOperation> fieldOperations, Guid sourceScreen)
	{
		foreach (IFieldOperation fieldOperation in fieldOperations)
		{
			fieldOperation.Delete(sourceScreen);
		}
	}
}
