/*
 * Defines the fields of a variable rate prescription export record in three forms: an interface, a
 * plain class that implements it, and two extension methods that copy between any two
 * implementers. ToDto copies every field into a new class instance. FromDto copies fields onto an
 * existing target and copies the export ID only when asked. Both copies are member-by-member
 * assignments.
 */
using System;

namespace CropRecordsPCL.Models
{
	/// <summary>
	/// The interface members carry explicit public modifiers, which C# 8 and later allow. An
	/// implementer only needs matching public properties.
	/// </summary>
	public interface IVariableRatePrescriptionExportProperties 
	{
		public Guid VariableRatePrescriptionID { get; set; }
		public Guid VariableRatePrescriptionExportID { get; set; }
		public Guid FarmContactID { get; set; }
		public Guid FarmID { get; set; }
		public Guid FieldID { get; set; }
		public Guid CropPlantingID { get; set; }
		public string Description { get; set; }
		public string DestinationFilePath { get; set; }
		public string ExportedCSV { get; set; }
		public long ExportTimeStampTicks { get; set; }
		public bool Obsolete { get; set; }
		public string PrescriptionFileName { get; set; }
		public string PrescriptionType { get; set; }
	}

	public class VariableRatePrescriptionExportDto : IVariableRatePrescriptionExportProperties
	{
		public Guid VariableRatePrescriptionExportID { get; set; }
		public Guid VariableRatePrescriptionID { get; set; }
		public Guid FarmContactID { get; set; }
		public Guid FarmID { get; set; }
		public Guid FieldID { get; set; }
		public Guid CropPlantingID { get; set; }
		public string Description { get; set; }
		public string DestinationFilePath { get; set; }
		public string ExportedCSV { get; set; }
		public long ExportTimeStampTicks { get; set; }
		public bool Obsolete { get; set; }
		public string PrescriptionFileName { get; set; }
		public string PrescriptionType { get; set; }
	}

	public static class VariableRatePrescriptionExportExtensions
	{
		/// <summary>
		/// Copies all thirteen members, including the export ID, so the result can stand in for the
		/// source.
		/// </summary>
		public static VariableRatePrescriptionExportDto ToDto(this IVariableRatePrescriptionExportProperties source)
		{
			var dto = new VariableRatePrescriptionExportDto
			{
				VariableRatePrescriptionExportID = source.VariableRatePrescriptionExportID,
				VariableRatePrescriptionID = source.VariableRatePrescriptionID,
				FarmID = source.FarmID,
				FieldID = source.FieldID,
				CropPlantingID = source.CropPlantingID,
				FarmContactID = source.FarmContactID,
				Description = source.Description,
				DestinationFilePath = source.DestinationFilePath,
				ExportedCSV = source.ExportedCSV,
				ExportTimeStampTicks = source.ExportTimeStampTicks,
				Obsolete = source.Obsolete,
				PrescriptionFileName = source.PrescriptionFileName,
				PrescriptionType = source.PrescriptionType
			};
			return dto;
		}

		/// <summary>
		/// Copies twelve members from source onto target. By default the target keeps its own
		/// export ID, so data from another record can be applied without changing which export the
		/// target is. Pass includeId as true to copy the ID as well and make an exact copy.
		/// </summary>
		public static void FromDto(this IVariableRatePrescriptionExportProperties target,
			IVariableRatePrescriptionExportProperties source, bool includeId = false)
		{
			target.VariableRatePrescriptionID = source.VariableRatePrescriptionID;
			target.FarmID = source.FarmID;
			target.FieldID = source.FieldID;
			target.CropPlantingID = source.CropPlantingID;
			target.FarmContactID = source.FarmContactID;
			target.Description = source.Description;
			target.DestinationFilePath = source.DestinationFilePath;
			target.ExportedCSV = source.ExportedCSV;
			target.ExportTimeStampTicks = source.ExportTimeStampTicks;
			target.Obsolete = source.Obsolete;
			target.PrescriptionFileName = source.PrescriptionFileName;
			target.PrescriptionType = source.PrescriptionType;

			if (includeId)
			{
				target.VariableRatePrescriptionExportID = source.VariableRatePrescriptionExportID;
			}
		}
	}
}
