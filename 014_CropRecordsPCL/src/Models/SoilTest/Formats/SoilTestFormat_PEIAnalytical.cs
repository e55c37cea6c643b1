/*
 * Declares the PEIAnalytical layout as an import type name plus an ordered header list, with each
 * header paired with a database column or NotImported. No preprocessing hook or unit check is set
 * here, so values reach their columns only through what SoilTestFormat does with this mapping.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
	/// <summary>
	/// Differs from the other plain formats in these files only through its header list.
	/// </summary>
	public class SoilTestFormat_PEIAnalytical : SoilTestFormat
	{
		public SoilTestFormat_PEIAnalytical()
		{
			ImportType = "PEIAnalytical";

			// The identifiers split three ways: SAMPLE_NO fills SampleID, LAB_NO fills LabNumber
			// and FIELD_ID fills SampleName. Both date columns and CROP are NotImported, so this
			// layout maps nothing to SamplingDate or Crop. Every *_RES result is imported, while
			// every *_RAT rating and *_REQ requirement is dropped. P2O5_RES goes to a lbs column
			// and K2O_RES to a ppm potassium column, and this class defines no conversion for
			// either. The PER_* shares map to base-saturation columns, and their total, TOT_PER,
			// is dropped.
			SetColumnHeaders(new SoilTestFormatColumnHeader[]
			{
				new SoilTestFormatColumnHeader("ACCESS_NO", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("SAMPLE_NO", SoilTestDBColumn.SampleID),
				new SoilTestFormatColumnHeader("Batch_NO", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("LAB_NO", SoilTestDBColumn.LabNumber),
				new SoilTestFormatColumnHeader("Date_RECD", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("DATE_SAMPL", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("CROP", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("FIELD_ID", SoilTestDBColumn.SampleName),
				new SoilTestFormatColumnHeader("ORG_MTR_RS", SoilTestDBColumn.OM_UNK_Percent),
				new SoilTestFormatColumnHeader("NA_RES", SoilTestDBColumn.Na_UNK_ppm),
				new SoilTestFormatColumnHeader("P2O5_RES", SoilTestDBColumn.AvailableP2O5_UNK_lbs),
				new SoilTestFormatColumnHeader("P_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("P_REQ", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("K2O_RES", SoilTestDBColumn.K_UNK_ppm),
				new SoilTestFormatColumnHeader("K_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("K_REQ", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("B_RES", SoilTestDBColumn.B_UNK_ppm),
				new SoilTestFormatColumnHeader("B_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("CU_RES", SoilTestDBColumn.Cu_UNK_ppm),
				new SoilTestFormatColumnHeader("CU_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("ZN_RES", SoilTestDBColumn.Zn_UNK_ppm),
				new SoilTestFormatColumnHeader("ZN_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("S_RES", SoilTestDBColumn.S_UNK_ppm),
				new SoilTestFormatColumnHeader("S_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("MG_RES", SoilTestDBColumn.Mg_UNK_ppm),
				new SoilTestFormatColumnHeader("MG_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("FE_RES", SoilTestDBColumn.Fe_UNK_ppm),
				new SoilTestFormatColumnHeader("FE_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("CA_RES", SoilTestDBColumn.Ca_UNK_ppm),
				new SoilTestFormatColumnHeader("CA_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("MN_RES", SoilTestDBColumn.Mn_UNK_ppm),
				new SoilTestFormatColumnHeader("MN_RAT", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Buffer_PH", SoilTestDBColumn.pH_Buffer_pH),
				new SoilTestFormatColumnHeader("WATER_PH", SoilTestDBColumn.pH_1to1Water_pH),
				new SoilTestFormatColumnHeader("N_REQ", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("NIT_N_RES", SoilTestDBColumn.NO3_UNK_lbs),
				new SoilTestFormatColumnHeader("CEC", SoilTestDBColumn.CEC_UNK_meq),
				new SoilTestFormatColumnHeader("PER_K", SoilTestDBColumn.BaseSatK_UNK_Percent),
				new SoilTestFormatColumnHeader("PER_MG", SoilTestDBColumn.BaseSatMg_UNK_Percent),
				new SoilTestFormatColumnHeader("PER_CA", SoilTestDBColumn.BaseSatCa_UNK_Percent),
				new SoilTestFormatColumnHeader("PER_H", SoilTestDBColumn.BaseSatH_UNK_Percent),
				new SoilTestFormatColumnHeader("PER_NA", SoilTestDBColumn.BaseSatNa_UNK_Percent),
				new SoilTestFormatColumnHeader("TOT_PER", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("AL_RES", SoilTestDBColumn.Al_UNK_ppm)
			});
		}
	}
}
