/*
 * Declares the RadicleAgronomics layout: an import type name and an ordered header list that maps
 * each column to a database column or NotImported. It has no preprocessing or unit check of its
 * own.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
	public class SoilTestFormat_RadicleAgronomics : SoilTestFormat
	{
		public SoilTestFormat_RadicleAgronomics()
		{
			ImportType = "RadicleAgronomics";

			// Sample_ID feeds SampleName and Sample_UUID feeds SampleID, so the two ID names do
			// not line up with their targets. Collected_Date, not Analyzed_Date, sets
			// SamplingDate. Est_H2OpH fills the 1:1 water pH column, P_ppm the Bray-1 column and
			// EstDryM3_K the Mehlich-3 potassium column. Total base saturation is dropped, while
			// the K, Mg, Ca and H saturations are imported.
			SetColumnHeaders(new SoilTestFormatColumnHeader[]
			{
				new SoilTestFormatColumnHeader("Client", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Farm", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Field", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Sample_ID", SoilTestDBColumn.SampleName),
				new SoilTestFormatColumnHeader("Sample_UUID", SoilTestDBColumn.SampleID),
				new SoilTestFormatColumnHeader("Zone_UUID", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Validation", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Latitude", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Longitude", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Collected_Date", SoilTestDBColumn.SamplingDate),
				new SoilTestFormatColumnHeader("Analyzed_Date", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Est_H2OpH", SoilTestDBColumn.pH_1to1Water_pH),
				new SoilTestFormatColumnHeader("BpH", SoilTestDBColumn.pH_Buffer_pH),
				new SoilTestFormatColumnHeader("P_ppm", SoilTestDBColumn.P_Bray1_ppm),
				new SoilTestFormatColumnHeader("EstDryM3_K", SoilTestDBColumn.K_Mehlich3_ppm),
				new SoilTestFormatColumnHeader("Ca_ppm", SoilTestDBColumn.Ca_UNK_ppm),
				new SoilTestFormatColumnHeader("Mg_ppm", SoilTestDBColumn.Mg_UNK_ppm),
				new SoilTestFormatColumnHeader("CEC_meq", SoilTestDBColumn.CEC_UNK_meq),
				new SoilTestFormatColumnHeader("Base Saturation_%", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("K Saturation_%", SoilTestDBColumn.BaseSatK_UNK_Percent),
				new SoilTestFormatColumnHeader("Mg Saturation_%", SoilTestDBColumn.BaseSatMg_UNK_Percent),
				new SoilTestFormatColumnHeader("Ca Saturation_%", SoilTestDBColumn.BaseSatCa_UNK_Percent),
				new SoilTestFormatColumnHeader("H Saturation_%", SoilTestDBColumn.BaseSatH_UNK_Percent),
			});
		}
	}
}
