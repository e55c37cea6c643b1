/*
 * Describes one soil lab's export layout: an ordered list of column headers, each paired with the
 * database column it feeds or marked NotImported, plus a preprocessing step run over the raw text
 * lines. The preprocessing takes the first line as the header and appends a "Sample Depth" header
 * cell to it. When both "B Depth" and "E Depth" headers are present, it copies every later
 * non-blank row with a combined depth value appended at its end. That appended cell lines up with
 * the final "Sample Depth" entry in the header list, while the two source depth columns are
 * themselves NotImported. PreProcess calls AddSampleDepthHeader first because the split header it
 * returns supplies the column indexes that AddSampleDepthValues reads from each row, and each row
 * is split by SplitRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Format definition that declares no fields of its own; the constructor sets inherited members
    /// and supplies the private PreProcess delegate.
    /// </summary>
    public class SoilTestFormat_WardLaboratories : SoilTestFormat
    {
        /// <summary>
        /// All configuration happens here, so every instance gets the same import type name,
        /// preprocessing delegate and header list.
        /// </summary>
        public SoilTestFormat_WardLaboratories()
        {
            // Fixed name string for this layout, assigned once here.
            ImportType = "WardLaboratories";
            // Passes PreProcess as a delegate, so the depth column is added only when the
            // inherited PreProcessInput is invoked, not at construction. PreProcess reads no
            // instance fields and calls only static helpers, so it behaves the same whichever
            // instance supplies it.
            PreProcessInput = PreProcess;

            // Headers are listed in export order, each paired with a target column or NotImported.
            // Several header texts repeat, such as the Nitrogen Rec through Lime Rec group that
            // appears once per crop slot, and every repeated one is NotImported. The plain Mehlich
            // P-III column and the ICAP Mehlich 3 phosphorus column both import because they go to
            // separate targets, P_Mehlich3_ppm and P_Mehlich3_ppm__Duplicate. The last entry,
            // Sample Depth, is the cell PreProcess appends, which is why B Depth and E Depth are
            // NotImported: their values arrive combined through it.
            SetColumnHeaders(new[]
            {
                new SoilTestFormatColumnHeader("Kind Of Sample", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Lab No", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Cust No", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Name", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Company", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Address 1", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Address 2", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("City", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("State", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Zip", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Grower", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Field ID", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sample ID", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("Date Recd", SoilTestDBColumn.SamplingDate),
                new SoilTestFormatColumnHeader("Date Rept", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("B Depth", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("E Depth", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Past Crop", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("1:1 Soil pH", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("WDRF Buffer pH", SoilTestDBColumn.pH_Woodruff_pH),
                new SoilTestFormatColumnHeader("1:1 S Salts mmho/cm", SoilTestDBColumn.EC_UNK_UNK),
                new SoilTestFormatColumnHeader("Excess Lime", SoilTestDBColumn.ExcessLime_UNK_Rating),
                new SoilTestFormatColumnHeader("Texture No", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Organic Matter LOI %", SoilTestDBColumn.OM_UNK_Percent),
                new SoilTestFormatColumnHeader("Nitrate-N ppm N", SoilTestDBColumn.NO3_UNK_ppm),
                new SoilTestFormatColumnHeader("lbs N/A", SoilTestDBColumn.NO3_UNK_lbs),
                new SoilTestFormatColumnHeader("Bray P-1 ppm P", SoilTestDBColumn.P_Bray1_ppm),
                new SoilTestFormatColumnHeader("Olsen P ppm P", SoilTestDBColumn.P_Olsen_ppm),
                new SoilTestFormatColumnHeader("Potassium ppm K", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("Sulfate-S ppm S", SoilTestDBColumn.S_UNK_ppm),
                new SoilTestFormatColumnHeader("Zinc ppm Zn", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("Iron ppm Fe", SoilTestDBColumn.Fe_UNK_ppm),
                new SoilTestFormatColumnHeader("Manganese ppm Mn", SoilTestDBColumn.Mn_UNK_ppm),
                new SoilTestFormatColumnHeader("Copper ppm Cu", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("Calcium ppm Ca", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("Magnesium ppm Mg", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("Sodium ppm Na", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("Boron ppm B", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("CEC/Sum of Cations me/100g", SoilTestDBColumn.CEC_UNK_meq),
                new SoilTestFormatColumnHeader("%H Sat", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new SoilTestFormatColumnHeader("%K Sat", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("%Ca Sat", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("%Mg Sat", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("%Na Sat", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("2N KCl NO3-N ppm N", SoilTestDBColumn.NO3_KCl_ppm),
                new SoilTestFormatColumnHeader("KCl NH4-N ppm", SoilTestDBColumn.NH4_KCl_ppm),
                new SoilTestFormatColumnHeader("Aluminum ppm Al", SoilTestDBColumn.Al_UNK_ppm),
                new SoilTestFormatColumnHeader("Chloride ppm Cl", SoilTestDBColumn.Cl_UNK_ppm),
                new SoilTestFormatColumnHeader("Bray P-2 ppm P", SoilTestDBColumn.P_Bray2_ppm),
                new SoilTestFormatColumnHeader("Mehlich P-II ppm P", SoilTestDBColumn.P_Mehlich2_ppm),
                new SoilTestFormatColumnHeader("Mehlich P-III ppm P", SoilTestDBColumn.P_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Salt pH", SoilTestDBColumn.pH_CaCl2_pH),
                new SoilTestFormatColumnHeader("Salt Buffer pH", SoilTestDBColumn.pH_Buffer_pH),
                new SoilTestFormatColumnHeader("WB OM %", SoilTestDBColumn.OM_WalkleyBlack_Percent),
                new SoilTestFormatColumnHeader("Total N ppm", SoilTestDBColumn.TotalN_UNK_ppm),
                new SoilTestFormatColumnHeader("Soil Moisture %", SoilTestDBColumn.Moisture_UNK_Percent),
                new SoilTestFormatColumnHeader("Total P ppm", SoilTestDBColumn.TotalP_UNK_ppm),
                new SoilTestFormatColumnHeader("Total Zn ppm", SoilTestDBColumn.TotalZn_UNK_ppm),
                new SoilTestFormatColumnHeader("Nitrite-N ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("% Sand", SoilTestDBColumn.Sand_UNK_Percent),
                new SoilTestFormatColumnHeader("% Silt", SoilTestDBColumn.Silt_UNK_Percent),
                new SoilTestFormatColumnHeader("% Clay", SoilTestDBColumn.Clay_UNK_Percent),
                new SoilTestFormatColumnHeader("Texture", SoilTestDBColumn.Texture_UNK_Class),
                new SoilTestFormatColumnHeader("Paste % Sat", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Paste pH", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Paste EC mmho/cm", SoilTestDBColumn.EC_SatPaste_UNK),
                new SoilTestFormatColumnHeader("Paste HCO3 ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Paste Cl ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Paste Ca ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Paste Mg ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Paste Na ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Paste S ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Paste SAR", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Crop 1", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("YG 1", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Nitrogen Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("P2O5 Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("K2O Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sulfur Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Zinc Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Magnesium Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Iron Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Manganese Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Copper Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Boron Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Lime Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Crop 2", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("YG 2", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Nitrogen Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("P2O5 Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("K2O Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sulfur Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Zinc Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Magnesium Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Iron Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Manganese Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Copper Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Boron Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Lime Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Crop 3", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("YG 3", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Nitrogen Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("P2O5 Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("K2O Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sulfur Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Zinc Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Magnesium Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Iron Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Manganese Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Copper Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Boron Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Lime Rec", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Organic Carbon %", SoilTestDBColumn.OrganicC_UNK_Percent),
                new SoilTestFormatColumnHeader("Water Soluble K", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Carbon %", SoilTestDBColumn.TotalC_UNK_Percent),
                new SoilTestFormatColumnHeader("H2O NO3-N", SoilTestDBColumn.NO3_H2O_ppm),
                new SoilTestFormatColumnHeader("Total Dry Weight", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total S", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("PSNT N/A", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H2O Ca", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Paste CO3 ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Phosphorus M3 ICAP ppm P", SoilTestDBColumn.P_Mehlich3_ppm__Duplicate),
                new SoilTestFormatColumnHeader("Potassium M3 ICAP ppm K", SoilTestDBColumn.K_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Sulfur M3 ICAP ppm S", SoilTestDBColumn.S_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Zinc M3 ICAP ppm Zn", SoilTestDBColumn.Zn_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Iron M3 ICAP ppm Fe", SoilTestDBColumn.Fe_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Manganese M3 ICAP ppm Mn", SoilTestDBColumn.Mn_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Copper M3 ICAP ppm Cu", SoilTestDBColumn.Cu_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Calcium M3 ICAP ppm Ca", SoilTestDBColumn.Ca_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Magnesium M3 ICAP ppm Mg", SoilTestDBColumn.Mg_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Sodium M3 ICAP ppm Na", SoilTestDBColumn.Na_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Boron M3 ICAP ppm B", SoilTestDBColumn.B_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("1N KCl NO3-N ppm N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("KCl NH4-N ppm (Old)", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("2N KCl NO3-N ppm N (Old)", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("2N KCL NO3 Lbs-Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Ammonium Lbs-Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Aluminium M3 ICAP ppm Al", SoilTestDBColumn.Al_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Organic C H2O ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Organic N H2O ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Organic C:N H2O", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("PSNT ppm N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sikora pH", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sikora Buffer", SoilTestDBColumn.pH_BufferSikora2_pH),
                new SoilTestFormatColumnHeader("Bulk Density", SoilTestDBColumn.BulkDensity_UNK_gcm3),
                new SoilTestFormatColumnHeader("2:1 Soil pH", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("2:1 Soluble Salts", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("POX-C ppm C", SoilTestDBColumn.C_POXC_ppm),
                new SoilTestFormatColumnHeader("Aggregate Stability 1-2mm %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Aggregate Stability 1-2mm in bulk soil %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Available Water g H2O g-1 soil", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Available Water inch H2O inch-1 of soil", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Available Water inches H2O sample-1", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Field Capacity % (wt.)", SoilTestDBColumn.FieldCapacity_UNK_Percent),
                new SoilTestFormatColumnHeader("Permanent Wilting Point % (wt.", SoilTestDBColumn.WiltingPoint_UNK_Percent),
                new SoilTestFormatColumnHeader("Total K ppm K", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("SAR %K Sat", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total C Concentration %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total C lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total N Concentration %", SoilTestDBColumn.TotalN_UNK_Percent),
                new SoilTestFormatColumnHeader("Total N lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total C:N lbs/Acre Ratio", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total P Concentration %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total P lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total P2O5 Concentration %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total P2O5 lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total K Concentration %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total K lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total K2O Concentration %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total K2O lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Ca Concentration %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Ca lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Mg Concentration %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Mg lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total S Concentration %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total S lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Zn Concentration ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Zn lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Fe Concentration ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Fe lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Mn Concentration ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Mn lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Cu Concentration ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Cu lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total B Concentration ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total B lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Mo Concentration ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Mo lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Ni ppm Ni", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total As ppm As", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Cd ppm Cd", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Pb ppm Pb", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Rocks grams", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Roots grams", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Cr ppm Cr", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Co ppm Co", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Se ppm Se", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total Mo ppm Mo", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H2O NH4-N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sample Density g/cc", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Molybdenum Hot Water ppm Mo", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H2O P", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Texture By Feel", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Comprehensive Bulk Density", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A K", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("CO2 Soil Respiration", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Rock Volume cm3", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Rock Density g/cm3", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Ace Protein g/Kg", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Water Stable Aggregates (Mod)", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("KCL FIA Bromide ppm Br", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Cadmium DTPA ppm Cd", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Calcium by Displacement ppm Ca", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sodium by Displacement ppm Na", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Magnesium by Displacement ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Potassium by Displacement ppm", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("ESP %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Total N H2O ppm N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Nitrate-N ppm NO3-N", SoilTestDBColumn.NO3_H3A_ppm),
                new SoilTestFormatColumnHeader("H3A Ammonium-N ppm NH4-N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Phosphate-P ppm PO4-P", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Phosphorus ppm P", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Sulfur ppm S", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Zinc ppm Zn", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Iron ppm Fe", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Manganese ppm Mn", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Copper ppm Cu", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Calcium ppm Ca", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Magnesium ppm Mg", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Sodium ppm Na", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H3A Aluminum ppm Al", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Cobalt DTPA ppm Co", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Soil Health Score", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Ammonium Lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("NO3-N Lbs/Acre", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("N.A. me/100g", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Organic C : Organic N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Organic Nitrogen ppm N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Inorganic Nitrogen ppm N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Organic Phosphorus ppm P", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Microbially Active Carbon (%MA", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Organic Nitrogen Release ppm N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Organic Nitrogen Reserve ppm N", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Calcium Carbonate %", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sample Depth", SoilTestDBColumn.SampleDepth),
            });
        }

        /// <summary>
        /// Builds a new list rather than changing the input: the extended header comes first, then
        /// the data rows, but only if both depth headers are found. Example: header "Sample ID,B
        /// Depth,E Depth" and row "S1,0,6" become "Sample ID,B Depth,E Depth,Sample Depth" and
        /// "S1,0,6,0-6 in". An empty input list makes the First call in AddSampleDepthHeader throw
        /// InvalidOperationException.
        /// </summary>
        private List<string> PreProcess(List<string> importFileLines)
        {
            // Both helpers append to this one list in place; the header helper must run first so
            // the header ends up as the first line.
            var result = new List<string>();

            //
            //Add Sample Depth column to final result.
            //
            var ImportFileHeaderLine = AddSampleDepthHeader(importFileLines, result);

            //
            // Add Sample Depth column data
            //
            var topDeptHeaderIndex = Array.IndexOf(ImportFileHeaderLine, "B Depth");
            // Array.IndexOf compares whole strings with exact, case-sensitive equality, so a
            // header cell with surrounding spaces, different case or enclosing quotes gives -1 for
            // that column.
            var bottomDepthHeaderIndex = Array.IndexOf(ImportFileHeaderLine, "E Depth");

            // Processing stops if either depth header is missing; the result then holds only the
            // extended header line.
            if (topDeptHeaderIndex == -1 || bottomDepthHeaderIndex == -1)
            {
                // Returning here keeps the header with its added Sample Depth cell even though no
                // data row is copied.
                return result;
            }
            // The indexes come from a plain comma split of the header, while rows are split by
            // SplitRow, which skips commas inside quotes. The two splits agree for any header that
            // contains no quote characters.
            AddSampleDepthValues(importFileLines, topDeptHeaderIndex, bottomDepthHeaderIndex, result);

            // On this path the list holds the header plus one line per non-blank input row after
            // the first, in input order.
            return result;
        }

        /// <summary>
        /// Writes one rewritten line into result for each non-blank data row, and blank rows are
        /// dropped rather than copied. Both indexes are zero or more here, because PreProcess
        /// returns early when either lookup gives -1.
        /// </summary>
        private static void AddSampleDepthValues(List<string> importFileLines, int startDepthIndex, int endDepthIndex, List<string> result)
        {
            // The first line is treated as the header and is never copied as data. Every later
            // non-blank line is processed as a data row. The data rows therefore
            // appear in the result only when both depth columns were found.
            foreach (var row in importFileLines.Skip(1))
            {
                // IsNullOrWhiteSpace also skips rows made only of spaces or tabs, so none of them
                // turns into a line holding just a depth value.
                if (string.IsNullOrWhiteSpace(row))
                    continue;

                // The split is done on every comma outside double quotes, so the column positions
                // found from the header line are valid for a row only when that row splits into
                // the same layout.
                var columns = SplitRow(row);

                // The depth is read by position from the split row. A row with fewer fields than
                // the depth index gives an empty value.
                var startDepth = startDepthIndex < columns.Length ? columns[startDepthIndex] : string.Empty;
                var endDepth = endDepthIndex < columns.Length ? columns[endDepthIndex] : string.Empty;
                // Both values are used exactly as split, so any quotes or spaces in those cells
                // carry over, and the unit is always the literal " in". Example: "0" and "6" give
                // "0-6 in", and two missing values give "- in".
                var sampleDepth = $"{startDepth}-{endDepth} in";

                // Append yields a new sequence and leaves the split fields, quote marks included,
                // as they were, so the output row is the input row plus one more field.
                var addedDepth = columns.Append(sampleDepth);
                // Rejoining with commas restores the source text, because SplitRow removed only
                // the separating commas. Example: a,"b,c",d with a depth of 0-6 in becomes
                // a,"b,c",d,0-6 in.
                result.Add(string.Join(',', addedDepth));
            }
        }

        /// <summary>
        /// Splits on commas that lie outside double quotes and keeps every character of each field,
        /// quote marks included, so joining the fields with commas gives back the input. Example:
        /// a,"b,c",d splits into three fields: a, "b,c" and d.
        /// </summary>
        private static string[] SplitRow(string row)
        {
            var fields = new List<string>();
            // Flips on every quote character, so a doubled quote inside a quoted field flips twice
            // and leaves the state unchanged. An unmatched quote turns the rest of the row into
            // one field.
            var inQuotes = false;
            // Index where the current field begins; it moves to just past each separating comma.
            var start = 0;
            // Single left-to-right pass; a comma counts as a separator only while inQuotes is
            // false.
            for (var i = 0; i < row.Length; i++)
            {
                if (row[i] == '"')
                {
                    inQuotes = !inQuotes;
                }
                else if (row[i] == ',' && !inQuotes)
                {
                    // Takes the text between the field start and this comma, which is empty when
                    // two commas are adjacent.
                    fields.Add(row.Substring(start, i - start));
                    start = i + 1;
                }
            }
            // The text after the last separator is always added, so a row with n separating commas
            // yields n+1 fields. A trailing comma, as in "a,", yields a final empty field.
            fields.Add(row.Substring(start));
            // The field count depends on the row's own quoting and can differ from the header's
            // count; AddSampleDepthValues checks its indexes against the length before reading.
            return fields.ToArray();
        }

        /// <summary>
        /// Writes the header with "Sample Depth" appended as the first line of result. It returns
        /// the original header cells, whose positions PreProcess uses to find the depth columns.
        /// </summary>
        private static string[] AddSampleDepthHeader(List<string> importFileLines, List<string> result)
        {
            // A plain Split treats every comma as a separator and keeps quotes and surrounding
            // spaces in each cell. First throws InvalidOperationException when there are no lines.
            string[] ImportFileHeaderLine = importFileLines.First().Split(',');
            // The new header cell goes last, the same place where AddSampleDepthValues appends
            // each row's depth, so the header and data stay aligned.
            var appendedColumns = ImportFileHeaderLine.Append("Sample Depth");
            // Joined with plain commas, so the header cells are written back exactly as they were
            // split.
            result.Add(string.Join(',', appendedColumns));
            // Returns the array without the appended cell, so its length and indexes cover only
            // the original columns.
            return ImportFileHeaderLine;
        }
    }
}
