using System;

namespace CropRecordsPCL.Sync;

/// <summary>
/// Request that removes one company from a box's viewers; the box is matched by name.
/// </summary>
public class ServerSync_Admin_RemoveLorbeBexViewer_Request_V1
{
	/// <summary>
	/// Spelled LorbebexName here, unlike LorbeBexName elsewhere, and the JSON key follows that
	/// spelling.
	/// </summary>
	public string LorbebexName { get; set; } = "";
	public Guid CompanyID { get; set; } = Guid.Empty;
}
