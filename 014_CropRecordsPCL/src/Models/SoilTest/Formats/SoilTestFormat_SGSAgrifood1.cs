/*
 * Describes the SGSAgrifood1 soil-test CSV layout: the constructor sets only the ImportType label
 * and 25 header-to-column pairs. The column-count, comment and units-line settings and the unit
 * check are neither set nor overridden here, so they stay as SoilTestFormat provides them.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilTest.Formats;

public class SoilTestFormat_SGSAgrifood1 : SoilTestFormat
{
	#region Private Properties
	#endregion

	#region Constructors
	/// <summary>
	/// The explicit base() call changes nothing, because the base constructor would run before this
	/// body anyway.
	/// </summary>
	public SoilTestFormat_SGSAgrifood1()
		: base()
	{
		ImportType = "SGSAgrifood1";

		// Six headers (Report_ID, Name_1, Description, CEP, OMT, AST) map to NotImported rather
		// than to a data column. ZNX and MNX feed index columns beside the ppm values from ZN and
		// MN. P feeds the Olsen phosphorus column.
		SetColumnHeaders(
		[
			new SoilTestFormatColumnHeader("Report_ID", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Name_1", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Sample", SoilTestDBColumn.SampleName),
			new SoilTestFormatColumnHeader("Description", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Lab_ID", SoilTestDBColumn.LabNumber),
			new SoilTestFormatColumnHeader("PH", SoilTestDBColumn.pH_1to1Water_pH),
			new SoilTestFormatColumnHeader("OM", SoilTestDBColumn.OM_UNK_Percent),
			new SoilTestFormatColumnHeader("P", SoilTestDBColumn.P_Olsen_ppm),
			new SoilTestFormatColumnHeader("K", SoilTestDBColumn.K_UNK_ppm),
			new SoilTestFormatColumnHeader("CA", SoilTestDBColumn.Ca_UNK_ppm),
			new SoilTestFormatColumnHeader("MG", SoilTestDBColumn.Mg_UNK_ppm),
			new SoilTestFormatColumnHeader("ZN", SoilTestDBColumn.Zn_UNK_ppm),
			new SoilTestFormatColumnHeader("ZNX", SoilTestDBColumn.Zn_UNK_Index),
			new SoilTestFormatColumnHeader("MN", SoilTestDBColumn.Mn_UNK_ppm),
			new SoilTestFormatColumnHeader("MNX", SoilTestDBColumn.Mn_UNK_Index),
			new SoilTestFormatColumnHeader("TEX", SoilTestDBColumn.Texture_UNK_Class),
			new SoilTestFormatColumnHeader("CEC", SoilTestDBColumn.CEC_UNK_meq),
			new SoilTestFormatColumnHeader("BSK", SoilTestDBColumn.BaseSatK_UNK_Percent),
			new SoilTestFormatColumnHeader("BSM", SoilTestDBColumn.BaseSatMg_UNK_Percent),
			new SoilTestFormatColumnHeader("BSC", SoilTestDBColumn.BaseSatCa_UNK_Percent),
			new SoilTestFormatColumnHeader("BSH", SoilTestDBColumn.BaseSatH_UNK_Percent),
			new SoilTestFormatColumnHeader("CEP", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("OMT", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("AST", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("B", SoilTestDBColumn.B_UNK_ppm)
		]);
	}
	#endregion
}
