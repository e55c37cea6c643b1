/*
 * Declares the NviroTek layout as data only: an import type name and an ordered list that pairs
 * each expected header with a database column or NotImported. It sets no PreProcessInput and does
 * not override IsUnitSetValid, so line handling and unit checking are whatever SoilTestFormat
 * provides.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
	public class SoilTestFormat_NviroTek : SoilTestFormat
	{
		public SoilTestFormat_NviroTek()
		{
			ImportType = "NviroTek";

			// Entries follow the file's column order. LAB No fills LabNumber and Reference fills
			// SampleName, while the # counter, Description and Type are dropped. The AmAc results
			// go to columns whose names carry UNK. pH in water and pH in KCl fill separate pH
			// columns. The trailing comma after the last entry is allowed in a C# array
			// initializer.
			SetColumnHeaders(new SoilTestFormatColumnHeader[]
			{
				new SoilTestFormatColumnHeader("#", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("LAB No", SoilTestDBColumn.LabNumber),
				new SoilTestFormatColumnHeader("Reference", SoilTestDBColumn.SampleName),
				new SoilTestFormatColumnHeader("Description", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Type", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("pH H2O", SoilTestDBColumn.pH_1to1Water_pH),
				new SoilTestFormatColumnHeader("pH KCl", SoilTestDBColumn.pH_KCl_pH),
				new SoilTestFormatColumnHeader("P Bray1", SoilTestDBColumn.P_Bray1_ppm),
				new SoilTestFormatColumnHeader("K AmAc", SoilTestDBColumn.K_UNK_ppm),
				new SoilTestFormatColumnHeader("Na AmAc", SoilTestDBColumn.Na_UNK_ppm),
				new SoilTestFormatColumnHeader("Ca AmAc", SoilTestDBColumn.Ca_UNK_ppm),
				new SoilTestFormatColumnHeader("Mg AmAc", SoilTestDBColumn.Mg_UNK_ppm),
				new SoilTestFormatColumnHeader("EXCH ACID KCl", SoilTestDBColumn.Acidity_KCl_meq),
				new SoilTestFormatColumnHeader("Ca% AmAc", SoilTestDBColumn.BaseSatCa_UNK_Percent),
				new SoilTestFormatColumnHeader("Mg% AmAc", SoilTestDBColumn.BaseSatMg_UNK_Percent),
				new SoilTestFormatColumnHeader("K% AmAc", SoilTestDBColumn.BaseSatK_UNK_Percent),
				new SoilTestFormatColumnHeader("Na% AmAc", SoilTestDBColumn.BaseSatNa_UNK_Percent),
				new SoilTestFormatColumnHeader("ACID SAT. AmAc", SoilTestDBColumn.AciditySaturation_UNK_Percent),
				new SoilTestFormatColumnHeader("Ca:Mg AmAc", SoilTestDBColumn.CatoMg_UNK_Ratio),
				new SoilTestFormatColumnHeader("(Ca+Mg)/K AmAc", SoilTestDBColumn.CaMgtoK_UNK_Ratio),
				new SoilTestFormatColumnHeader("Mg:K AmAc", SoilTestDBColumn.MgtoK_UNK_Ratio),
				new SoilTestFormatColumnHeader("S-VALUE AmAc", SoilTestDBColumn.SValue_UNK_meq),
				new SoilTestFormatColumnHeader("Na:K AmAc", SoilTestDBColumn.NatoK_UNK_Ratio),
				new SoilTestFormatColumnHeader("T-VALUE AmAc", SoilTestDBColumn.TValue_UNK_meq),
				new SoilTestFormatColumnHeader("Dens.", SoilTestDBColumn.BulkDensity_UNK_gcm3),
				new SoilTestFormatColumnHeader("S AmAc", SoilTestDBColumn.S_UNK_ppm),
			});
		}
	}
}
