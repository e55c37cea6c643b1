/*
 * Outcome codes for deleting a work order, serialized in upper snake case.
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.ServerConnection
{
	public enum DeleteSwatMapFieldWorkOrderErrorCode
	{
		/// <summary>
		/// As the first member, None is also the enum's default value.
		/// </summary>
		[EnumMember(Value = "NONE")] None,
		[EnumMember(Value = "NOT_FOUND")] NotFound,
		[EnumMember(Value = "ALREADY_COMPLETED")] AlreadyCompleted,
		[EnumMember(Value = "ACCESS_DENIED")] AccessDenied,
		[EnumMember(Value = "UNKNOWN")] Unknown
	}
}
