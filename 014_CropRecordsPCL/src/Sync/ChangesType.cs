/*
 * Serialized text and numeric values differ: Both is 0 but serializes as "20", and Unknown has no
 * EnumMember text.
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.Sync
{
	public enum ChangesType
	{
		[EnumMember(Value = "20")] Both = 0,

		[EnumMember(Value = "0")] GeneralInformation = 1,

		[EnumMember(Value = "1")] UserSpecific = 2,

		Unknown = 3
	}
}
