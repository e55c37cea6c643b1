using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports;

public partial class VariableRateRxReportXmlLoader
{
   /// <summary>
   /// The soil test areas of the paired zones in zone order, as VariableRateMapReportXmlLoader
   /// reads them: entry i is the area of zones 2i+1 and 2i+2; an area not in the database is
   /// left out.
   /// </summary>
   private List<ISoilTestFieldArea> GetSoilTestFieldAreas()
   {
      return new[] { "Zone 1,2", "Zone 3,4", "Zone 5,6", "Zone 7,8", "Zone 9,10" }
         .Select(name => _soilTestFieldAreaRepository.GetSoilTestFieldAreaByName(name))
         .Where(area => area != null)
         .ToList();
   }
}
