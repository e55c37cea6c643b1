/*
 * Pairs a field ID with a name, copied from an IField or left at the defaults.
 */
namespace CropRecordsPCL.Models
{
	public class FieldSummary
	{
		public Guid FieldId { get; set; }
		public string? FieldName { get; set; }

		public FieldSummary()
		{
		}

		public FieldSummary(IField field)
		{
			FieldId = field.FieldID;
			FieldName = field.FieldName;
		}
	}
}
