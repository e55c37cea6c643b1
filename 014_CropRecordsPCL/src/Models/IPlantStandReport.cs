/*
 * A dated report for one farm and farm contact that holds a description and returns its
 * observation entries as a list of IPlantStandReportObservation.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IPlantStandReport
    {
        string Description { get; set; }

        IFarm IFarm { get; set; }

        IFarmContact IFarmContact { get; set; }

        Guid FarmContactID { get; set; }

        Guid FarmID { get; set; }

        Guid PlantStandReportID { get; set; }

        /// <summary>
        /// The report date is stored as a long tick count.
        /// </summary>
        long ReportDateTicks { get; set; }

        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid PlantStandReportIDToLoad);

        bool Reload();

        Guid RowID();

        bool Save();

        List<IPlantStandReportObservation> IPlantStandReportObservations();
    }
}
