/*
 * Declares a crop report for a farm, a farm contact and a crop year. It has a title, description
 * and date, with its content held as JSON. It can list its per-field entries.
 */
using System;
using System.Collections.Generic;


namespace CropRecordsPCL.Models
{
    public interface ICropReport
    {
        System.Guid CropReportID { get; set; }
        System.String CropReportTitle { get; set; }
        int CropYear { get; set; }
        System.String Description { get; set; }
        IFarm IFarm { get; set; }
        IFarmContact IFarmContact { get; set; }
        System.Guid FarmContactID { get; set; }
        System.Guid FarmID { get; set; }
        /// <summary>
        /// The report content travels as one JSON string tagged with a separate version string.
        /// </summary>
        System.String ReportDataJSON { get; set; }
        System.String ReportDataVersion { get; set; }
        System.DateTime ReportDate { get; set; }

        /// <summary>
        /// The parameterless Delete returns Boolean, while the AddRevision overload returns void.
        /// </summary>
        System.Boolean Delete();
        void Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropReportIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        System.Boolean Save();
        List<ICropReportField> ICropReportFields();
    }
}
