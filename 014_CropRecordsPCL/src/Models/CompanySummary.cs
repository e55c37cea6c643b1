/*
 * Pairs a company ID with a name. The parameterless constructor leaves Guid.Empty and an empty
 * name.
 */
namespace CropRecordsPCL.Models
{
	public class CompanySummary
	{
		public Guid CompanyID { get; set; }
		public string CompanyName { get; set; } = "";

		public CompanySummary()
		{
		}

		public CompanySummary(Guid companyId, string companyName)
		{
			CompanyID = companyId;
			CompanyName = companyName;
		}
	}
}
