/*
 * Turns a log file name into a unit name by trying three forms in order: a plain "swatlog"
 * substring, then swat<digits>log, then [Ss]watbox<digits>_, and returns "" when none of them
 * yields a number. Both regexes are unanchored, so the pattern may sit anywhere in the name.
 * Matching is case-sensitive except for the first letter of "Swatbox".
 */
using CropRecordsClientDB.Models.VariableRate.VariableRateCalculation;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace CropRecordsClientDB.Models.LorbeBex
{
    public static class LorbeBex_Helper
    {

        /// <summary>
        /// Maps a log file name to a unit name. For example, "swatlog" gives "Lorbebex1",
        /// "swat23log" gives "Lorbebex23", "Lorbebex200_x" gives "Swatunit200", and anything else
        /// gives "".
        /// </summary>
        public static string GetLorbeBexNameFromFileName(string fileName)
        {
            // Any name holding "swatlog" returns here before either regex runs, so
            // "oldswatlog.txt" gives "Lorbebex1". A null fileName throws here.
            if (fileName.Contains("swatlog"))
            {
                return "Lorbebex1";
            }
            else
            {
                string pattern1 = "(swat)([0-9]+)(log).*";

                Match matchPattern1 = Regex.Match(fileName, pattern1); 
                if (matchPattern1.Success)
                {
                    // A successful match has four groups (the whole match plus three captures), so
                    // this test always passes and group 2 holds only the digits.
                    if (matchPattern1.Groups.Count >= 3)
                    {
                        string swatnumber = matchPattern1.Groups[2].Value; //swat23log --> with replaces removed --> 23

                        int intswatnumber = -1;
                        // TryParse fails when the digit run is too long for an int, and control
                        // then drops to the final return of "".
                        if (int.TryParse(swatnumber.Replace("swat", "").Replace("log",""), out intswatnumber))
                        {
                            return "Lorbebex" + intswatnumber.ToString();
                        }
                    }
                }
                else
                {
                    string pattern2 = "([Ss]watbox)([0-9]+)(_).*";
                    Match matchPattern2 = Regex.Match(fileName, pattern2);
                    if (matchPattern2.Success)
                    {
                        if (matchPattern2.Groups.Count >= 2)
                        {

                            string swatnumber = matchPattern2.Groups[2].Value; //Lorbebex23_ --> 23

                            int intswatnumber = -1;
                            // Group 2 is digits only, so the Replace calls leave it unchanged. For
                            // example, "Swatbox23_a" parses 23 and gives "Lorbebex23", while
                            // "swatbox150_" gives "Swatunit150".
                            if (int.TryParse(swatnumber.Replace("lorbebex","",StringComparison.OrdinalIgnoreCase).Replace("swatunit","",StringComparison.OrdinalIgnoreCase), out intswatnumber))
                            {
                                // Numbers 150 and above are named Swatunit instead of Lorbebex.
                                if (intswatnumber < 150)
                                    return "Lorbebex" + intswatnumber.ToString();
                                else
                                    return "Swatunit" + intswatnumber.ToString();
                            }
                        }
                        else
                        {
                            //If can't find matching pattern - just continue
                            return "";
                        }
                    }
                    else
                    {
                        //If can't find matching pattern - just continue
                        return "";
                    }
                }


            }
            // Reached when a regex matched but its digits did not parse as an int.
            return "";
        }
    }
}
