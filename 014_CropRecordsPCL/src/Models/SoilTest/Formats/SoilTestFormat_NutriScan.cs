/*
 * Sets up the import of a NutriScan CSV export. The constructor names the import type, registers
 * PreProcess as the PreProcessInput delegate, and pairs every expected header with a
 * SoilTestDBColumn. Most of those headers are paired with NotImported. When PreProcess is invoked,
 * it passes each line through RemoveJsonObjects. That method scans the line one character at a
 * time and drops any unquoted {...} or [...] block, including nested ones. The commas around a
 * dropped block stay in place, and lines keep their count and order.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Represents NutriScan CSV file
    /// </summary>
    public class SoilTestFormat_NutriScan : SoilTestFormat
    {
        /// <summary>
        /// The class holds no fields of its own, so all of its configuration lives in the
        /// base-class members set in this constructor.
        /// </summary>
        public SoilTestFormat_NutriScan()
        {
            ImportType = "NutriScan";
            // Stores the instance method PreProcess as a delegate. No line is changed here; the
            // JSON stripping only runs when the delegate is invoked.
            PreProcessInput = PreProcess;

            // Each entry pairs a header text with a SoilTestDBColumn. Every _Unit, _Min and _Max
            // companion header is paired with NotImported, and so is every client, device, order
            // and field-location header. So each measured value has a database target only through
            // its main column. Field Description, not Field Name, is the header paired with
            // SampleName, and Creation Date, not Creation Year, is paired with SamplingDate.
            SetColumnHeaders(new[]
            {
                new SoilTestFormatColumnHeader(@"Order ID", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Crop Name", SoilTestDBColumn.Crop),
                new SoilTestFormatColumnHeader(@"Device Serial Number", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Target Yield", SoilTestDBColumn.Yield_Target),	
                new SoilTestFormatColumnHeader(@"Target Yield Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Scanner User Email", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Client Name", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Client Phone", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Client Address", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Client Email", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Client Country", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Client City", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Order Latitude", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Order Longitude", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Field Latitude", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Field Longitude", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Field Country", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Field Name", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Field Description", SoilTestDBColumn.SampleName),	
                new SoilTestFormatColumnHeader(@"Field Size", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Field Size Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Order Type", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"App Name", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Creation Date", SoilTestDBColumn.SamplingDate),	
                new SoilTestFormatColumnHeader(@"Creation Year", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"ActualNeed", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"SoilCorrectionPlan", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"QuestionAnswers", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Soil Texture", SoilTestDBColumn.Texture_UNK_Class),	
                new SoilTestFormatColumnHeader(@"pH (water)", SoilTestDBColumn.pH_1to1Water_pH),	
                new SoilTestFormatColumnHeader(@"pH (water)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"pH (water)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"pH (water)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Organic matter", SoilTestDBColumn.OM_UNK_Percent),	
                new SoilTestFormatColumnHeader(@"Organic matter_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Organic matter_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Organic matter_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Organic Carbon", SoilTestDBColumn.OrganicC_UNK_Percent),	
                new SoilTestFormatColumnHeader(@"Organic Carbon_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Organic Carbon_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Organic Carbon_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Cation Exchange Capacity", SoilTestDBColumn.CEC_UNK_meq),	
                new SoilTestFormatColumnHeader(@"Cation Exchange Capacity_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Cation Exchange Capacity_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Cation Exchange Capacity_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"EC", SoilTestDBColumn.EC_UNK_UNK),	
                new SoilTestFormatColumnHeader(@"EC_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"EC_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"EC_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Nitrate", SoilTestDBColumn.NO3_UNK_lbs),	
                new SoilTestFormatColumnHeader(@"Nitrate_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Nitrate_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Nitrate_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Potentially Mineralizable Nitrogen", SoilTestDBColumn.EstNRelease_UNK_UNK),	
                new SoilTestFormatColumnHeader(@"Potentially Mineralizable Nitrogen_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Potentially Mineralizable Nitrogen_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Potentially Mineralizable Nitrogen_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Phosphorus (Olsen)", SoilTestDBColumn.P_Olsen_ppm),	
                new SoilTestFormatColumnHeader(@"Phosphorus (Olsen)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Phosphorus (Olsen)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Phosphorus (Olsen)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Phosphorus (Bray-1)", SoilTestDBColumn.P_Bray1_ppm),	
                new SoilTestFormatColumnHeader(@"Phosphorus (Bray-1)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Phosphorus (Bray-1)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Phosphorus (Bray-1)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Potassium-(exch.)", SoilTestDBColumn.K_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Potassium-(exch.)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Potassium-(exch.)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Potassium-(exch.)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Sulphur", SoilTestDBColumn.S_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Total Sulphur_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Sulphur_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Sulphur_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Calcium (-exch.)", SoilTestDBColumn.Ca_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Calcium (-exch.)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Calcium (-exch.)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Calcium (-exch.)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Magnesium (-exch.)", SoilTestDBColumn.Mg_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Magnesium (-exch.)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Magnesium (-exch.)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Magnesium (-exch.)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"% K of CEC", SoilTestDBColumn.BaseSatK_UNK_Percent),	
                new SoilTestFormatColumnHeader(@"% K of CEC_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"% K of CEC_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"% K of CEC_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"% Mg of CEC", SoilTestDBColumn.BaseSatMg_UNK_Percent),	
                new SoilTestFormatColumnHeader(@"% Mg of CEC_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"% Mg of CEC_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"% Mg of CEC_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"% Ca of CEC", SoilTestDBColumn.BaseSatCa_UNK_Percent),	
                new SoilTestFormatColumnHeader(@"% Ca of CEC_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"% Ca of CEC_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"% Ca of CEC_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"K/Mg", SoilTestDBColumn.KtoMg_UNK_Ratio),	
                new SoilTestFormatColumnHeader(@"K/Mg_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"K/Mg_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"K/Mg_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Zinc (1M HCL)", SoilTestDBColumn.Zn_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Zinc (1M HCL)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Zinc (1M HCL)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Zinc (1M HCL)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Manganese (1M HCL)", SoilTestDBColumn.Mn_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Manganese (1M HCL)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Manganese (1M HCL)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Manganese (1M HCL)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Copper (1M HCL)", SoilTestDBColumn.Cu_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Copper (1M HCL)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Copper (1M HCL)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Copper (1M HCL)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Boron (hot water)", SoilTestDBColumn.B_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Boron (hot water)_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Boron (hot water)_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Boron (hot water)_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Iron", SoilTestDBColumn.TotalFe_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Total Iron_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Iron_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Iron_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Aluminium", SoilTestDBColumn.TotalAl_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Total Aluminium_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Aluminium_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Aluminium_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Sodium", SoilTestDBColumn.TotalNa_UNK_ppm),	
                new SoilTestFormatColumnHeader(@"Total Sodium_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Sodium_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Total Sodium_Max", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Soil moisture", SoilTestDBColumn.Moisture_UNK_Percent),	
                new SoilTestFormatColumnHeader(@"Soil moisture_Unit", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Soil moisture_Min", SoilTestDBColumn.NotImported),	
                new SoilTestFormatColumnHeader(@"Soil moisture_Max", SoilTestDBColumn.NotImported)	
            });

        }

        /// <summary>
        /// Applies RemoveJsonObjects to every line and collects the results in a new list with the
        /// same length and order. The input list itself is not modified. An empty input gives an
        /// empty result. A null input throws as soon as the foreach starts.
        /// </summary>
        private List<string> PreProcess(List<string> importFileLines)
        {
            var newCsvLines = new List<string>();

            foreach (var line in importFileLines)
            {
                // RemoveJsonObjects starts its counters and quote state fresh on every call, so
                // nesting never carries over from one line to the next. A block is only removed
                // whole when it opens and closes on the same line.
                newCsvLines.Add(RemoveJsonObjects(line));
            }

            return newCsvLines;
        }

        /// <summary>
        /// Returns csv with every unquoted top-level JSON object or array removed, outer braces and
        /// brackets included. Worked example: 1,{"a":[2,3]},x becomes 1,,x. The '{' raises
        /// objectCounter to 1. Everything up to the matching '}' goes to objectContents, including
        /// the quotes, the colon, the inner array and its comma. The '}' then drops the counter to
        /// 0 and is discarded, and the following comma is written as usual. An empty string returns
        /// an empty string; a null string throws when the loop starts.
        /// </summary>
        private static string RemoveJsonObjects(string csv)
        {
            // Holds the characters that are kept; its text is the return value.
            var processedString = new System.Text.StringBuilder();
            // Collects the characters of the block currently being removed; nothing appended here
            // reaches processedString.
            var objectContents = new System.Text.StringBuilder();
            // objectCounter counts unclosed '{' and bracketCounter counts unclosed '['. They are
            // tracked separately, and a character belongs to a block while either is above zero.
            // That covers mixed nesting such as {[ ]} or [{ }].
            var objectCounter = 0;
            var bracketCounter = 0;
            var inQuotes = false; // Track if we're inside quotes

            // Single pass over the line. Each character is either appended to processedString,
            // appended to objectContents, or dropped outright.
            foreach (var c in csv)
            {
                // Track quote state to avoid treating quoted brackets as JSON
                if (c == '"')
                {
                    // A doubled quote "" inside a CSV field toggles twice, leaving the state
                    // unchanged. Quotes also toggle inside a block, so braces or brackets within
                    // JSON string values never alter the depth. The toggle happens before the
                    // bracket test, so a quote character is never itself counted as a bracket.
                    inQuotes = !inQuotes;
                }

                // Only check for brackets outside of quoted strings
                if (!inQuotes)
                {
                    if (c == '{')
                    {
                        // The buffer is only replaced when a new outermost block starts. A '{'
                        // nested inside an object or array keeps appending to the same buffer.
                        if (objectCounter == 0 && bracketCounter == 0) 
                            objectContents = new System.Text.StringBuilder();
                        
                        // Incremented after the reset test, so that test sees the depth from
                        // before this brace.
                        objectCounter++;
                    }
                    else if (c == '}')
                    {
                        // When this brings both counters to zero, the '}' falls through to the
                        // else branch below and is discarded.
                        objectCounter--;
                    }
                    else if (c == '[')
                    {
                        // Uses the same outermost-block test as for '{', so an array nested inside
                        // an object does not reset the buffer.
                        if (objectCounter == 0 && bracketCounter == 0) 
                            objectContents = new System.Text.StringBuilder();
                        
                        bracketCounter++;
                    }
                    else if (c == ']')
                    {
                        // Mirrors the '}' case: the ']' that closes an outermost array reaches the
                        // filter below and is discarded.
                        bracketCounter--;
                    }
                }

                // If we've found a json object, save the characters
                if (objectCounter > 0 || bracketCounter > 0)
                {
                    // The opening brace or bracket also lands here, because its counter was raised
                    // just above. This is how the whole block, from opener to last inner
                    // character, is kept out of processedString.
                    objectContents.Append(c);
                }
                else
                {
                    // By this point the closer that ended a block has already brought its counter
                    // back to zero, so the closer itself must be filtered here. A '}' or ']' is
                    // never written to processedString by this method.
                    if (c != ']' && c != '}')
                    {
                        processedString.Append(c);

                        // When an ordinary character is written after a block, the collected block
                        // text is cleared. So objectContents holds at most the block most recently
                        // removed.
                        if (objectContents.Length > 0)
                            objectContents.Clear();
                    }
                }
            }

            return processedString.ToString();
        }
    }
}
