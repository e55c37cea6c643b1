/*
 * Turns soil-lab file rows into string properties on an ISoilTestProperties object, and normalises
 * the sample-depth text those rows carry. Column headers map a file column index to a
 * SoilTestDBColumn. SetNutrients and TrySetNutrients walk those headers, read each cell by index
 * and pass it to SetNutrient, a large switch that writes the value onto the matching property; for
 * a set of columns it halves the value when Test_Units is "lbs/A". TrySetNutrients also cleans
 * cells and stops at the first bad numeric value. The depth methods all go through
 * TryParseSoilTestSampleDepth and SplitSoilTestSampleDepth, and CreateFormattedSampleDepth writes
 * the "start-end unit" result.
 */
using CropRecordsPCL.Helper;
using Newtonsoft.Json;
using NLog;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Holds no per-call state; the only static data is the logger and the unit-variant table,
    /// which is built once when the type is first used.
    /// </summary>
    public static class SoilTestHelper
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Fixed shapefile name for SWAT sample grids, exposed as a constant so callers build or
        /// compare file names against one spelling.
        /// </summary>
        public const string StandardSwatGridsShapeFileName = "SWAT Samples.shp";

        /// <summary>
        /// Calls the header factory once and keys each DB column by its normalised header text, so
        /// "Lab_Number", "lab-number" and "LABNUMBER" all produce the key "labnumber".
        /// Dictionary.Add throws ArgumentException when two headers normalise to the same key, so a
        /// header set must not contain such near-duplicates.
        /// </summary>
        public static Dictionary<string, SoilTestDBColumn> GetHeadersDictionary(Func<SoilTestFormatColumnHeader[]> getHeaders)
        {
            Dictionary<string, SoilTestDBColumn> translationDict = new Dictionary<string, SoilTestDBColumn>();

            foreach (SoilTestFormatColumnHeader headers in getHeaders.Invoke())
            {
                // Example: a header named "Excess-Lime_Rating" is stored under "excesslimerating";
                // spaces are kept, so "Excess Lime" becomes "excess lime".
                translationDict.Add(GetInvariantColumnName(headers.ColumnName), headers.SoilTestDBColumn);
            }

            return translationDict;
        }

        /// <summary>
        /// Copies raw cells onto the soil test with no cleaning or numeric check, in header-list
        /// order. Each ColumnInFile must be a valid index into soilTestItems, or an
        /// IndexOutOfRangeException is thrown. Order matters: a TestUnits header must come before
        /// any unit-dependent column for the halving rule in SetNutrient to see it, and
        /// SampleDepthStart must come before SampleDepthEnd for the two to be joined.
        /// </summary>
        public static void SetNutrients(ISoilTestProperties soilTest, List<SoilTestFormatColumnHeader> columnHeaderList, string[] soilTestItems)
        {
            foreach (SoilTestFormatColumnHeader columnHeader in columnHeaderList)
            {
                // Reads the cell by the column position recorded in the header, not by the
                // header's position in the list.
                string columnValue = soilTestItems[columnHeader.ColumnInFile];

                SetNutrient(soilTest, columnHeader.SoilTestDBColumn, columnValue);
            }
        }

        /// <summary>
        /// Like SetNutrients, but first cleans each cell and validates numeric columns. It returns
        /// false at the first numeric column whose cleaned value is neither blank nor a number.
        /// Headers before that point have already been written to soilTest and are not rolled back,
        /// and headers after it are never applied. An empty header list returns true. A
        /// ColumnInFile past the end of soilTestItems throws ArgumentOutOfRangeException.
        /// </summary>
        public static bool TrySetNutrients(ISoilTestProperties soilTest, List<SoilTestFormatColumnHeader> columnHeaderList, List<string> soilTestItems)
        {
            // Starts true and can only turn false once, immediately before the loop exits.
            bool success = true;

            foreach (SoilTestFormatColumnHeader columnHeader in columnHeaderList)
            {
                string columnValue = soilTestItems[columnHeader.ColumnInFile];

                // logic to check the column value type
                bool valueParsedSuccessfully = false;
                // Local copies let the Excess Lime branch send a value to a different column and
                // skip the numeric check without changing the header object itself.
                SoilTestDBColumn soilTestDBColumn = columnHeader.SoilTestDBColumn;
                // Text columns (see IsColumnTypeNumeric) accept any value; every other column must
                // parse as a double or be blank.
                bool columnTypeIsNumeric = IsColumnTypeNumeric(columnHeader);

                // check if the value is trace
                if (IsTrace(columnValue))
                {
                    // A trace result such as "<0.5" is stored as "0", so it passes the numeric
                    // check and is written as zero, not as text.
                    columnValue = "0";
                }
                else if (columnValue == "\"\"")
                {
                    // A cell that is exactly two double-quote characters counts as empty; an empty
                    // value passes the check and clears the target property.
                    columnValue = string.Empty;
                }
                else if (columnHeader.ColumnName == "Excess Lime" && !IsNumericOrNullOrWhiteSpace(columnValue))
                {
                    // special case for excess lime
                    soilTestDBColumn = SoilTestDBColumn.ExcessLime_UNK_Class;
                    // Text such as "High" under a header named exactly "Excess Lime"
                    // (case-sensitive) goes to the ExcessLime_UNK_Class column, which SetNutrient
                    // writes to Excess_Lime_Rating. Numbers and blanks stay in the header's own
                    // configured column.
                    columnTypeIsNumeric = false;
                }

                // check if it is numeric or null or whitespace
                if (string.IsNullOrWhiteSpace(columnValue) || Double.TryParse(columnValue, out double parsedValue))
                {
                    // Double.TryParse with no culture argument uses the current culture, so a
                    // value like "1,5" may or may not pass depending on the machine's settings.
                    valueParsedSuccessfully = true;
                }

                // Only numeric columns can fail; text columns reach SetNutrient whatever their
                // content, e.g. "N/A" fails for a pH column but is kept for LabNumber.
                if (columnTypeIsNumeric && !valueParsedSuccessfully)
                {
                    success = false;
                    // Leaving here skips SetNutrient for this cell and for every later header.
                    break;
                }

                // Writes the cleaned value, so a trace cell arrives as "0" and a quoted-empty cell
                // as "".
                SetNutrient(soilTest, soilTestDBColumn, columnValue);
            }
            // Also true when every cell was blank, because blanks count as parsed.
            return success;
        }

        /// <summary>
        /// Used only to decide whether an Excess Lime cell is text; a blank cell counts as numeric,
        /// so blanks stay in the configured column rather than being sent to the class column.
        /// </summary>
        private static bool IsNumericOrNullOrWhiteSpace(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return true;
            }
            return Double.TryParse(value, out _);
        }

        /// <summary>
        /// Treats a value as a below-detection trace when it starts with '&lt;' and has no '&gt;'
        /// anywhere. Examples: "&lt;0.1" is a trace, "&lt;br&gt;" is not, and "0&lt;1" is not
        /// because '&lt;' is not first.
        /// </summary>
        private static bool IsTrace(string value)
        {
            bool isTrace = false;

            if(value.IndexOf("<") == 0 && value.IndexOf(">") == -1)
            {
                isTrace = true;
            }

            return isTrace;
        }


        /// <summary>
        /// Routes one cell value to one property by DB column; most cases copy the string verbatim.
        /// The "lbsOrPpm__CustomLogic" cases read Test_Units, so they depend on a TestUnits column
        /// having been applied earlier for the same row. Several DB columns share a target
        /// property, so whichever is applied last wins. Enum values with no case, plus NotImported
        /// and SampleName, change nothing.
        /// </summary>
        private static void SetNutrient(ISoilTestProperties soilTest, SoilTestDBColumn soilTestDBColumn, string columnValue)
        {
            switch (soilTestDBColumn)
            {
                case SoilTestDBColumn.LabNumber:
                    soilTest.LabNumber = columnValue;
                    break;
                case SoilTestDBColumn.OM_UNK_Percent:
                    soilTest.OMPercent = columnValue;
                    break;
                case SoilTestDBColumn.P_UNK_ppm:
                    soilTest.P = columnValue;
                    break;
                case SoilTestDBColumn.pH_1to1Water_pH:
                    soilTest.pH = columnValue;
                    break;
                case SoilTestDBColumn.pH_1To5Water_pH:
                    soilTest.pH_1To5Water = columnValue;
                    break;
                case SoilTestDBColumn.pH_Buffer_pH:
                    soilTest.pH_Buffer = columnValue;
                    break;
                case SoilTestDBColumn.NO3_UNK_lbs:
                    soilTest.NO3 = columnValue;
                    break;
                case SoilTestDBColumn.NO3_UNK_lbs__Subsoil:
                    soilTest.NO3SubSoil = columnValue;
                    break;
                case SoilTestDBColumn.K_UNK_ppm:
                    soilTest.K = columnValue;
                    break;
                case SoilTestDBColumn.K_UNK_lbsOrPpm__CustomLogic:
                    // When Test_Units is exactly "lbs/A" (case-sensitive), the value is parsed and
                    // halved: "120" becomes "60", and "45" becomes "22.5" (formatted in the
                    // current culture). Under any other units, including blank, the text is copied
                    // unchanged. If the value does not parse under "lbs/A", K keeps whatever it
                    // held before.
                    double valueLbSA = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if(double.TryParse(columnValue, out valueLbSA))
                        {
                            soilTest.K = (valueLbSA / 2).ToString();
                        }                       
                    }
                    else
                    {
                        soilTest.K = columnValue;
                    }
                    break;
                // Plain Cu column; copies as-is and shares the Cu property with the unit-dependent
                // case below.
                case SoilTestDBColumn.Cu_UNK_ppm:
                    soilTest.Cu = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to Cu.
                case SoilTestDBColumn.Cu_UNK_lbsOrPpm__CustomLogic:
                    double valueLbSA2 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA2))
                        {
                            soilTest.Cu = (valueLbSA2 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.Cu = columnValue;
                    }
                    break;
                case SoilTestDBColumn.B_UNK_ppm:
                    soilTest.B = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to B.
                case SoilTestDBColumn.B_UNK_lbsOrPpm__CustomLogic:
                    double valueLbSA3 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA3))
                        {
                            soilTest.B = (valueLbSA3 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.B = columnValue;
                    }
                    break;
                case SoilTestDBColumn.Mn_UNK_ppm:
                    soilTest.Mn = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to Mn.
                case SoilTestDBColumn.Mn_UNK_lbsOrPpm__CustomLogic:
                    double valueLbSA4 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA4))
                        {
                            soilTest.Mn = (valueLbSA4 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.Mn = columnValue;
                    }
                    break;
                case SoilTestDBColumn.Zn_UNK_ppm:
                    soilTest.Zn = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to Zn.
                case SoilTestDBColumn.Zn_UNK_lbsOrPpm__CustomLogic:
                    double valueLbSA5 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA5))
                        {
                            soilTest.Zn = (valueLbSA5 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.Zn = columnValue;
                    }
                    break;
                case SoilTestDBColumn.S_UNK_lbs:
                    soilTest.S = columnValue;
                    break;
                // Sulfur has no conversion; instead the units choose the target. With "lbs/A" the
                // value goes to S, and with anything else it goes to S_ppm, the same property the
                // plain S_UNK_ppm column writes.
                case SoilTestDBColumn.S_UNK_lbsOrPpm__CustomLogic:
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        soilTest.S = columnValue;
                    }
                    else
                    {
                        //otherwise the value is in ppm
                        soilTest.S_ppm = columnValue;
                    }
                    break;
                case SoilTestDBColumn.S_UNK_ppm__Subsoil:
                    soilTest.S_SubSoil_ppm = columnValue;
                    break;
                case SoilTestDBColumn.Cl_UNK_lbs:
                    soilTest.Cl = columnValue;
                    break;
                case SoilTestDBColumn.EC_UNK_UNK:
                    soilTest.Salinity = columnValue;
                    break;
                case SoilTestDBColumn.EC_UNK_UNK__Subsoil:
                    soilTest.SalinitySubSoil = columnValue;
                    break;
                case SoilTestDBColumn.Texture_UNK_Class:
                    soilTest.Texture = columnValue;
                    break;
                case SoilTestDBColumn.P_Olsen_ppm:
                    soilTest.P_Olsen = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to P_Olsen.
                case SoilTestDBColumn.P_Olsen_lbsOrPpm__CustomLogic:
                    double valueLbSA6 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA6))
                        {
                            soilTest.P_Olsen = (valueLbSA6 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.P_Olsen = columnValue;
                    }
                    break;
                // The ppm Mg column writes Magnesium_ppm; the unit-dependent Mg case below writes
                // the same property.
                case SoilTestDBColumn.Mg_UNK_ppm:
                    soilTest.Magnesium_ppm = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to Magnesium_ppm.
                case SoilTestDBColumn.Mg_UNK_lbsOrPpm__CustomLogic:
                    double valueLbSA7 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA7))
                        {
                            soilTest.Magnesium_ppm = (valueLbSA7 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.Magnesium_ppm = columnValue;
                    }
                    break;
                case SoilTestDBColumn.Ca_UNK_ppm:
                    soilTest.Calcium_ppm = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to Calcium_ppm.
                case SoilTestDBColumn.Ca_UNK_lbsOrPpm__CustomLogic:
                    double valueLbSA8 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA8))
                        {
                            soilTest.Calcium_ppm = (valueLbSA8 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.Calcium_ppm = columnValue;
                    }
                    break;
                case SoilTestDBColumn.Fe_UNK_ppm:
                    soilTest.Iron_ppm = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to Iron_ppm.
                case SoilTestDBColumn.Fe_UNK_lbsOrPpm__CustomLogic:
                    double valueLbSA9 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA9))
                        {
                            soilTest.Iron_ppm = (valueLbSA9 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.Iron_ppm = columnValue;
                    }
                    break;
                case SoilTestDBColumn.Na_UNK_ppm:
                    soilTest.Na_ppm = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to Na_ppm.
                case SoilTestDBColumn.Na_UNK_lbsOrPpm__CustomLogic:
                    double valueLbSA10 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA10))
                        {
                            soilTest.Na_ppm = (valueLbSA10 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.Na_ppm = columnValue;
                    }
                    break;
                case SoilTestDBColumn.BaseSatMg_UNK_Percent:
                    soilTest.Mg_Percent = columnValue;
                    break;
                case SoilTestDBColumn.BaseSatCa_UNK_Percent:
                    soilTest.Ca_Percent = columnValue;
                    break;
                case SoilTestDBColumn.BaseSatNa_UNK_Percent:
                    soilTest.Na_Percent = columnValue;
                    break;
                // Base-saturation percentages write the X_Percent properties; the separate
                // saturation columns further down write Ca_Sat, Mg_Sat and Na_Sat instead.
                case SoilTestDBColumn.BaseSatK_UNK_Percent:
                    soilTest.K_Percent = columnValue;
                    break;
                case SoilTestDBColumn.CEC_UNK_meq:
                    soilTest.CEC = columnValue;
                    break;
                case SoilTestDBColumn.P_Bray1_ppm:
                    soilTest.BrayP1_ppm = columnValue;
                    break;
                case SoilTestDBColumn.Al_UNK_ppm:
                    soilTest.Aluminum_ppm = columnValue;
                    break;
                case SoilTestDBColumn.Mo_UNK_ppm:
                    soilTest.Mo_ppm = columnValue;
                    break;
                case SoilTestDBColumn.PSaturation_UNK_Percent:
                    soilTest.P_SaturationPercent = columnValue;
                    break;
                case SoilTestDBColumn.BaseSatH_UNK_Percent:
                    soilTest.H_Percent = columnValue;
                    break;
                case SoilTestDBColumn.KtoMg_UNK_Ratio:
                    soilTest.KperMg = columnValue;
                    break;
                // The unqualified NO3 ppm column fills NO3_0_6, while NO3_UNK_lbs fills NO3; a lab
                // file can populate both.
                case SoilTestDBColumn.NO3_UNK_ppm:
                    soilTest.NO3_0_6 = columnValue;
                    break;
                case SoilTestDBColumn.NO3_UNK_ppm__6to24in:
                    soilTest.NO3_6_24 = columnValue;
                    break;
                case SoilTestDBColumn.TotalN_UNK_ppm:
                    soilTest.Total_N = columnValue;
                    break;
                case SoilTestDBColumn.VAST_UNK_ppm:
                    soilTest.VAST = columnValue;
                    break;
                case SoilTestDBColumn.SLAN_UNK_lbs:
                    soilTest.SLAN = columnValue;
                    break;
                // The Rating column writes ExcessLime, while the Class column (used for text
                // values by TrySetNutrients) writes Excess_Lime_Rating; the property names are
                // crossed relative to the enum names.
                case SoilTestDBColumn.ExcessLime_UNK_Rating:
                    soilTest.ExcessLime = columnValue;
                    break;
                case SoilTestDBColumn.pH_1to1Water_pH__Subsoil:
                    soilTest.PH_SubSoil = columnValue;
                    break;
                case SoilTestDBColumn.CO2_Solvita_ppm:
                    soilTest.Solvita = columnValue;
                    break;
                case SoilTestDBColumn.NO3_H2O_ppm:
                    soilTest.H2O_Nitrate = columnValue;
                    break;
                case SoilTestDBColumn.NH4_H2O_ppm:
                    soilTest.H2O_Ammoniacal = columnValue;
                    break;
                case SoilTestDBColumn.CtoN_UNK_Ratio:
                    soilTest.CN_Ratio = columnValue;
                    break;
                case SoilTestDBColumn.OrganicN_WEON_ppm:
                    soilTest.Organic_N_WEON = columnValue;
                    break;
                case SoilTestDBColumn.InorganicN_UNK_ppm:
                    soilTest.Inorganic_N = columnValue;
                    break;
                case SoilTestDBColumn.MacWEON_UNK_ppm:
                    soilTest.MacWEON = columnValue;
                    break;
                case SoilTestDBColumn.C_WEOC_ppm:
                    soilTest.WEOC = columnValue;
                    break;
                case SoilTestDBColumn.EstNRelease_UNK_UNK:
                    soilTest.Total_Est_N_Release = columnValue;
                    break;
                case SoilTestDBColumn.TotalP_H3A_ppm:
                    soilTest.Total_P_H3A = columnValue;
                    break;
                case SoilTestDBColumn.InorganicP_H3A_ppm:
                    soilTest.Inorganic_P_H3A = columnValue;
                    break;
                case SoilTestDBColumn.OrganicP_H3A_ppm:
                    soilTest.Organic_P_H3A = columnValue;
                    break;
                case SoilTestDBColumn.AvailableP2O5_UNK_lbs:
                    soilTest.Available_P2O5 = columnValue;
                    break;
                case SoilTestDBColumn.K_H3A_ppm:
                    soilTest.K_H3A = columnValue;
                    break;
                case SoilTestDBColumn.Ca_H3A_ppm:
                    soilTest.Ca_H3A = columnValue;
                    break;
                case SoilTestDBColumn.Ca_UNK_Percent:
                    soilTest.Ca_Sat = columnValue;
                    break;
                case SoilTestDBColumn.Fe_H3A_ppm:
                    soilTest.Fe_H3A = columnValue;
                    break;
                case SoilTestDBColumn.Al_H3A_ppm:
                    soilTest.Al_H3A = columnValue;
                    break;
                case SoilTestDBColumn.FeAlFactor_UNK_Index:
                    soilTest.Fe_and_Al_Factor = columnValue;
                    break;
                case SoilTestDBColumn.CropStage:
                    soilTest.CropStage = columnValue;
                    break;
                case SoilTestDBColumn.ZoneID:
                    soilTest.ZoneID = columnValue;
                    break;
                case SoilTestDBColumn.LayerID:
                    soilTest.LayerID = columnValue;
                    break;
                case SoilTestDBColumn.SampleID:
                    soilTest.SampleID = columnValue;
                    break;
                case SoilTestDBColumn.TestPackage:
                    soilTest.TestPackage = columnValue;
                    break;
                // Sets Test_Units, which every later unit-dependent case for this row reads; a
                // TestUnits cell applied after those columns has no effect on them.
                case SoilTestDBColumn.TestUnits:
                    soilTest.Test_Units = columnValue;
                    break;
                // SampleDepth and SampleDepthStart both write the same property; an end column can
                // then extend it.
                case SoilTestDBColumn.SampleDepth:
                    soilTest.SampleDepth = columnValue;
                    break;
                case SoilTestDBColumn.SampleDepthStart:
                    soilTest.SampleDepth = columnValue;
                    break;
                // Appends the end only if a start is already stored: start " 0 " and end " 6" give
                // "0-6". If the end arrives first or the start is blank, the end value is dropped.
                case SoilTestDBColumn.SampleDepthEnd:
                    if (!string.IsNullOrWhiteSpace(soilTest.SampleDepth))
                    {
                        soilTest.SampleDepth = soilTest.SampleDepth.Trim() + "-" + columnValue.Trim();
                    }
                    break;

                case SoilTestDBColumn.SoilTestImportID:
                    Guid soilTestImportID = Guid.Empty;
                    // Guid.TryParse sets its out value to Guid.Empty on failure, so an unparsable
                    // ID is stored as Guid.Empty rather than rejected.
                    Guid.TryParse(columnValue, out soilTestImportID);
                    soilTest.SoilTestImportID = soilTestImportID;
                    break;
                case SoilTestDBColumn.Clay_UNK_Percent:
                    soilTest.Clay_Percent = columnValue;
                    break;
                case SoilTestDBColumn.Acidity_KCl_meq:
                    soilTest.Exch_Acid_KCl = columnValue;
                    break;
                case SoilTestDBColumn.AciditySaturation_UNK_Percent:
                    soilTest.Acid_Sat = columnValue;
                    break;
                case SoilTestDBColumn.CatoMg_UNK_Ratio:
                    soilTest.Ca_Colon_Mg = columnValue;
                    break;
                case SoilTestDBColumn.CaMgtoK_UNK_Ratio:
                    soilTest.Ca_Plus_Mg_Over_K = columnValue;
                    break;
                case SoilTestDBColumn.MgtoK_UNK_Ratio:
                    soilTest.Mg_Colon_K = columnValue;
                    break;
                case SoilTestDBColumn.SValue_UNK_meq:
                    soilTest.S_Value = columnValue;
                    break;
                case SoilTestDBColumn.NatoK_UNK_Ratio:
                    soilTest.Na_Colon_K = columnValue;
                    break;
                case SoilTestDBColumn.BulkDensity_UNK_gcm3:
                    soilTest.Density = columnValue;
                    break;
                case SoilTestDBColumn.S_UNK_ppm:
                    soilTest.S_ppm = columnValue;
                    break;
                case SoilTestDBColumn.Cl_UNK_ppm:
                    soilTest.Cl_ppm = columnValue;
                    break;
                case SoilTestDBColumn.S_UNK_lbs__Subsoil:
                    soilTest.S_SubSoil_lb = columnValue;
                    break;
                case SoilTestDBColumn.Sand_UNK_Percent:
                    soilTest.Sand_Percent = columnValue;
                    break;
                case SoilTestDBColumn.Silt_UNK_Percent:
                    soilTest.Silt_Percent = columnValue;
                    break;
                case SoilTestDBColumn.Gravel_UNK_Percent:
                    soilTest.Gravel_Percent = columnValue;
                    break;
                // Percent-rated P goes to P_Percent_Rate, kept separate from the PSaturation
                // column, which writes P_SaturationPercent.
                case SoilTestDBColumn.P_UNK_Percent:
                    soilTest.P_Percent_Rate = columnValue;
                    break;
                // BaseSatAl writes Al_Percent, AlSaturation writes Al_Percent_Rate, and the
                // AlSaturation duplicate column further down writes Al_Sat_Percent: three separate
                // properties.
                case SoilTestDBColumn.BaseSatAl_UNK_Percent:
                    soilTest.Al_Percent = columnValue;
                    break;
                case SoilTestDBColumn.AlSaturation_UNK_Percent:
                    soilTest.Al_Percent_Rate = columnValue;
                    break;
                case SoilTestDBColumn.GFI_UNK_Index:
                    soilTest.Gfi = columnValue;
                    break;
                case SoilTestDBColumn.P_Kelowna_ppm:
                    soilTest.P_Kelowna = columnValue;
                    break;
                case SoilTestDBColumn.P_Mehlich3_ppm:
                    soilTest.P_Mehlich_3 = columnValue;
                    break;
                case SoilTestDBColumn.P_Mehlich2_ppm:
                    soilTest.P_Mehlich_2 = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to P_Mehlich_3; the
                // "__Duplicate" Mehlich-3 P column writes P_M3 instead.
                case SoilTestDBColumn.P_Mehlich3_lbsOrPpm__CustomLogic:
                    double valueLbSA12 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA12))
                        {
                            soilTest.P_Mehlich_3 = (valueLbSA12 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.P_Mehlich_3 = columnValue;
                    }
                    break;
                case SoilTestDBColumn.Co_UNK_ppm:
                    soilTest.Co = columnValue;
                    break;
                case SoilTestDBColumn.Cr_UNK_ppm:
                    soilTest.Cr = columnValue;
                    break;
                case SoilTestDBColumn.Ni_UNK_ppm:
                    soilTest.Ni = columnValue;
                    break;
                case SoilTestDBColumn.Pb_UNK_ppm:
                    soilTest.Pb = columnValue;
                    break;
                case SoilTestDBColumn.K_WaterExtract_ppm:
                    soilTest.WETK = columnValue;
                    break;
                case SoilTestDBColumn.P_Bray2_ppm:
                    soilTest.BrayP2_ppm = columnValue;
                    break;
                // Same "lbs/A" halving rule as the K case, applied to BrayP2_ppm.
                case SoilTestDBColumn.P_Bray2_lbsOrPpm__CustomLogic:
                    double valueLbSA13 = 0;
                    if (soilTest.Test_Units == "lbs/A")
                    {
                        if (double.TryParse(columnValue, out valueLbSA13))
                        {
                            soilTest.BrayP2_ppm = (valueLbSA13 / 2).ToString();
                        }
                    }
                    else
                    {
                        soilTest.BrayP2_ppm = columnValue;
                    }
                    break;
                case SoilTestDBColumn.Si_UNK_ppm:
                    soilTest.Silicon_Supplementary = columnValue;
                    break;
                case SoilTestDBColumn.Clay_MIR_Percent:
                    soilTest.Clay_MIR = columnValue;
                    break;
                case SoilTestDBColumn.OM_MIR_Percent:
                    soilTest.OM_MIR = columnValue;
                    break;
                case SoilTestDBColumn.N_Category:
                    soilTest.N_Category = columnValue;
                    break;
                case SoilTestDBColumn.N_Volatilization:
                    soilTest.N_Volatilization = columnValue;
                    break;
                case SoilTestDBColumn.ReserveK_UNK_ppm:
                    soilTest.Reserve_K = columnValue;
                    break;
                case SoilTestDBColumn.Yield_Target:
                    soilTest.Yield_Target = columnValue;
                    break;
                case SoilTestDBColumn.Crop:
                    soilTest.Crop = columnValue;
                    break;
                case SoilTestDBColumn.Recommended_N:
                    soilTest.Recommended_N = columnValue;
                    break;
                case SoilTestDBColumn.Recommended_P:
                    soilTest.Recommended_P = columnValue;
                    break;
                case SoilTestDBColumn.Recommended_K:
                    soilTest.Recommended_K = columnValue;
                    break;
                case SoilTestDBColumn.Recommended_Lime:
                    soilTest.Recommended_Lime = columnValue;
                    break;
                case SoilTestDBColumn.Recommended_Lime_Type:
                    soilTest.Recommended_Lime_Type = columnValue;
                    break;
                case SoilTestDBColumn.Recommended_Zn:
                    soilTest.Recommended_Zn = columnValue;
                    break;
                case SoilTestDBColumn.Recommended_S:
                    soilTest.Recommended_S = columnValue;
                    break;
                case SoilTestDBColumn.SamplingDate:
                    soilTest.Sampling_Date = columnValue;
                    break;
                case SoilTestDBColumn.pH_CaCl2_pH:
                    soilTest.PH_CaCl2 = columnValue;
                    break;
                case SoilTestDBColumn.OrganicC_UNK_Percent:
                    soilTest.Organic_Carbon = columnValue;
                    break;
                case SoilTestDBColumn.OM_WalkleyBlack_Percent:
                    soilTest.WalkleyBlackOrganicMatter_Percent = columnValue;
                    break;
                case SoilTestDBColumn.Texture2_UNK_Class:
                    soilTest.Texture2 = columnValue;
                    break;
                case SoilTestDBColumn.NH4_UNK_ppm:
                    soilTest.NH4 = columnValue;
                    break;
                case SoilTestDBColumn.P_Colwell_ppm:
                    soilTest.P_Colwell = columnValue;
                    break;
                case SoilTestDBColumn.PBI_UNK_Index:
                    soilTest.PBI_PCol = columnValue;
                    break;
                case SoilTestDBColumn.Ca_UNK_cmol:
                    soilTest.Ca_cmol = columnValue;
                    break;
                case SoilTestDBColumn.Mg_UNK_cmol:
                    soilTest.Mg_cmol = columnValue;
                    break;
                case SoilTestDBColumn.K_UNK_cmol:
                    soilTest.K_cmol = columnValue;
                    break;
                case SoilTestDBColumn.Na_UNK_cmol:
                    soilTest.Na_cmol = columnValue;
                    break;
                case SoilTestDBColumn.GTRI_UNK_Index:
                    soilTest.GTRI = columnValue;
                    break;
                case SoilTestDBColumn.ECR_UNK_Index:
                    soilTest.ECR = columnValue;
                    break;
                case SoilTestDBColumn.Acidity_UNK_meq:
                    soilTest.Exchangeable_Acidity = columnValue;
                    break;
                case SoilTestDBColumn.ExchangeableAl_UNK_cmol:
                    soilTest.Exchangeable_Al = columnValue;
                    break;
                case SoilTestDBColumn.ExchangeableH_UNK_cmol:
                    soilTest.Exchangeable_H = columnValue;
                    break;
                case SoilTestDBColumn.ECe_UNK_meq:
                    soilTest.ECE = columnValue;
                    break;
                case SoilTestDBColumn.TDS_UNK_ppm:
                    soilTest.TDS = columnValue;
                    break;
                case SoilTestDBColumn.Mn_UNK_Index:
                    soilTest.Mn_Index = columnValue;
                    break;
                case SoilTestDBColumn.Zn_UNK_Index:
                    soilTest.Zn_Index = columnValue;
                    break;
                case SoilTestDBColumn.TKN_Kjeldahl_ppm:
                    soilTest.TKN = columnValue;
                    break;
                case SoilTestDBColumn.SAR_UNK_Ratio:
                    soilTest.SAR = columnValue;
                    break;
                case SoilTestDBColumn.MgSaturation_UNK_Percent:
                    soilTest.Mg_Sat = columnValue;
                    break;
                case SoilTestDBColumn.NaSaturation_UNK_Percent:
                    soilTest.Na_Sat = columnValue;
                    break;
                // Target of the Excess Lime redirect in TrySetNutrients; listed as a text column
                // in IsColumnTypeNumeric.
                case SoilTestDBColumn.ExcessLime_UNK_Class:
                    soilTest.Excess_Lime_Rating = columnValue;
                    break;
                case SoilTestDBColumn.pH_Woodruff_pH:
                    soilTest.PH_Woodruff_Buffer = columnValue;
                    break;
                case SoilTestDBColumn.EC_SatPaste_UNK:
                    soilTest.EC_Sat_Paste = columnValue;
                    break;
                case SoilTestDBColumn.NO3_KCl_ppm:
                    soilTest.KCL_Nitrate = columnValue;
                    break;
                case SoilTestDBColumn.NH4_KCl_ppm:
                    soilTest.KCL_Ammoniacal = columnValue;
                    break;
                case SoilTestDBColumn.Mg_H3A_ppm:
                    soilTest.Mg_H3A = columnValue;
                    break;
                case SoilTestDBColumn.Moisture_UNK_Percent:
                    soilTest.SoilMoisture_Percent = columnValue;
                    break;
                case SoilTestDBColumn.TotalP_UNK_ppm:
                    soilTest.Total_P_ppm = columnValue;
                    break;
                case SoilTestDBColumn.TotalZn_UNK_ppm:
                    soilTest.Total_Zn_ppm = columnValue;
                    break;
                case SoilTestDBColumn.TotalC_UNK_Percent:
                    soilTest.Total_C_Percent = columnValue;
                    break;
                case SoilTestDBColumn.WiltingPoint_UNK_Percent:
                    soilTest.PermanentWiltingPoint_Percent = columnValue;
                    break;
                case SoilTestDBColumn.TotalN_UNK_Percent:
                    soilTest.Total_N_Percent = columnValue;
                    break;
                case SoilTestDBColumn.NO3_H3A_ppm:
                    soilTest.H3A_Nitrate_ppm = columnValue;
                    break;
                case SoilTestDBColumn.C_POXC_ppm:
                    soilTest.POX_C_ppm = columnValue;
                    break;
                // Writes P_M3, a property separate from P_Mehlich_3, so the two Mehlich-3 P
                // columns never overwrite each other.
                case SoilTestDBColumn.P_Mehlich3_ppm__Duplicate:
                    soilTest.P_M3 = columnValue;
                    break;
                case SoilTestDBColumn.S_Mehlich3_ppm:
                    soilTest.S_M3 = columnValue;
                    break;
                case SoilTestDBColumn.Al_Mehlich3_ppm:
                    soilTest.Al_M3 = columnValue;
                    break;
                case SoilTestDBColumn.B_Mehlich3_ppm:
                    soilTest.B_M3 = columnValue;
                    break;
                case SoilTestDBColumn.Ca_Mehlich3_ppm:
                    soilTest.Ca_M3 = columnValue;
                    break;
                case SoilTestDBColumn.Ca_UNK_meq:
                    soilTest.Ca_MEQ = columnValue;
                    break;
                case SoilTestDBColumn.Cl_UNK_lbs__Subsoil:
                    soilTest.Cl_SubSoil = columnValue;
                    break;
                case SoilTestDBColumn.Cu_Mehlich3_ppm:
                    soilTest.Cu_M3 = columnValue;
                    break;
                case SoilTestDBColumn.ExcessLime_UNK_RatingSubsoil:
                    soilTest.ExcessLime_SubSoil = columnValue;
                    break;
                case SoilTestDBColumn.Fe_Mehlich3_ppm:
                    soilTest.Fe_M3 = columnValue;
                    break;
                case SoilTestDBColumn.FieldCapacity_UNK_Percent:
                    soilTest.Field_Capacity = columnValue;
                    break;
                case SoilTestDBColumn.H_UNK_meq:
                    soilTest.H_MEQ = columnValue;
                    break;
                case SoilTestDBColumn.NH4_H2O_ppm__Subsoil:
                    soilTest.H2O_Ammoniacal_SubSoil = columnValue;
                    break;
                case SoilTestDBColumn.NH4_H2O_ppm__Depth3:
                    soilTest.H2O_Ammoniacal_d3 = columnValue;
                    break;
                case SoilTestDBColumn.P_Mehlich3ICP_ppm:
                    soilTest.IcP_P_M3 = columnValue;
                    break;
                case SoilTestDBColumn.K_Mehlich3_ppm:
                    soilTest.K_M3 = columnValue;
                    break;
                case SoilTestDBColumn.K_UNK_meq:
                    soilTest.K_MEQ = columnValue;
                    break;
                case SoilTestDBColumn.Mg_Mehlich3_ppm:
                    soilTest.Mg_M3 = columnValue;
                    break;
                case SoilTestDBColumn.Mg_UNK_meq:
                    soilTest.Mg_MEQ = columnValue;
                    break;
                case SoilTestDBColumn.Mn_Mehlich3_ppm:
                    soilTest.Mn_M3 = columnValue;
                    break;
                case SoilTestDBColumn.MineralizableN_UNK_ppm:
                    soilTest.N_Mineralizable = columnValue;
                    break;
                case SoilTestDBColumn.Na_H3A_ppm:
                    soilTest.Na_H3A = columnValue;
                    break;
                case SoilTestDBColumn.Na_Mehlich3_ppm:
                    soilTest.Na_M3 = columnValue;
                    break;
                case SoilTestDBColumn.Na_UNK_meq:
                    soilTest.Na_MEQ = columnValue;
                    break;
                case SoilTestDBColumn.NO3_UNK_ppm__0to24in:
                    soilTest.NO3_0_24in = columnValue;
                    break;
                case SoilTestDBColumn.NO3_UNK_ppm__24inBelow:
                    soilTest.NO3_24in_below = columnValue;
                    break;
                case SoilTestDBColumn.NO3_UNK_ppm__Depth3:
                    soilTest.NO3_d3 = columnValue;
                    break;
                case SoilTestDBColumn.NO3_UNK_ppm__Depth4:
                    soilTest.NO3_d4 = columnValue;
                    break;
                case SoilTestDBColumn.S_H3A_ppm:
                    soilTest.S_H3A = columnValue;
                    break;
                case SoilTestDBColumn.Zn_Mehlich3_ppm:
                    soilTest.Zn_M3 = columnValue;
                    break;
                case SoilTestDBColumn.pH_BufferSikora2_pH:
                    soilTest.PH_Buffer_Sikora_2 = columnValue;
                    break;
                case SoilTestDBColumn.pH_KCl_pH:
                    soilTest.pH_KCL = columnValue;
                    break;
                case SoilTestDBColumn.TValue_UNK_meq:
                    soilTest.T_Value = columnValue;
                    break;
                case SoilTestDBColumn.AlSaturation_UNK_Percent__Duplicate:
                    soilTest.Al_Sat_Percent = columnValue;
                    break;
                case SoilTestDBColumn.Al_UNK_cmol:
                    soilTest.Al_cmol = columnValue;
                    break;
                case SoilTestDBColumn.S_KCL_ppm:
                    soilTest.S_KCL_ppm = columnValue;
                    break;
                case SoilTestDBColumn.S_MCP_ppm:
                    soilTest.S_MCP_ppm = columnValue;
                    break;
                case SoilTestDBColumn.CaCO3_UNK_Percent:
                    soilTest.Carbonate_Percent = columnValue;
                    break;
                case SoilTestDBColumn.PEnvRisk_UNK_Index:
                    soilTest.P_Environmental_Risk_Index = columnValue;
                    break;
                // The second GTRI column writes Grass_Tetany_Risk_Index, while the first writes
                // GTRI.
                case SoilTestDBColumn.GTRI_UNK_Index__2:
                    soilTest.Grass_Tetany_Risk_Index = columnValue;
                    break;
                case SoilTestDBColumn.Color_UNK_Munsell:
                    soilTest.SoilColour = columnValue;
                    break;
                case SoilTestDBColumn.K_Colwell_ppm:
                    soilTest.K_Colwell = columnValue;
                    break;
                case SoilTestDBColumn.Ca_SatPaste_meq:
                    soilTest.Ca_MEQ_SatPaste = columnValue;
                    break;
                case SoilTestDBColumn.K_SatPaste_meq:
                    soilTest.K_MEQ_SatPaste = columnValue;
                    break;
                case SoilTestDBColumn.Mg_SatPaste_meq:
                    soilTest.Mg_MEQ_SatPaste = columnValue;
                    break;
                case SoilTestDBColumn.Na_SatPaste_meq:
                    soilTest.Na_MEQ_SatPaste = columnValue;
                    break;
                case SoilTestDBColumn.TotalFe_UNK_ppm:
                    soilTest.Total_Iron = columnValue;
                    break;
                case SoilTestDBColumn.TotalAl_UNK_ppm:
                    soilTest.Total_Aluminum = columnValue;
                    break;
                case SoilTestDBColumn.TotalNa_UNK_ppm:
                    soilTest.Total_Sodium = columnValue;
                    break;
                case SoilTestDBColumn.CapHCorrected_NH4OAc_ppm:
                    soilTest.Calcium_pH_Corrected_ppm = columnValue;
                    break;
                case SoilTestDBColumn.CECpHCorrected_UNK_meq:
                    soilTest.CEC_pH_Corrected = columnValue;
                    break;
                case SoilTestDBColumn.BaseSat_UNK_Percent:
                    soilTest.BaseSaturation = columnValue;
                    break;
                case SoilTestDBColumn.BaseSatpHCorrected_UNK_Percent:
                    soilTest.BaseSaturation_pH_Corrected = columnValue;
                    break;
                case SoilTestDBColumn.P_BSES_ppm:
                    soilTest.P_BSES = columnValue;
                    break;
                case SoilTestDBColumn.Si_BSES_ppm:
                    soilTest.Si_BSES = columnValue;
                    break;
                // These columns and any enum value without a case are deliberately ignored here.
                case SoilTestDBColumn.NotImported:
                case SoilTestDBColumn.SampleName:
                default:
                    break;
            }
        }


        /// <summary>
        /// Lists the DB columns that hold text; every other value, including any enum member not
        /// named here, is treated as numeric. TrySetNutrients therefore rejects non-numeric text
        /// for it. Recommended_N, _P, _K and _Lime count as numeric, while Recommended_Zn, _S and
        /// _Lime_Type count as text.
        /// </summary>
        static bool IsColumnTypeNumeric(SoilTestFormatColumnHeader columnHeader)
        {
            bool isColumnHeaderNumeric;

            switch (columnHeader.SoilTestDBColumn)
            {
                //these are the non-numeric types
                case SoilTestDBColumn.NotImported:
                case SoilTestDBColumn.SampleName:
                case SoilTestDBColumn.LabNumber:
                case SoilTestDBColumn.Texture_UNK_Class:
                case SoilTestDBColumn.Texture2_UNK_Class:
                case SoilTestDBColumn.Color_UNK_Munsell:
                case SoilTestDBColumn.ExcessLime_UNK_Class:
                case SoilTestDBColumn.Crop:
                case SoilTestDBColumn.Recommended_Lime_Type:
                case SoilTestDBColumn.Recommended_Zn:
                case SoilTestDBColumn.Recommended_S:
                case SoilTestDBColumn.CropStage:
                case SoilTestDBColumn.ZoneID:
                case SoilTestDBColumn.LayerID:
                case SoilTestDBColumn.SampleID:
                case SoilTestDBColumn.TestPackage:
                case SoilTestDBColumn.SoilTestImportID:
                case SoilTestDBColumn.TestUnits:
                case SoilTestDBColumn.SampleDepth:
                case SoilTestDBColumn.SampleDepthStart:
                case SoilTestDBColumn.SampleDepthEnd:
                case SoilTestDBColumn.SamplingDate:
                    // Dates, IDs, depths and units are free text, so values such as "0-6 in" or a
                    // date string pass without parsing.
                    isColumnHeaderNumeric = false;
                    break;
                default:
                    // Numeric by default: a new enum member must be added to the list above if its
                    // values are text, or TrySetNutrients will fail on them.
                    isColumnHeaderNumeric = true;
                    break;
            }

            return isColumnHeaderNumeric;
        }

        /// <summary>
        /// Builds a row in memory: the value is appended and a header pointing at its index is
        /// appended, keeping the two lists aligned for SetNutrients or TrySetNutrients. Both lists
        /// must only be grown through this method for the indexes to stay correct.
        /// </summary>
        public static void AddResult(SoilTestDBColumn translation, string element, string value, List<SoilTestFormatColumnHeader> columnHeaders, List<string> columnValues)
        {
            columnValues.Add(value);

            // Index is taken after the Add: if columnValues held 3 items, the new value sits at
            // index 3 and the header records 3.
            columnHeaders.Add(new SoilTestFormatColumnHeader(element, translation, columnValues.Count -1));
        }

        /// <summary>
        /// Normalises a header for lookup: invariant lowercase with underscores and hyphens
        /// removed, e.g. "Lab_No-1" becomes "labno1". Spaces and other punctuation are kept.
        /// </summary>
        public static string GetInvariantColumnName(string columnName)
        {
            return columnName.ToLowerInvariant().Replace("_", string.Empty).Replace("-", string.Empty);
        }

        /// <summary>
        /// Produces a display depth from the lab's text, falling back to the defaults, and reports
        /// problems by appending to errorMessage. Unparsable non-blank text adds one message and
        /// then the defaults are used. If the resulting unit is blank or the range is invalid, a
        /// second message is added and formattedSampleDepth stays defaultSampleDepth unformatted.
        /// Example: "abc" with defaults 0, 6, "in" adds the first message and yields "0-6 in".
        /// </summary>
        public static void GetFormattedSoilTestSampleDepth(string originalSampleDepth, long defaultStart, long defaultEnd, string defaultUnit, string defaultSampleDepth,
                                                            out string formattedSampleDepth,
                                                            ref string errorMessage)
        {
            // Initialize the start, end, and unit values with the default values.
            long start = defaultStart;
            // Start from the defaults so that blank or unparsable input still has values for the
            // validity check below.
            long end = defaultEnd;
            string unit = defaultUnit;

            // Initialize the formatted sample depth with the default sample depth.
            formattedSampleDepth = defaultSampleDepth;

            // Check if the original sample depth is not null, empty or whitespace.
            if (!string.IsNullOrWhiteSpace(originalSampleDepth))
            {
                // Try to parse the original sample depth into start, end, and unit values.
                if (TryParseSoilTestSampleDepth(originalSampleDepth, defaultUnit, out long startTemp, out long endTemp, out string unitTemp))
                {
                    // If the parsing is successful, assign the parsed values to the start, end, and unit variables.
                    start = startTemp;
                    // Parsed values replace all three defaults together; the unit may be the
                    // default if the text named none.
                    end = endTemp;
                    unit = unitTemp;
                }
                else
                {
                    // If parsing fails, append an error message to the errorMessage variable.
                    errorMessage += $" | Invalid soil test sample depth: {originalSampleDepth}";
                }
            }

            // Check if the unit is not null, empty, or whitespace, and the start and end values are valid.
            if (!string.IsNullOrWhiteSpace(unit) && start >= 0 && end > 0 && end > start)
            {
                // Create a formatted sample depth string using the start, end, and unit values.
                formattedSampleDepth = CreateFormattedSampleDepth(start, end, unit);
            }
            else
            {
                // If the unit or start/end values are invalid, append a different error message to the errorMessage variable.
                errorMessage += " | Default sample depth used. Company and/or farm settings need updating";
            }
        }


        /// <summary>
        /// Converts a depth string to a start and end in inches for comparisons. Text is parsed
        /// with "in" as the default unit, and only the unit "cm" is converted; any other parsed
        /// unit is taken as inches. If parsing fails, "sub-soil" maps to (8, 24) by default and
        /// anything else to the top-soil band (0, 8).
        /// </summary>
        public static (double start, double end) GetSampleDepthInInches(string sampleDepth, double defaultTopSoilEndInInches = 8, double defaultSubSoilEndInInches = 24)
        {
            double start;
            double end;
            // A unit-less "0-6" is therefore read as inches.
            if (TryParseSoilTestSampleDepth(sampleDepth, "in", out long startTmp, out long endTmp, out string unit))
            {
                start = startTmp;
                end = endTmp;
                if (unit == "cm")
                {
                    // Example: "30-60 cm" gives 11.81 to 23.62 inches; the results are doubles, so
                    // fractions are kept.
                    start /= 2.54;
                    end /= 2.54;
                }
            }
            else
            {
                // backwards compat
                if (sampleDepth.Trim().ToLowerInvariant() == "sub-soil")
                {
                    start = defaultTopSoilEndInInches;
                    end = defaultSubSoilEndInInches;
                }
                else
                {
                    // default to top soil
                    start = 0;
                    end = defaultTopSoilEndInInches;
                }
            }

            return (start, end);
        }

        /// <summary>
        /// Same fallback rules as GetSampleDepthInInches but with no unit conversion: it returns
        /// whole numbers in the parsed unit, or in defaultUnit for unit-less text and for the
        /// fallbacks. Example: "sub-soil" with 6, 24, "in" gives (6, 24, "in"), and "junk" gives
        /// (0, 6, "in").
        /// </summary>
        public static (long start, long end, string unit) GetSampleDepth(string sampleDepth, long defaultTopSoilEnd, long defaultSubSoilEnd, string defaultUnit)
        {
            if (!TryParseSoilTestSampleDepth(sampleDepth, defaultUnit, out long start, out long end, out string unit))
            {
                // backwards compat
                if (sampleDepth.Trim().ToLowerInvariant() == "sub-soil")
                {
                    start = defaultTopSoilEnd;
                    end = defaultSubSoilEnd;
                    unit = defaultUnit;
                }
                else
                {
                    // default to top soil
                    start = 0;
                    end = defaultTopSoilEnd;
                    unit = defaultUnit;
                }
            }

            return (start, end, unit);
        }

        /// <summary>
        /// A depth is sub-soil only if it is the legacy "sub-soil" label or parses with a start
        /// above zero; the unit and end are ignored. "6-12 in" is sub-soil, while "0-48" and
        /// unparsable text such as "n/a" count as top soil.
        /// </summary>
        public static bool IsTopSoilSampleDepth(string sampleDepth)
        {
            if (sampleDepth.Trim().ToLowerInvariant() == "sub-soil")
            {
                return false;
            }

            if (TryParseSoilTestSampleDepth(sampleDepth, "in", out long start, out long end, out string unit))
            {
                if(start > 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Parses depth text into whole-number start, end and unit. One number means start 0 and
        /// that number as the end; two numbers must satisfy 0 &lt;= start &lt; end; any other count
        /// of parts fails. The outputs are reset to 0, 0 and "" first, so a failed parse returns
        /// those values. Examples: "6" gives (0, 6, defaultUnit); "12-6", "6-6" and "0-6-12" fail;
        /// "0.5-6" fails because long.TryParse rejects decimals.
        /// </summary>
        public static bool TryParseSoilTestSampleDepth(string sampleDepth, string defaultUnit, out long start, out long end, out string unit)
        {
            bool success = true;

            (string[] depthParts, string usedUnit) = SplitSoilTestSampleDepth(sampleDepth, defaultUnit);

            start = 0;
            end = 0;
            unit = string.Empty;
            switch (depthParts.Length)
            {
                case 0:
                    success = false;
                    break;
                case 1:
                    // A single part must pass ConvertNumbers.IsPositiveDecimal and also parse as a
                    // long. Blank input reaches here as one empty part and fails.
                    if (ConvertNumbers.IsPositiveDecimal(depthParts[0]) && long.TryParse(depthParts[0], out long parsedSingleEnd))
                    {
                        start = 0;
                        end = parsedSingleEnd;
                        unit = usedUnit;
                    }
                    else
                    {
                        success = false;
                    }
                    break;
                case 2:
                    {
                        // Both parts go straight to long.TryParse; minus signs can never reach
                        // them because SplitSoilTestSampleDepth turns '-' into a separator.
                        if (long.TryParse(depthParts[0], out long parsedStart) && long.TryParse(depthParts[1], out long parsedEnd))
                        {
                            // Rejects reversed and zero-width ranges, so every successful parse
                            // has end > start.
                            if (parsedEnd > parsedStart && parsedStart >= 0)
                            {
                                start = parsedStart;
                                end = parsedEnd;
                                unit = usedUnit;
                            }
                            else
                            {
                                success = false;
                            }
                        }
                        else
                        {
                            success = false;
                        }
                        break;
                    }
                default:
                    success = false;
                    break;
            }

            return success;


        }

        /// <summary>
        /// Rewrites parsable depth text into the canonical "start-end unit" form and returns
        /// anything else unchanged, e.g. "sub-soil" comes back as "sub-soil". A unit-less "0:6"
        /// with default "in" becomes "0-6 in".
        /// </summary>
        public static string NormalizeSampleDepth(string sampleDepth, string defaultUnit)
        {
            if (!TryParseSoilTestSampleDepth(sampleDepth, defaultUnit, out long start, out long end, out string unit))
            {
                return sampleDepth;
            }
            return CreateFormattedSampleDepth(start, end, unit);
        }

        /// <summary>
        /// Unit spellings paired with their abbreviations, sorted longest key first.
        /// SplitSoilTestSampleDepth stops at the first variant found, so when several variants
        /// match the same text the longest one wins.
        /// </summary>
        private static readonly KeyValuePair<string, string>[] DepthUnitVariants = SwatConstants.Units.Lengths.VariantToAbbreviated
            .OrderByDescending(x => x.Key.Length)
            .ToArray();
    

        /// <summary>
        /// Breaks depth text into number tokens and picks the unit. The text is lowercased and
        /// trimmed, a trailing double quote means inches, and quotes become spaces. The first
        /// matching unit variant sets the abbreviation and is blanked out. Hyphens and colons then
        /// become spaces, whitespace is collapsed, and the text is split on single spaces. With no
        /// unit found, "0 - 6" and default "in" give ["0", "6"] and "in".
        /// </summary>
        private static (string[] splitParts, string unit) SplitSoilTestSampleDepth(string sampleDepth, string defaultUnit)
        {
            string usedUnit = defaultUnit;

            // Lowercasing lets the [a-z] boundary checks in the unit regex see every letter.
            sampleDepth = sampleDepth.Trim().ToLowerInvariant();
            sampleDepth = String_Helper.RemoveQuotes(sampleDepth);  
            // Marks inches only when a quote is still last after RemoveQuotes; a unit word found
            // later overrides this choice.
            if (sampleDepth.EndsWith("\""))
            {
                usedUnit = "in";
            }
            // Remaining quote characters become spaces so they separate numbers rather than join
            // them.
            sampleDepth = sampleDepth.Replace("\"", " ");
            sampleDepth = sampleDepth.Trim();

            foreach (var (unit, abbrev) in DepthUnitVariants)
            {
                // match the unit only where it is not part of a longer word
                var rx = new Regex(@"(?<![a-z])" + Regex.Escape(unit) + @"(?![a-z])");
                var m = rx.Match(sampleDepth);
                if (m.Success)
                {
                    usedUnit = abbrev;
                    // exclude unit from depth to be part
                    sampleDepth = sampleDepth.Remove(m.Index, m.Length).Insert(m.Index, " ");
                    // Only one unit is removed; a second unit word stays in the text as an extra
                    // token, and TryParseSoilTestSampleDepth then fails on the part count.
                    break;
                }
            }


            // Hyphens and colons are range separators, so "0-6" and "0:6" split the same way.
            sampleDepth = sampleDepth.Replace("-", " ");
            sampleDepth = sampleDepth.Replace(":", " ");
            sampleDepth = sampleDepth.Trim();
            // Collapsing runs of whitespace keeps Split from producing empty tokens between the
            // numbers.
            sampleDepth = Regex.Replace(sampleDepth, @"\s+", " ");
            string[] depthParts = sampleDepth.Split(' ');
            return (depthParts, usedUnit);
        }

        /// <summary>
        /// Canonical depth text, e.g. (0, 6, "in") gives "0-6 in"; an empty unit leaves a trailing
        /// space, "0-6 ".
        /// </summary>
        public static string CreateFormattedSampleDepth(long start, long end, string unit)
        {
            return $"{start}-{end} {unit}";
        }

        /// <summary>
        /// Always returns formatted text because GetSampleDepth falls back to the defaults:
        /// "sub-soil" with 6, 24, "in" gives "6-24 in", and unparsable text gives "0-6 in".
        /// </summary>
        public static string CreateFormattedSampleDepth(string sampleDepth, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit)
        {
            (long start, long end, string unit) = GetSampleDepth(sampleDepth, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit);
            return CreateFormattedSampleDepth(start, end, unit);

        }

        /// <summary>
        /// Applies a display format label to a nutrient value. "0 Decimals" and the "Limit" labels
        /// go through LimitDecimals, while "1", "2" and "3" Decimals go through ExactDecimals. Any
        /// other label, including null, returns the value unchanged. The labels match the strings
        /// DetermineNutrientDisplayFormat returns.
        /// </summary>
        public static string FormatNutrientValue(string value, string format)
        {
            string newValue;

            switch (format)
            {
                case "0 Decimals":
                    newValue = DoubleString_Helper.LimitDecimals(value, 0);
                    break;

                case "1 Decimal":
                    newValue = DoubleString_Helper.ExactDecimals(value, 1);
                    break;

                case "2 Decimals":
                    newValue = DoubleString_Helper.ExactDecimals(value, 2);
                    break;

                case "3 Decimals":
                    newValue = DoubleString_Helper.ExactDecimals(value, 3);
                    break;

                case "2 Limit Decimals":
                    newValue = DoubleString_Helper.LimitDecimals(value, 2);
                    break;

                case "1 Limit Decimal":
                    newValue = DoubleString_Helper.LimitDecimals(value, 1);
                    break;

                default:
                    newValue = value;
                    break;
            }

            return newValue;
        }
        /// <summary>
        /// Picks the display format label for a property name. A non-null override always wins,
        /// even an empty string, which FormatNutrientValue then treats as "leave unchanged".
        /// Otherwise the name is lowercased and matched against fixed property-style names such as
        /// "ompercent"; unlisted names get null, meaning no formatting.
        /// </summary>
        public static string DetermineNutrientDisplayFormat(string name, string displayFormatOverride)
        {
            string format;

            if (displayFormatOverride != null)
            {
                format = displayFormatOverride;
            }
            else
            {
                switch (name.ToLowerInvariant())
                {
                    // Salinity is shown with exactly two decimals.
                    case "salinity":
                        format = "2 Decimals";
                        break;

                    // Sub-soil salinity and sub-soil sulfur ppm are capped at two decimals rather
                    // than padded to two.
                    case "salinity_subsoil":
                    case "s_subsoil_ppm":
                        format = "2 Limit Decimals";
                        break;

                    // Exactly one decimal for these values, e.g. pH and organic matter.
                    case "ompercent":
                    case "ph":
                    case "cu":
                    case "zn":
                    case "ph_kcl":
                    case "t_value":
                    case "b":
                        format = "1 Decimal";
                        break;

                    // Capped at one decimal for ratios, percentages and buffer pH values.
                    case "cn_ratio":
                    case "organic_p_h3a":
                    case "ph_buffer":
                    case "k_percent":
                    case "h_percent":
                    case "na":
                    case "na_ppm":
                    case "excesslime":
                    case "ph_subsoil":
                    case "mg_percent":
                    case "ca_percent":
                    case "na_percent":
                    case "ph_woodruff_buffer":
                    case "ph_buffer_sikora_2":
                    case "total_p_h3a":
                    case "inorganic_p_h3a":
                    case "cec":
                        format = "1 Limit Decimal";
                        break;

                    // Whole numbers for concentrations, nitrate depths and the consolidated-pound
                    // values.
                    case "no3_6_24":
                    case "iron_ppm":
                    case "icp_p_m3":
                    case "fe_and_al_factor":
                    case "magnesium_ppm":
                    case "s_kcl_ppm":
                    case "s_mcp_ppm":
                    case "cl":
                    case "mn":
                    case "fe":
                    case "al":
                    case "p_bray":
                    case "ca_h3a":
                    case "fe_h3a":
                    case "al_h3a":
                    case "mg_h3a":
                    case "na_h3a":
                    case "ca_sat":
                    case "ca_meq":
                    case "mg_meq":
                    case "na_meq":
                    case "no3_d3":
                    case "no3_d4":
                    case "no3_0_6":
                    case "total_n":
                    case "solvita":
                    case "macweon":
                    case "brayp1_ppm":
                    case "cl_subsoil":
                    case "no3_0_24in":
                    case "excesslime_subsoil":
                    case "cl_consolidated_lb":
                    case "calcium_ppm":
                    case "no3_subsoil":
                    case "h2o_nitrate":
                    case "kcl_nitrate":
                    case "inorganic_n":
                    case "n_mineralizable":
                    case "no3":
                    case "no3_consolidated_lb":
                    case "total_est_n_release":
                    case "p_saturationpercent":
                    case "s_consolidated_lb":
                    case "carbonate_percent":
                    case "h2o_ammoniacal_d3":
                    case "vast":
                    case "slan":
                    case "weoc":
                    case "b_m3":
                    case "k_m3":
                    case "aluminum_ppm":
                    case "h2o_ammoniacal":
                    case "kcl_ammoniacal":
                    case "organic_n_weon":
                    case "available_p2o5":
                    case "al_sat_percent":
                    case "field_capacity":
                    case "no3_24in_below":
                    case "p_sat":
                    case "k_h3a":
                    case "k_meq":
                    case "s_h3a":
                    case "al_m3":
                    case "ca_m3":
                    case "cu_m3":
                    case "fe_m3":
                    case "h_meq":
                    case "mg_m3":
                    case "mn_m3":
                    case "na_m3":
                    case "zn_m3":
                    case "h2o_ammoniacal_subsoil":
                    case "k":
                        format = "0 Decimals";
                        break;

                    // Null tells FormatNutrientValue to return the value as stored.
                    default:
                        format = null;
                        break;
                }
            }

            return format;
        }
        /// <summary>
        /// Treats two depths as equal when the strings match exactly or when both fall in the same
        /// band after conversion to inches with the 8/24 defaults. The bands are: both start at 0;
        /// both start above 0 and end below 20; both start above 0 and end at 20 or beyond. "0-6
        /// in" equals "0-12 in"; "6-12" and "8-24" differ because 12 &lt; 20 &lt;= 24; "0-6" and
        /// "6-12" differ.
        /// </summary>
        public static bool AreDepthsEqual(string depth0, string depth1)
        {
            bool equal = false;
            if (depth0 == depth1)
            {
                equal = true;
            }
            else
            {
                (double startInch0, double endInch0) = SoilTestHelper.GetSampleDepthInInches(depth0);
                (double startInch1, double endInch1) = SoilTestHelper.GetSampleDepthInInches(depth1);

                // don't define thresholds of topsoil and subsoil, if they are like 0-12 12-24 zone mapping goes 
                // off of would be preferable. but a 0-8, 8-24 could easily break zone mapping

                if (startInch0 == 0 && startInch1 == 0)
                {
                    // Top-soil band: the ends are ignored, so "0-6" and "0-24" match, as do two
                    // unparsable strings, which both become (0, 8).
                    equal = true;
                }
                else if (startInch0 > 0 && endInch0 < 20 && startInch1 > 0 && endInch1 < 20)
                {
                    // Shallow sub-soil band: "30-45 cm" (11.8 to 17.7 in) matches "6-12 in".
                    equal = true;
                }
                else if (startInch0 > 0 && endInch0 >= 20 && startInch1 > 0 && endInch1 >= 20)
                {
                    // Deep sub-soil band: "sub-soil" (8 to 24 in) matches "12-24 in".
                    equal = true;
                }
            }
            // False when exactly one depth starts at 0 or when the two ends fall on different
            // sides of 20 inches.
            return equal;

        }

        /// <summary>
        /// Sample-name prefix for SWAT grid samples: prefix, field number, then a hyphen, e.g.
        /// ("ST", 12) gives "ST12-".
        /// </summary>
        public static string CreateSwatGridsSoilTestSampleNamePrefix(string soilTestPrefix, int fieldNumber)
        {

            return $"{soilTestPrefix}{fieldNumber}-";

        }


    }
}
