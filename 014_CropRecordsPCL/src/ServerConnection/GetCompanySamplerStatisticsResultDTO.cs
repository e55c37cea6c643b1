/*
 * A result DTO only: it carries company contacts, id-to-id maps, farm responsibilities, field work
 * orders and their soil tests back from the server in one object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;


namespace CropRecordsPCL.ServerConnection
{
    public class GetCompanySamplerStatisticsResultDTO
    {

        /// <summary>
        /// Success starts true and Errors false, so a new instance reads as successful until
        /// something sets otherwise.
        /// </summary>
        public bool Success { get; set; } = true;
        public bool Errors { get; set; } = false;

        public string ErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// Every collection is created up front, so a freshly constructed instance never holds a
        /// null list or dictionary.
        /// </summary>
        public List<ContactDto> CompanyContacts { get; set; } = new List<ContactDto>();
        public Dictionary<Guid, Guid> FieldsAndFarms { get; set; } = new Dictionary<Guid, Guid>();
        public Dictionary<Guid, Guid> CompanyFarmContactAndContactIds { get; set; } = new();

        public Dictionary<Guid, CompanyFarmResponsibilityDto> FarmAndResponsibilities { get; set; } = new Dictionary<Guid, CompanyFarmResponsibilityDto>();
        
        public Dictionary<Guid, List<FieldWorkOrderDto>> CompanyFieldWorkOrdersByField { get; set; } = new();

        public Dictionary<Guid, Guid> FieldWorkOrderAndFarmContactIds { get; set; } = new();
        
        public Dictionary<Guid, List<FieldWorkOrderSoilTestDto>> FieldWorkOrdersAndSoilTests { get; set; } = new();

    }
}
