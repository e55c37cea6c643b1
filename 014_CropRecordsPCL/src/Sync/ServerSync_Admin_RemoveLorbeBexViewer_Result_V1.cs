/*
 * Reply to removing a LorbeBex viewer, carrying only a Success flag.
 */
namespace CropRecordsPCL.Sync;

public class ServerSync_Admin_RemoveLorbeBexViewer_Result_V1
{
	public bool Success { get; set; }
}
