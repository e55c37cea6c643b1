/*
 * Defines how CSV exports in the NutriScan2 layout become soil test records: a fixed column list
 * maps each file column to a database column or marks it NotImported, and a unit table lists the
 * unit text each data line must carry. Before import, each line has bracketed and braced text
 * removed so commas inside it do not shift cells, and the total iron and aluminium values are
 * multiplied by 1000. IsUnitSetValid walks the data lines and rejects the file if any line's unit
 * cells differ from the table. Both the preprocessing and the unit check find a cell by its
 * header's position in ColumnHeaderList, so cells are expected in that list's order.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Supplies the NutriScan2 column layout, line preprocessing and unit validation to the
    /// SoilTestFormat base class.
    /// </summary>
    public class SoilTestFormat_NutriScan2 : SoilTestFormat
    {

        /// <summary>
        /// Keys are unit column headers from the constructor's list, and values are the exact text
        /// each data line must hold in that column, for example "ppm" under "Phosphorus
        /// (Olsen)_Unit". Only these columns are checked; the Unit columns of the Need group are
        /// not listed, so any text there passes.
        /// </summary>
        private readonly Dictionary<string, string> _expectedUnits = new()
        {
            {"Target Yield Unit", "bu/ac"},
            {"pH (water)_Unit", "pH Value"},
            {"Organic matter_Unit", "%"},
            {"Organic Carbon_Unit", "%"},
            {"Cation Exchange Capacity_Unit", "meq/100g"},
            {"EC_Unit", "mS/cm"},
            {"Nitrate_Unit", "lb/acre"},
            {"Potentially Mineralizable Nitrogen_Unit", "ppm"},
            {"Phosphorus (Olsen)_Unit", "ppm"},
            {"Phosphorus (Bray-1)_Unit", "ppm"},
            {"Potassium-(exch.)_Unit", "ppm"},
            {"Total Sulphur_Unit", "ppm"},
            {"Calcium (-exch.)_Unit", "ppm"},
            {"Magnesium (-exch.)_Unit", "ppm"},
            {"% K of CEC_Unit", "%"},
            {"% Mg of CEC_Unit", "%"},
            {"% Ca of CEC_Unit", "%"},
            {"K/Mg_Unit", "-"},
            {"Zinc (1M HCL)_Unit", "ppm"},
            {"Manganese (1M HCL)_Unit", "ppm"},
            {"Copper (1M HCL)_Unit", "ppm"},
            {"Boron (hot water)_Unit", "ppm"},
            {"Total Iron_Unit", "g/kg"},
            {"Total Aluminium_Unit", "g/kg"},
            {"Soil moisture_Unit", "%"},
        };
        /// <summary>
        /// Sets the format name, registers the preprocessing step and declares the column layout.
        /// </summary>
        public SoilTestFormat_NutriScan2()
        {
            ImportType = ImportType = "NutriScan2";

            // Assigning the delegate does not run PreProcess, so it can come before
            // SetColumnHeaders even though PreProcess reads ColumnHeaderList when it runs.
            PreProcessInput = PreProcess;

            // Each entry pairs a file column name with the database column it fills; NotImported
            // marks columns that are not mapped. Measured values come in groups of four (value,
            // _Unit, _Min, _Max), and only the value column is mapped. Order matters: PreProcess
            // and LineHasValidUnits use a header's index in this list as the cell index in a split
            // line, so inserting or moving an entry shifts every later cell.
            SetColumnHeaders(new SoilTestFormatColumnHeader[]
            {
                new("Order ID", SoilTestDBColumn.NotImported),
                new("Crop Name", SoilTestDBColumn.Crop),
                new("Crop Variety Name", SoilTestDBColumn.NotImported),
                new("Crop Class Name", SoilTestDBColumn.NotImported),
                new("Device Serial Number", SoilTestDBColumn.NotImported),
                new("Target Yield", SoilTestDBColumn.Yield_Target),
                new("Target Yield Unit", SoilTestDBColumn.NotImported),
                new("Tree Count", SoilTestDBColumn.NotImported),
                new("Scanner User Email", SoilTestDBColumn.NotImported),
                new("Client Name", SoilTestDBColumn.NotImported),
                new("Client Phone", SoilTestDBColumn.NotImported),
                new("Client Address", SoilTestDBColumn.NotImported),
                new("Client Email", SoilTestDBColumn.NotImported),
                new("Client Country", SoilTestDBColumn.NotImported),
                new("Client City", SoilTestDBColumn.NotImported),
                new("Order Latitude", SoilTestDBColumn.NotImported),
                new("Order Longitude", SoilTestDBColumn.NotImported),
                new("Field Latitude", SoilTestDBColumn.NotImported),
                new("Field Longitude", SoilTestDBColumn.NotImported),
                new("Field Country", SoilTestDBColumn.NotImported),
                new("Field Name", SoilTestDBColumn.NotImported),
                new("Field Description", SoilTestDBColumn.SampleName),
                new("Field Size", SoilTestDBColumn.NotImported),
                new("Field Size Unit", SoilTestDBColumn.NotImported),
                new("Order Type", SoilTestDBColumn.NotImported),
                new("App Name", SoilTestDBColumn.NotImported),
                new("Creation Date", SoilTestDBColumn.SamplingDate),
                new("Creation Year", SoilTestDBColumn.NotImported),
                new("QuestionAnswers", SoilTestDBColumn.NotImported),
                new("pH (water)", SoilTestDBColumn.pH_1to1Water_pH),
                new("pH (water)_Unit", SoilTestDBColumn.NotImported),
                new("pH (water)_Min", SoilTestDBColumn.NotImported),
                new("pH (water)_Max", SoilTestDBColumn.NotImported),
                new("Organic matter", SoilTestDBColumn.OM_UNK_Percent),
                new("Organic matter_Unit", SoilTestDBColumn.NotImported),
                new("Organic matter_Min", SoilTestDBColumn.NotImported),
                new("Organic matter_Max", SoilTestDBColumn.NotImported),
                new("Organic Carbon", SoilTestDBColumn.OrganicC_UNK_Percent),
                new("Organic Carbon_Unit", SoilTestDBColumn.NotImported),
                new("Organic Carbon_Min", SoilTestDBColumn.NotImported),
                new("Organic Carbon_Max", SoilTestDBColumn.NotImported),
                new("Cation Exchange Capacity", SoilTestDBColumn.CEC_UNK_meq),
                new("Cation Exchange Capacity_Unit", SoilTestDBColumn.NotImported),
                new("Cation Exchange Capacity_Min", SoilTestDBColumn.NotImported),
                new("Cation Exchange Capacity_Max", SoilTestDBColumn.NotImported),
                new("EC", SoilTestDBColumn.EC_UNK_UNK),
                new("EC_Unit", SoilTestDBColumn.NotImported),
                new("EC_Min", SoilTestDBColumn.NotImported),
                new("EC_Max", SoilTestDBColumn.NotImported),
                new("Nitrate", SoilTestDBColumn.NO3_UNK_lbs),
                new("Nitrate_Unit", SoilTestDBColumn.NotImported),
                new("Nitrate_Min", SoilTestDBColumn.NotImported),
                new("Nitrate_Max", SoilTestDBColumn.NotImported),
                new("Potentially Mineralizable Nitrogen", SoilTestDBColumn.EstNRelease_UNK_UNK),
                new("Potentially Mineralizable Nitrogen_Unit", SoilTestDBColumn.NotImported),
                new("Potentially Mineralizable Nitrogen_Min", SoilTestDBColumn.NotImported),
                new("Potentially Mineralizable Nitrogen_Max", SoilTestDBColumn.NotImported),
                new("Phosphorus (Olsen)", SoilTestDBColumn.P_Olsen_ppm),
                new("Phosphorus (Olsen)_Unit", SoilTestDBColumn.NotImported),
                new("Phosphorus (Olsen)_Min", SoilTestDBColumn.NotImported),
                new("Phosphorus (Olsen)_Max", SoilTestDBColumn.NotImported),
                new("Phosphorus (Bray-1)", SoilTestDBColumn.P_Bray1_ppm),
                new("Phosphorus (Bray-1)_Unit", SoilTestDBColumn.NotImported),
                new("Phosphorus (Bray-1)_Min", SoilTestDBColumn.NotImported),
                new("Phosphorus (Bray-1)_Max", SoilTestDBColumn.NotImported),
                new("Potassium-(exch.)", SoilTestDBColumn.K_UNK_ppm),
                new("Potassium-(exch.)_Unit", SoilTestDBColumn.NotImported),
                new("Potassium-(exch.)_Min", SoilTestDBColumn.NotImported),
                new("Potassium-(exch.)_Max", SoilTestDBColumn.NotImported),
                new("Total Sulphur", SoilTestDBColumn.S_UNK_ppm),
                new("Total Sulphur_Unit", SoilTestDBColumn.NotImported),
                new("Total Sulphur_Min", SoilTestDBColumn.NotImported),
                new("Total Sulphur_Max", SoilTestDBColumn.NotImported),
                new("Calcium (-exch.)", SoilTestDBColumn.Ca_UNK_ppm),
                new("Calcium (-exch.)_Unit", SoilTestDBColumn.NotImported),
                new("Calcium (-exch.)_Min", SoilTestDBColumn.NotImported),
                new("Calcium (-exch.)_Max", SoilTestDBColumn.NotImported),
                new("Magnesium (-exch.)", SoilTestDBColumn.Mg_UNK_ppm),
                new("Magnesium (-exch.)_Unit", SoilTestDBColumn.NotImported),
                new("Magnesium (-exch.)_Min", SoilTestDBColumn.NotImported),
                new("Magnesium (-exch.)_Max", SoilTestDBColumn.NotImported),
                new("% K of CEC", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new("% K of CEC_Unit", SoilTestDBColumn.NotImported),
                new("% K of CEC_Min", SoilTestDBColumn.NotImported),
                new("% K of CEC_Max", SoilTestDBColumn.NotImported),
                new("% Mg of CEC", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new("% Mg of CEC_Unit", SoilTestDBColumn.NotImported),
                new("% Mg of CEC_Min", SoilTestDBColumn.NotImported),
                new("% Mg of CEC_Max", SoilTestDBColumn.NotImported),
                new("% Ca of CEC", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new("% Ca of CEC_Unit", SoilTestDBColumn.NotImported),
                new("% Ca of CEC_Min", SoilTestDBColumn.NotImported),
                new("% Ca of CEC_Max", SoilTestDBColumn.NotImported),
                new("K/Mg", SoilTestDBColumn.KtoMg_UNK_Ratio),
                new("K/Mg_Unit", SoilTestDBColumn.NotImported),
                new("K/Mg_Min", SoilTestDBColumn.NotImported),
                new("K/Mg_Max", SoilTestDBColumn.NotImported),
                new("Zinc (1M HCL)", SoilTestDBColumn.Zn_UNK_ppm),
                new("Zinc (1M HCL)_Unit", SoilTestDBColumn.NotImported),
                new("Zinc (1M HCL)_Min", SoilTestDBColumn.NotImported),
                new("Zinc (1M HCL)_Max", SoilTestDBColumn.NotImported),
                new("Manganese (1M HCL)", SoilTestDBColumn.Mn_UNK_ppm),
                new("Manganese (1M HCL)_Unit", SoilTestDBColumn.NotImported),
                new("Manganese (1M HCL)_Min", SoilTestDBColumn.NotImported),
                new("Manganese (1M HCL)_Max", SoilTestDBColumn.NotImported),
                new("Copper (1M HCL)", SoilTestDBColumn.Cu_UNK_ppm),
                new("Copper (1M HCL)_Unit", SoilTestDBColumn.NotImported),
                new("Copper (1M HCL)_Min", SoilTestDBColumn.NotImported),
                new("Copper (1M HCL)_Max", SoilTestDBColumn.NotImported),
                new("Boron (hot water)", SoilTestDBColumn.B_UNK_ppm),
                new("Boron (hot water)_Unit", SoilTestDBColumn.NotImported),
                new("Boron (hot water)_Min", SoilTestDBColumn.NotImported),
                new("Boron (hot water)_Max", SoilTestDBColumn.NotImported),
                new("Total Iron", SoilTestDBColumn.TotalFe_UNK_ppm),
                new("Total Iron_Unit", SoilTestDBColumn.NotImported),
                new("Total Iron_Min", SoilTestDBColumn.NotImported),
                new("Total Iron_Max", SoilTestDBColumn.NotImported),
                new("Total Aluminium", SoilTestDBColumn.TotalAl_UNK_ppm),
                new("Total Aluminium_Unit", SoilTestDBColumn.NotImported),
                new("Total Aluminium_Min", SoilTestDBColumn.NotImported),
                new("Total Aluminium_Max", SoilTestDBColumn.NotImported),
                new("Soil moisture", SoilTestDBColumn.Moisture_UNK_Percent),
                new("Soil moisture_Unit", SoilTestDBColumn.NotImported),
                new("Soil moisture_Min", SoilTestDBColumn.NotImported),
                new("Soil moisture_Max", SoilTestDBColumn.NotImported),
                new("Nitrogen (N) Need", SoilTestDBColumn.NotImported),
                new("Nitrogen (N) Unit", SoilTestDBColumn.NotImported),
                new("Phosphorus (P2O5) Need", SoilTestDBColumn.NotImported),
                new("Phosphorus (P2O5) Unit", SoilTestDBColumn.NotImported),
                new("Potassium (K2O) Need", SoilTestDBColumn.NotImported),
                new("Potassium (K2O) Unit", SoilTestDBColumn.NotImported),
                new("Magnesium oxide (MgO) Need", SoilTestDBColumn.NotImported),
                new("Magnesium oxide (MgO) Unit", SoilTestDBColumn.NotImported),
                new("Calcium oxide (CaO) Need", SoilTestDBColumn.NotImported),
                new("Calcium oxide (CaO) Unit", SoilTestDBColumn.NotImported),
                new("Sulphur (S) Need", SoilTestDBColumn.NotImported),
                new("Sulphur (S) Unit", SoilTestDBColumn.NotImported),
                new("Zinc (Zn) Need", SoilTestDBColumn.NotImported),
                new("Zinc (Zn) Unit", SoilTestDBColumn.NotImported),
                new("Iron (Fe) Need", SoilTestDBColumn.NotImported),
                new("Iron (Fe) Unit", SoilTestDBColumn.NotImported),
                new("Copper (Cu) Need", SoilTestDBColumn.NotImported),
                new("Copper (Cu) Unit", SoilTestDBColumn.NotImported),
                new("Manganese (Mn) Need", SoilTestDBColumn.NotImported),
                new("Manganese (Mn) Unit", SoilTestDBColumn.NotImported),
                new("Boron (B) Need", SoilTestDBColumn.NotImported),
                new("Boron (B) Unit", SoilTestDBColumn.NotImported),
            });
        }
#nullable enable
        /// <summary>
        /// Returns a new list with one output line for each input line, in the same order, and
        /// leaves the input list unchanged. Header rows go through the same steps, but their "Total
        /// Iron" text does not parse as a number, so it stays as it is.
        /// </summary>
        private List<string> PreProcess(List<string> importFileLines)
        {
            var output = new List<string>();
            foreach (string line in importFileLines)
            {
                // Total iron and aluminium come in g/kg (see _expectedUnits) but fill ppm columns,
                // so their values are scaled by 1000 here.
                var cells = RemoveJsonObjects(line).Split(",");
                // Only the two value columns are scaled; their _Unit cells keep "g/kg", which is
                // the text _expectedUnits requires.
                foreach (var column in new[] { "Total Iron", "Total Aluminium" })
                {
                    var index = ColumnHeaderList.FindIndex(x => x.ColumnName == column);
                    // The bounds check skips lines too short to reach the column, and a blank or
                    // non-numeric cell fails TryParse and is left unchanged. Parsing uses the
                    // invariant culture, so the decimal separator must be "." whatever the device
                    // locale; NumberStyles.Float accepts a sign, an exponent and surrounding
                    // spaces but no thousands separators. Example: "2.5" gives 2.5 × 1000 = 2500.0
                    // and is written back as "2500.0".
                    if (index < cells.Length && decimal.TryParse(cells[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var gPerKg))
                        cells[index] = (gPerKg * 1000).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                // Rejoins with plain commas, so the cell order is kept while the stripped
                // bracketed text is absent from the output line.
                output.Add(string.Join(",", cells));
            }
            return output;
        }

        /// <summary>
        /// Both patterns are greedy and work on one line, so each removes everything from the first
        /// opening bracket to the last closing one, commas included. Example: "a,[1,2],b" becomes
        /// "a,,b", three cells instead of four. Square brackets are handled before braces, and a
        /// line with an opening bracket but no closing one is left unchanged by that pattern.
        /// </summary>
        private static string RemoveJsonObjects(string csv)
        {
            return Regex.Replace(Regex.Replace(csv, @"\[.*\]", ""), @"\{.*\}", "");
        }

        /// <summary>
        /// Checks each line from dataLineNumber to the end of the list and stops at the first line
        /// whose units differ; lines before dataLineNumber are not checked. If dataLineNumber is at
        /// or past the end, no line is checked and the result is true.
        /// </summary>
        public override bool IsUnitSetValid(List<string> fileLines, int dataLineNumber)
        {
            for (int i = dataLineNumber; i < fileLines.Count; i++)
            {
                var line = fileLines[i];
                if (!LineHasValidUnits(line))
                {
                    return false;
                }
            }
            return true;
        }
#nullable disable
        /// <summary>
        /// Returns false as soon as one expected unit doesn't match. A line shorter than the
        /// largest unit column index also returns false.
        /// </summary>
        private bool LineHasValidUnits(string line)
        {
            // Splits on every comma; quoted cells get no special handling.
            var lineParts = line.Split(",");
            foreach (string key in _expectedUnits.Keys)
            {
                // Finds the unit column's position by header name for each key, using the same
                // list order that PreProcess relies on.
                var unitIndex = this.ColumnHeaderList.FindIndex(x => x.ColumnName == key);
                // String inequality is ordinal, so the cell must match exactly, including case and
                // spaces. Example: a cell "ppm " under "Zinc (1M HCL)_Unit" fails here, which
                // makes IsUnitSetValid return false for the whole file.
                if (unitIndex >= lineParts.Length || lineParts[unitIndex] != _expectedUnits[key])
                {
                    return false;
                }
            }
            // Reached only when every listed unit column matched; columns not in _expectedUnits
            // have no effect on the result.
            return true;
        }
    }
}
