/*
 * Adds a typed LegendDataObject to the legend property set, along with Load, Reload, Save, Delete
 * and RowID calls.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICompanyVRLegend : ICompanyVRLegendProperties
    {
        VariableRateLegend_Data_V1 LegendDataObject { get; set; }
        void Delete();
        void Delete(Boolean AddRevision);
        Boolean Load(Guid CompanyVRLegendIDToLoad);
        Boolean Reload();
        Guid RowID();
        void Save();
    }
}
