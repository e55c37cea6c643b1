/*
 * An acreage entry for one field, company, crop year and season. It records the field and farm
 * field setting history revisions, a billable flag, notes, and an optional AcresOverride that is
 * null when no override is set.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldAnnualAcres
    {
        Guid FieldID { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmFieldSettingID { get; set; }
        long FieldHistoryRevision { get; set; }
        long FarmFieldSettingHistoryRevision { get; set; }
        int CropYear { get; set; }
        string Season { get; set; }
        bool Billable { get; set; }
        double? AcresOverride { get; set; }
        string Notes { get; set; }
        bool ExistsInDatabase { get; set; }

        double AnnualAcres();
    }
}
