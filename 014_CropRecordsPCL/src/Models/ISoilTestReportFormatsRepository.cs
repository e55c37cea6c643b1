using System.Collections.Generic;


namespace CropRecordsPCL.Models
{
	public interface ISoilTestReportFormatsRepository
	{
		// This method gets all the soil test formats 
		List<ISoilTestReportFormat> GetSoilTestFormats(IContact contact);
	}
}
