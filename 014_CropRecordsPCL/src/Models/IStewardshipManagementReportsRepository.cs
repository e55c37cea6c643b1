/*
 * Stores stewardship management report DTOs keyed by farm ID and year: look one up, test whether
 * one exists, save it or delete it.
 */
using System;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.Models
{
	public interface IStewardshipManagementReportsRepository
	{
		StewardshipManagementReportDto GetByFarmIdAndYear(Guid farmId, int year);
		bool Exists(Guid farmId, int year);

		void Delete(StewardshipManagementReportDto stewardShipManagementReportDto);

		void Save(StewardshipManagementReportDto stewardShipManagementReportDto);
	}
}
