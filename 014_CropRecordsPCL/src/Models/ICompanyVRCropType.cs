/*
 * Declares a company's variable-rate crop type with a DefaultRate and per-zone rates. Delete and
 * Save return nothing, so callers get no success flag from them.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICompanyVRCropType
    {
        System.Guid CompanyID { get; set; }
        System.Guid CompanyVRCropTypeID { get; set; }
        System.Double DefaultRate { get; set; }
        System.String VRCropType { get; set; }
        /// <summary>
        /// Zone1Rate through Zone10Rate are ten separate doubles. ZoneRateUnit is one unit string
        /// that sits beside all of them.
        /// </summary>
        System.Double Zone10Rate { get; set; }
        System.Double Zone1Rate { get; set; }
        System.Double Zone2Rate { get; set; }
        System.Double Zone3Rate { get; set; }
        System.Double Zone4Rate { get; set; }
        System.Double Zone5Rate { get; set; }
        System.Double Zone6Rate { get; set; }
        System.Double Zone7Rate { get; set; }
        System.Double Zone8Rate { get; set; }
        System.Double Zone9Rate { get; set; }
        System.String ZoneRateUnit { get; set; }

        void Delete();
        void Delete(System.Boolean AddRevision);
        System.Guid RowID();
        void Save();
    }
}
