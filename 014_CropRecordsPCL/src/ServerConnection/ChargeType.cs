/*
 * Says whether a charge applies per farm or per field; the values serialize as "FarmCharge" or
 * "FieldCharge".
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.ServerConnection
{
	public enum ChargeType
	{
		[EnumMember(Value = "FarmCharge")] Farm,
		[EnumMember(Value = "FieldCharge")] Field
	}
}
