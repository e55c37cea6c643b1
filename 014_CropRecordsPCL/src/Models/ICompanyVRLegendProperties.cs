/*
 * Lists a company legend's stored fields: two Guid keys, the raw LegendData string and a Deleted
 * flag.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICompanyVRLegendProperties
    {
        System.Guid CompanyVRLegendID { get; set; }
        System.Guid CompanyID { get; set; }
        System.String LegendData { get; set; }
        bool Deleted { get; set; }
    }
}
