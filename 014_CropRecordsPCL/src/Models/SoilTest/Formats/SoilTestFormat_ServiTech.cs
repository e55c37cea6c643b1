/*
 * Describes two ServiTech soil-test CSV layouts for the shared SoilTestFormat import code. Each
 * constructor only sets an ImportType label, sets ExactNumberOfColumns and registers its
 * header-to-column pairs. Neither class overrides the unit check or sets ContainsComments or
 * UnitsLineCount, so those come from SoilTestFormat. The first layout maps 80 columns and the
 * second 62. The second drops the received, reported and sampled date columns, the two excess-lime
 * columns, the Mg entry of each recommendation block and the trailing nitrogen, saturated-paste
 * and chloride columns, and adds a Sikora 2 buffer pH.
 */
using CropRecordsPCL.Helper;
using System;

namespace CropRecordsPCL.Models.SoilTest.Formats;

/// <summary>
/// Maps the 80-column ServiTech export. Both classes sit in this file, but they are separate
/// formats with different ImportType labels.
/// </summary>
public class SoilTestFormat_ServiTech : SoilTestFormat
{
	#region Private Properties
	#endregion

	#region Constructors
	/// <summary>
	/// Base construction runs first, so the assignments below replace any ImportType or
	/// ExactNumberOfColumns value that SoilTestFormat sets.
	/// </summary>
	public SoilTestFormat_ServiTech()
	: base()
	{
		// This label is what tells the layout apart from SoilTestFormat_ServiTech2, which uses
		// "ServiTech2".
		ImportType = "ServiTech";
		// Set true as in both SASRI layouts; unlike them, no comment flag or units-line count is
		// set here.
		ExactNumberOfColumns = true;
		
		// Several lab headers map to method-specific columns. "P (ppm)" feeds Mehlich 3, "Bray P
		// (ppm)" and "Bray P2 (ppm)" feed Bray 1 and Bray 2, and "Bicarb P (ppm)" feeds Olsen.
		// "Excess Lime" feeds a class column and "Calcium Carb" a rating column. "Soluble Salts"
		// and "EC (Paste)" go to two separate EC columns. NO3-N, S and Cl each come in a ppm and
		// an lb/A form, each with its own column. Received Date, Reported Date, Producer, Field
		// ID, Saturation and all 30 "Rec #1" to "Rec #3" entries map to NotImported, so Sampled
		// Date is the only date imported.
		SetColumnHeaders(
		[
			new SoilTestFormatColumnHeader("Lab Number", SoilTestDBColumn.LabNumber),
			new SoilTestFormatColumnHeader("Sampled Date", SoilTestDBColumn.SamplingDate),
			new SoilTestFormatColumnHeader("Received Date", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Reported Date", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Producer", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Field ID", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Sample ID", SoilTestDBColumn.SampleName),
			new SoilTestFormatColumnHeader("Depth", SoilTestDBColumn.SampleDepth),
			new SoilTestFormatColumnHeader("pH", SoilTestDBColumn.pH_1to1Water_pH),
			new SoilTestFormatColumnHeader("Buffer pH", SoilTestDBColumn.pH_Buffer_pH),
			new SoilTestFormatColumnHeader("Soluble Salts", SoilTestDBColumn.EC_UNK_UNK),
			new SoilTestFormatColumnHeader("Excess Lime", SoilTestDBColumn.ExcessLime_UNK_Class),
			new SoilTestFormatColumnHeader("Calcium Carb", SoilTestDBColumn.ExcessLime_UNK_Rating),
			new SoilTestFormatColumnHeader("Organic Matter", SoilTestDBColumn.OM_UNK_Percent),
			new SoilTestFormatColumnHeader("NO3-N (ppm)", SoilTestDBColumn.NO3_UNK_ppm),
			new SoilTestFormatColumnHeader("NO3-N (lb/A)", SoilTestDBColumn.NO3_UNK_lbs),
			new SoilTestFormatColumnHeader("P (ppm)", SoilTestDBColumn.P_Mehlich3_ppm),
			new SoilTestFormatColumnHeader("K (ppm)", SoilTestDBColumn.K_UNK_ppm),
			new SoilTestFormatColumnHeader("S (ppm)", SoilTestDBColumn.S_UNK_ppm),
			new SoilTestFormatColumnHeader("S (lb/A)", SoilTestDBColumn.S_UNK_lbs),
			new SoilTestFormatColumnHeader("Ca (ppm)", SoilTestDBColumn.Ca_UNK_ppm),
			new SoilTestFormatColumnHeader("Mg (ppm)", SoilTestDBColumn.Mg_UNK_ppm),
			new SoilTestFormatColumnHeader("Na (ppm)", SoilTestDBColumn.Na_UNK_ppm),
			new SoilTestFormatColumnHeader("Zn (ppm)", SoilTestDBColumn.Zn_UNK_ppm),
			new SoilTestFormatColumnHeader("Fe (ppm)", SoilTestDBColumn.Fe_UNK_ppm),
			new SoilTestFormatColumnHeader("Mn (ppm)", SoilTestDBColumn.Mn_UNK_ppm),
			new SoilTestFormatColumnHeader("Cu (ppm)", SoilTestDBColumn.Cu_UNK_ppm),
			new SoilTestFormatColumnHeader("CEC", SoilTestDBColumn.CEC_UNK_meq),
			new SoilTestFormatColumnHeader("%H", SoilTestDBColumn.BaseSatH_UNK_Percent),
			new SoilTestFormatColumnHeader("%K", SoilTestDBColumn.BaseSatK_UNK_Percent),
			new SoilTestFormatColumnHeader("%Ca", SoilTestDBColumn.BaseSatCa_UNK_Percent),
			new SoilTestFormatColumnHeader("%Mg", SoilTestDBColumn.BaseSatMg_UNK_Percent),
			new SoilTestFormatColumnHeader("%Na", SoilTestDBColumn.BaseSatNa_UNK_Percent),
			new SoilTestFormatColumnHeader("Woodruff Buffer pH", SoilTestDBColumn.pH_Woodruff_pH),
			new SoilTestFormatColumnHeader("Bray P (ppm)", SoilTestDBColumn.P_Bray1_ppm),
			new SoilTestFormatColumnHeader("Bray P2 (ppm)", SoilTestDBColumn.P_Bray2_ppm),
			new SoilTestFormatColumnHeader("Bicarb P (ppm)", SoilTestDBColumn.P_Olsen_ppm),
			new SoilTestFormatColumnHeader("Boron (ppm)", SoilTestDBColumn.B_UNK_ppm),
			new SoilTestFormatColumnHeader("Aluminum (ppm)", SoilTestDBColumn.Al_UNK_ppm),
			new SoilTestFormatColumnHeader("Rec #1 Crop", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 Yield Goal", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 Yield Unit", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 Lime Rec", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 N", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 P2O5", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 K2O", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 Zn", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 S", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec#1 Mg", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Crop", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Yield Goal", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Yield Unit", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Lime Rec", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 N", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 P2O5", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 K2O", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Zn", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 S", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec#2 Mg", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Crop", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Yield Goal", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Yield Unit", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Lime Rec", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 N", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 P2O5", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 K2O", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Zn", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 S", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec#3 Mg", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("TKN  (ppm)", SoilTestDBColumn.TKN_Kjeldahl_ppm),
			new SoilTestFormatColumnHeader("EC (Paste)", SoilTestDBColumn.EC_SatPaste_UNK),
			new SoilTestFormatColumnHeader("SAR", SoilTestDBColumn.SAR_UNK_Ratio),
			new SoilTestFormatColumnHeader("Saturation", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Ammonium-N (ppm)", SoilTestDBColumn.NH4_UNK_ppm),
			new SoilTestFormatColumnHeader("Total N", SoilTestDBColumn.TotalN_UNK_ppm),
			new SoilTestFormatColumnHeader("Ca (Sat Paste) (ppm)", SoilTestDBColumn.Ca_UNK_Percent),
			new SoilTestFormatColumnHeader("Mg (Sat Paste) (ppm)", SoilTestDBColumn.MgSaturation_UNK_Percent),
			new SoilTestFormatColumnHeader("Na (Sat Paste) (ppm)", SoilTestDBColumn.NaSaturation_UNK_Percent),
			new SoilTestFormatColumnHeader("Cl (ppm)", SoilTestDBColumn.Cl_UNK_ppm),
			new SoilTestFormatColumnHeader("Cl (lbs/A)", SoilTestDBColumn.Cl_UNK_lbs)
		]);
	}
	#endregion
}


/// <summary>
/// Maps the 62-column ServiTech2 export. Every header it shares with SoilTestFormat_ServiTech feeds
/// the same database column there, and "Bray P2", written without "(ppm)", still feeds P_Bray2_ppm.
/// </summary>
public class SoilTestFormat_ServiTech2 : SoilTestFormat
{
	#region Private Properties
	#endregion

	#region Constructors
	/// <summary>
	/// As in the first layout, base construction runs before the label and flag below are assigned.
	/// </summary>
	public SoilTestFormat_ServiTech2()
	: base()
	{
		// Kept distinct from "ServiTech" so each of the two layouts has its own label.
		ImportType = "ServiTech2";
		// This is the only flag set here, as in the first layout; ContainsComments and
		// UnitsLineCount stay as SoilTestFormat leaves them.
		ExactNumberOfColumns = true;
		
		// Each recommendation block here has nine entries, with no Mg entry, so 27 NotImported
		// columns sit between Aluminum and the two final columns. "Sikora 2 Buffer pH" feeds a
		// column the first layout does not map. "Bray P2" moves from just after Bray P to the very
		// end. The trailing comma after the last entry is allowed in a collection expression and
		// adds no element.
		SetColumnHeaders(
		[
			new SoilTestFormatColumnHeader("Lab Number", SoilTestDBColumn.LabNumber),
			new SoilTestFormatColumnHeader("Producer", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Field ID", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Sample ID", SoilTestDBColumn.SampleName),
			new SoilTestFormatColumnHeader("Depth", SoilTestDBColumn.SampleDepth),
			new SoilTestFormatColumnHeader("pH", SoilTestDBColumn.pH_1to1Water_pH),
			new SoilTestFormatColumnHeader("Buffer pH", SoilTestDBColumn.pH_Buffer_pH),
			new SoilTestFormatColumnHeader("Soluble Salts", SoilTestDBColumn.EC_UNK_UNK),
			new SoilTestFormatColumnHeader("Organic Matter", SoilTestDBColumn.OM_UNK_Percent),
			new SoilTestFormatColumnHeader("NO3-N (ppm)", SoilTestDBColumn.NO3_UNK_ppm),
			new SoilTestFormatColumnHeader("NO3-N (lb/A)", SoilTestDBColumn.NO3_UNK_lbs),
			new SoilTestFormatColumnHeader("P (ppm)", SoilTestDBColumn.P_Mehlich3_ppm),
			new SoilTestFormatColumnHeader("K (ppm)", SoilTestDBColumn.K_UNK_ppm),
			new SoilTestFormatColumnHeader("S (ppm)", SoilTestDBColumn.S_UNK_ppm),
			new SoilTestFormatColumnHeader("S (lb/A)", SoilTestDBColumn.S_UNK_lbs),
			new SoilTestFormatColumnHeader("Ca (ppm)", SoilTestDBColumn.Ca_UNK_ppm),
			new SoilTestFormatColumnHeader("Mg (ppm)", SoilTestDBColumn.Mg_UNK_ppm),
			new SoilTestFormatColumnHeader("Na (ppm)", SoilTestDBColumn.Na_UNK_ppm),
			new SoilTestFormatColumnHeader("Zn (ppm)", SoilTestDBColumn.Zn_UNK_ppm),
			new SoilTestFormatColumnHeader("Fe (ppm)", SoilTestDBColumn.Fe_UNK_ppm),
			new SoilTestFormatColumnHeader("Mn (ppm)", SoilTestDBColumn.Mn_UNK_ppm),
			new SoilTestFormatColumnHeader("Cu (ppm)", SoilTestDBColumn.Cu_UNK_ppm),
			new SoilTestFormatColumnHeader("CEC", SoilTestDBColumn.CEC_UNK_meq),
			new SoilTestFormatColumnHeader("%H", SoilTestDBColumn.BaseSatH_UNK_Percent),
			new SoilTestFormatColumnHeader("%K", SoilTestDBColumn.BaseSatK_UNK_Percent),
			new SoilTestFormatColumnHeader("%Ca", SoilTestDBColumn.BaseSatCa_UNK_Percent),
			new SoilTestFormatColumnHeader("%Mg", SoilTestDBColumn.BaseSatMg_UNK_Percent),
			new SoilTestFormatColumnHeader("%Na", SoilTestDBColumn.BaseSatNa_UNK_Percent),
			new SoilTestFormatColumnHeader("Woodruff Buffer pH", SoilTestDBColumn.pH_Woodruff_pH),
			new SoilTestFormatColumnHeader("Bray P (ppm)", SoilTestDBColumn.P_Bray1_ppm),
			new SoilTestFormatColumnHeader("Bicarb P (ppm)", SoilTestDBColumn.P_Olsen_ppm),
			new SoilTestFormatColumnHeader("Boron (ppm)", SoilTestDBColumn.B_UNK_ppm),
			new SoilTestFormatColumnHeader("Aluminum (ppm)", SoilTestDBColumn.Al_UNK_ppm),
			new SoilTestFormatColumnHeader("Rec #1 Crop", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 Yield Goal", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 Yield Unit", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 Lime Rec", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 N", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 P2O5", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 K2O", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 Zn", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #1 S", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Crop", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Yield Goal", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Yield Unit", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Lime Rec", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 N", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 P2O5", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 K2O", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 Zn", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #2 S", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Crop", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Yield Goal", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Yield Unit", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Lime Rec", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 N", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 P2O5", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 K2O", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 Zn", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Rec #3 S", SoilTestDBColumn.NotImported),
			new SoilTestFormatColumnHeader("Sikora 2 Buffer pH", SoilTestDBColumn.pH_BufferSikora2_pH),
			new SoilTestFormatColumnHeader("Bray P2", SoilTestDBColumn.P_Bray2_ppm),
		]);
	}
	#endregion
}
