/*
 * Response shapes for additional farm services grouped by grower: a list of services plus a list
 * of growers, each with a company ID, a name and its own list of per-farm service entries.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class GetAllFarmAdditionalFarmServicesByGrower_ResponseDto
    {
        public List<AdditionalFarmServiceDto> AdditionalFarmServices { get; set; } = new List<AdditionalFarmServiceDto>();
        public List<GrowerWithAdditionalFarmServicesDto> GrowersWithAdditionalFarmServices { get; set; } = new List<GrowerWithAdditionalFarmServicesDto>();
    }

    public class GrowerWithAdditionalFarmServicesDto
    {
        public Guid CompanyId { get; set; }
        public string CompanyName { get; set; }
        public List<FarmAdditionalFarmServiceDto> AdditionalFarmServices { get; set; } = new List<FarmAdditionalFarmServiceDto>();
    }
}
