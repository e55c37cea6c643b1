/*
 * Declares the Waypoint soil test CSV layout to the SoilTestFormat base. The constructor sets the
 * import type and passes one header-to-database-column pair for each column the format lists.
 * Sample ID, organic matter, units, nitrogen release, CEC, the pH readings, soluble salts,
 * nutrient results, nitrate and base saturations map to database columns. Grower, farm, report,
 * rating, extra element, crop and recommendation columns are all marked NotImported. Unlike the
 * Ward Laboratories V2 format, this one assigns no PreProcessInput, so it supplies no line
 * rewriting of its own.
 */
using System;
namespace CropRecordsPCL.Models.SoilTest.Formats;

/// <summary>
/// Adds no members beyond its constructor; everything this format contributes is the data set
/// there, so changing the layout means editing the header list.
/// </summary>
public class SoilTestFormat_Waypoint : SoilTestFormat
{
    /// <summary>
    /// Each pair links a header string, written exactly as it stands, to the SoilTestDBColumn it is
    /// mapped to. Several recommendation headers, such as "Lime  Recommendation2" and "Phosphorus
    /// Recommendation1", contain doubled spaces. Changing that spacing, or the case of any header,
    /// changes the header text the format declares, even for NotImported columns.
    /// </summary>
    public SoilTestFormat_Waypoint()
    {
        // A literal name for this format, held in the base's ImportType property; it is the only
        // value this class assigns there.
        ImportType = "Waypoint";
        // Headers are passed as separate arguments here, while the Ward Laboratories V2 format
        // passes a collection expression to SetColumnHeaders. Phosphorus goes to the Mehlich 3
        // column, Strong Bray P2 to Bray 2 and Bicarbonate P to Olsen. The potassium through boron
        // results go to columns named lbsOrPpm__CustomLogic, while nitrate goes to the ppm column
        // and pH to the 1:1 water column. Results Unit of Measure goes to TestUnits.
        SetColumnHeaders(
            new SoilTestFormatColumnHeader("Sample Id", SoilTestDBColumn.SampleName),
            new SoilTestFormatColumnHeader("Organic Matter", SoilTestDBColumn.OM_UNK_Percent),
            new SoilTestFormatColumnHeader("Results Unit of Measure", SoilTestDBColumn.TestUnits),
            new SoilTestFormatColumnHeader("Estimated Nitrogen Release", SoilTestDBColumn.EstNRelease_UNK_UNK),
            new SoilTestFormatColumnHeader("Cation Exchange Capacity", SoilTestDBColumn.CEC_UNK_meq),
            new SoilTestFormatColumnHeader("pH", SoilTestDBColumn.pH_1to1Water_pH),
            new SoilTestFormatColumnHeader("Buffer pH", SoilTestDBColumn.pH_Buffer_pH),
            new SoilTestFormatColumnHeader("Soluble Salts", SoilTestDBColumn.EC_UNK_UNK),
            new SoilTestFormatColumnHeader("Phosphorus", SoilTestDBColumn.P_Mehlich3_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Strong Bray P2", SoilTestDBColumn.P_Bray2_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Bicarbonate P", SoilTestDBColumn.P_Olsen_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Potassium", SoilTestDBColumn.K_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Calcium", SoilTestDBColumn.Ca_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Magnesium", SoilTestDBColumn.Mg_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Sulfur", SoilTestDBColumn.S_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Sodium", SoilTestDBColumn.Na_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Zinc", SoilTestDBColumn.Zn_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Manganese", SoilTestDBColumn.Mn_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Iron", SoilTestDBColumn.Fe_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Copper", SoilTestDBColumn.Cu_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Boron", SoilTestDBColumn.B_UNK_lbsOrPpm__CustomLogic),
            new SoilTestFormatColumnHeader("Nitrate Nitrogen (NO3-N)", SoilTestDBColumn.NO3_UNK_ppm),
            new SoilTestFormatColumnHeader("%K Saturation", SoilTestDBColumn.BaseSatK_UNK_Percent),
            new SoilTestFormatColumnHeader("%Mg Saturation", SoilTestDBColumn.BaseSatMg_UNK_Percent),
            new SoilTestFormatColumnHeader("%Ca Saturation", SoilTestDBColumn.BaseSatCa_UNK_Percent),
            new SoilTestFormatColumnHeader("%Na Saturation", SoilTestDBColumn.BaseSatNa_UNK_Percent),
            new SoilTestFormatColumnHeader("%H Saturation", SoilTestDBColumn.BaseSatH_UNK_Percent),
            new SoilTestFormatColumnHeader("Customer Number", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Grower Id", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Grower Name", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Grower Line2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Grower Line3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Grower Line4", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Farm Id", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Field Id", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Report Number", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Current Date", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Lab Number", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Organic Matter Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Cation Exchange Capacity Rate", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Ph Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Soluble Salts Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Phosphorus Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Strong Bray P2 Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Bicarbonate P Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Potassium Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Calcium Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Magnesium Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Sulfur Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Sodium Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Zinc Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Manganese Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Iron Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Copper Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Boron Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Nitrate Nitrogen (NO3-N) Rating", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Extra Element Name1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Extra Element Name2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Extra Result1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Extra Result2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Previous Crop Name1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Crop Name1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Crop Yield1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Yield Unit Of Measure", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Lime Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Nitrogen Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Phosphorus  Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Potassium Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Calcium Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Magnesium Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Sulfur Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Zinc Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Manganese Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Iron Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Copper Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Boron Recommendation1", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Previous Crop Name", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Crop Name2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Crop Yield2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Yield Unit of Measure2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Lime  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Nitrogen  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Phosphorus  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Potassium  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Calcium  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Magnesium  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Sulfur  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Zinc  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Manganese  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Iron  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Copper  Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Boron Recommendation2", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Previous Crop Name3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Crop Name3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Crop Yield3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Yield Unit of Measure3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Lime  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Nitrogen  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Phosphorus  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Potassium  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Calcium  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Magnesium  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Sulfur  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Zinc  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Manganese  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Iron  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Copper  Recommendation3", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Boron  Recommendation3", SoilTestDBColumn.NotImported)

        );
    }
}
