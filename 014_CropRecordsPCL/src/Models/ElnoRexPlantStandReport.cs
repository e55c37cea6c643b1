/*
 * Declares a plant stand report tied to a farm and a farm contact, plus its observations. Each
 * observation points back to one report through ElnoRexPlantStandReportID and also names a field
 * and a crop planting. A report reaches its observations through
 * IElnoRexPlantStandReportObservations(). Both types share the same Load, Reload, Save, Delete and
 * RowID calls, and each of those except RowID returns a bool.
 */
using System;
using System.Collections.Generic;


namespace CropRecordsPCL.Models
{
	// IMPLEMENTED in 1.4.15+
	public interface IElnoRexPlantStandReport
	{
		string Description { get; set; }
		IFarm IFarm { get; set; }
		IFarmContact IFarmContact { get; set; }
		Guid FarmContactID { get; set; }
		Guid FarmID { get; set; }
		Guid ElnoRexPlantStandReportID { get; set; }
		/// <summary>
		/// Held as a long rather than a DateTime, so callers convert it themselves when reading or
		/// writing the report date.
		/// </summary>
		long ReportDateTicks { get; set; }
		//ReportDate formerly

		bool Delete();
		bool Delete(bool AddRevision);
		bool Load(Guid ElnoRexPlantStandReportIDToLoad);
		bool Reload();
		Guid RowID();
		bool Save();

		List<IElnoRexPlantStandReportObservation> IElnoRexPlantStandReportObservations();
	}

	// IMPLEMENTED in 1.4.15+
	public interface IElnoRexPlantStandReportObservation
	{
		ICropPlanting ICropPlanting { get; }
		Guid CropPlantingID { get; set; }
		IField IField { get; }
		Guid FieldID { get; set; }
		Guid ElnoRexPlantStandObservationID { get; set; }
		Guid ElnoRexPlantStandReportID { get; set; }
		Guid ElnoRexPlantStandReportObservationID { get; set; }

		bool Delete();
		bool Delete(bool AddRevision);
		bool Load(Guid ElnoRexPlantStandReportObservationIDToLoad);
		bool Reload();
		Guid RowID();
		bool Save();

	}
}
