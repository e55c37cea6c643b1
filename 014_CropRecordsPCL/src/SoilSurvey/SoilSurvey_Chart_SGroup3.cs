/*
 * Fills a soil-chart object with a fixed lookup table that maps short subgroup codes to subgroup
 * names under each great group. The subclass overrides the base chart's Load hook and, in one
 * pass, sets the chart's title and description, adds one reference link, and appends 232 entries
 * to the inherited entries collection. Each entry passes a short code, a great group name and two
 * name strings, which are identical in nearly every row. A code is reused across many great
 * groups, so only the pair of code and great group picks out one row. The table ends with a single
 * placeholder row.
 */
using System;

namespace CropRecordsPCL.SoilSurvey
{
    /// <summary>
    /// Adds no fields or members of its own; all of its state lives in the inherited chart members
    /// it assigns in Load, so a new subgroup is added by appending one more entries.Add line, not
    /// by changing the class shape.
    /// </summary>
    public class SoilSurvey_Chart_SGroup3 : SoilSurvey_Chart
    {
        /// <summary>
        /// Works only by side effect on inherited state: it assigns ChartName and ChartDescription,
        /// adds to Links and appends to entries, and returns nothing. Nothing here clears entries
        /// first, so each call appends the full set again; whether duplicates can arise depends on
        /// how the base class calls Load. Rows go in a fixed order, grouped by great group, and
        /// within each great group no code appears twice, which a maintainer should keep when
        /// adding rows.
        /// </summary>
        protected override void Load()
        {
            // The name and description are plain display strings; nothing in this method reads
            // them back.
            ChartName = "Soil Subgroup (3rd Edition)";
            ChartDescription = "Identifies the soil subgroup according to the Canadian System of Soil Classification, 3rd edition. Subgroup codes are used in conjunction with great group codes.";

            // Links holds (label, address) pairs as Tuple<string, string>; Item1 is the display
            // label and Item2 is the address, so any new reference must use the same order.
            Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada", "http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/s_group3.html"));

            // From here on, each row passes a code, the great group name the code belongs to, and
            // two name strings. For example, code "O" under "Melanic Brunisol" gives "Orthic
            // Melanic Brunisol" in both name slots. The great group is given as a full name, not a
            // code, so any pairing with a great-group chart has to match on that text.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Melanic Brunisol", "Orthic Melanic Brunisol", "Orthic Melanic Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("E", "Melanic Brunisol", "Eluviated Melanic Brunisol", "Eluviated Melanic Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Melanic Brunisol", "Gleyed Melanic Brunisol", "Gleyed Melanic Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLE", "Melanic Brunisol", "Gleyed Eluviated Melanic Brunisol", "Gleyed Eluviated Melanic Brunisol"));
            // The Eutric, Sombric and Dystric Brunisol blocks repeat the Melanic code set, so "O",
            // "E", "GL" and "GLE" each appear once per block. The first row added with code "O" is
            // the Melanic Brunisol one, so a search on code alone that stops at its first hit
            // would always land there.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Eutric Brunisol", "Orthic Eutric Brunisol", "Orthic Eutric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("E", "Eutric Brunisol", "Eluviated Eutric Brunisol", "Eluviated Eutric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Eutric Brunisol", "Gleyed Eutric Brunisol", "Gleyed Eutric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLE", "Eutric Brunisol", "Gleyed Eluviated Eutric Brunisol", "Gleyed Eluviated Eutric Brunisol"));
            // Sombric and Dystric Brunisol each hold one more code, "DU", than Melanic and Eutric,
            // so the great groups do not share one fixed set of codes and membership has to be
            // checked row by row.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Sombric Brunisol", "Orthic Sombric Brunisol", "Orthic Sombric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("E", "Sombric Brunisol", "Eluviated Sombric Brunisol", "Eluviated Sombric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("DU", "Sombric Brunisol", "Duric Sombric Brunisol", "Duric Sombric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Sombric Brunisol", "Gleyed Sombric Brunisol", "Gleyed Sombric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLE", "Sombric Brunisol", "Gleyed Eluviated Sombric Brunisol", "Gleyed Eluviated Sombric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("O", "Dystric Brunisol", "Orthic Dystric Brunisol", "Orthic Dystric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("E", "Dystric Brunisol", "Eluviated Dystric Brunisol", "Eluviated Dystric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("DU", "Dystric Brunisol", "Duric Dystric Brunisol", "Duric Dystric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Dystric Brunisol", "Gleyed Dystric Brunisol", "Gleyed Dystric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLE", "Dystric Brunisol", "Gleyed Eluviated Dystric Brunisol", "Gleyed Eluviated Dystric Brunisol"));
            // Each Chernozem great group follows a base-plus-gleyed pattern: base codes O, R, CA,
            // E, SZ and V, then gleyed forms made by putting "GL" before a base code, such as
            // "GLR" for Gleyed Rego. The plain "GL" row stands for the gleyed form of the orthic
            // subgroup, not "GL" plus "O".
            entries.Add(new SoilSurvey_Chart_Entry("O", "Brown Chernozem", "Orthic Brown Chernozem", "Orthic Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Brown Chernozem", "Rego Brown Chernozem", "Rego Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("CA", "Brown Chernozem", "Calcareous Brown Chernozem", "Calcareous Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("E", "Brown Chernozem", "Eluviated Brown Chernozem", "Eluviated Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Brown Chernozem", "Solonetzic Brown Chernozem", "Solonetzic Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("V", "Brown Chernozem", "Vertic Brown Chernozem", "Vertic Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Brown Chernozem", "Gleyed Brown Chernozem", "Gleyed Brown Chernozem"));
            // "GLR" is the first code here built from two parts: "GL" followed by the base code
            // "R". Under this great group the names show the combined meaning, Gleyed plus Rego.
            entries.Add(new SoilSurvey_Chart_Entry("GLR", "Brown Chernozem", "Gleyed Rego Brown Chernozem", "Gleyed Rego Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLCA", "Brown Chernozem", "Gleyed Calcareous Brown Chernozem", "Gleyed Calcareous Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLE", "Brown Chernozem", "Gleyed Eluviated Brown Chernozem", "Gleyed Eluviated Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLSZ", "Brown Chernozem", "Gleyed Solonetzic Brown Chernozem", "Gleyed Solonetzic Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLV", "Brown Chernozem", "Gleyed Vertic Brown Chernozem", "Gleyed Vertic Brown Chernozem"));
            // Dark Brown Chernozem repeats the Brown Chernozem code list exactly, with twelve
            // codes in the same order, and only the great group text changes.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Dark Brown Chernozem", "Orthic Dark Brown Chernozem", "Orthic Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Dark Brown Chernozem", "Rego Dark Brown Chernozem", "Rego Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("CA", "Dark Brown Chernozem", "Calcareous Dark Brown Chernozem", "Calcareous Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("E", "Dark Brown Chernozem", "Eluviated Dark Brown Chernozem", "Eluviated Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Dark Brown Chernozem", "Solonetzic Dark Brown Chernozem", "Solonetzic Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("V", "Dark Brown Chernozem", "Vertic Dark Brown Chernozem", "Vertic Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Dark Brown Chernozem", "Gleyed Dark Brown Chernozem", "Gleyed Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLR", "Dark Brown Chernozem", "Gleyed Rego Dark Brown Chernozem", "Gleyed Rego Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLCA", "Dark Brown Chernozem", "Gleyed Calcareous Dark Brown Chernozem", "Gleyed Calcareous Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLE", "Dark Brown Chernozem", "Gleyed Eluviated Dark Brown Chernozem", "Gleyed Eluviated Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLSZ", "Dark Brown Chernozem", "Gleyed Solonetzic Dark Brown Chernozem", "Gleyed Solonetzic Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLV", "Dark Brown Chernozem", "Gleyed Vertic Dark Brown Chernozem", "Gleyed Vertic Dark Brown Chernozem"));
            // Black Chernozem again uses the same twelve codes in the same order as the two
            // Chernozem blocks before it.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Black Chernozem", "Orthic Black Chernozem", "Orthic Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Black Chernozem", "Rego Black Chernozem", "Rego Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("CA", "Black Chernozem", "Calcareous Black Chernozem", "Calcareous Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("E", "Black Chernozem", "Eluviated Black Chernozem", "Eluviated Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Black Chernozem", "Solonetzic Black Chernozem", "Solonetzic Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("V", "Black Chernozem", "Vertic Black Chernozem", "Vertic Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Black Chernozem", "Gleyed Black Chernozem", "Gleyed Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLR", "Black Chernozem", "Gleyed Rego Black Chernozem", "Gleyed Rego Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLCA", "Black Chernozem", "Gleyed Calcareous Black Chernozem", "Gleyed Calcareous Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLE", "Black Chernozem", "Gleyed Eluviated Black Chernozem", "Gleyed Eluviated Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLSZ", "Black Chernozem", "Gleyed Solonetzic Black Chernozem", "Gleyed Solonetzic Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLV", "Black Chernozem", "Gleyed Vertic Black Chernozem", "Gleyed Vertic Black Chernozem"));
            // Dark Gray Chernozem has no "E" row and no "GLE" row, so it holds ten codes, not the
            // twelve of the other Chernozem groups. A lookup of "E" with this great group finds
            // nothing in this table.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Dark Gray Chernozem", "Orthic Dark Gray Chernozem", "Orthic Dark Gray Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Dark Gray Chernozem", "Rego Dark Gray Chernozem", "Rego Dark Gray Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("CA", "Dark Gray Chernozem", "Calcareous Dark Gray Chernozem", "Calcareous Dark Gray Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Dark Gray Chernozem", "Solonetzic Dark Gray Chernozem", "Solonetzic Dark Gray Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("V", "Dark Gray Chernozem", "Vertic Dark Gray Chernozem", "Vertic Dark Gray Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Dark Gray Chernozem", "Gleyed Dark Gray Chernozem", "Gleyed Dark Gray Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLR", "Dark Gray Chernozem", "Gleyed Rego Dark Gray Chernozem", "Gleyed Rego Dark Gray Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLCA", "Dark Gray Chernozem", "Gleyed Calcareous Dark Gray Chernozem", "Gleyed Calcareous Dark Gray Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLSZ", "Dark Gray Chernozem", "Gleyed Solonetzic Dark Gray Chernozem", "Gleyed Solonetzic Dark Gray Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("GLV", "Dark Gray Chernozem", "Gleyed Vertic Dark Gray Chernozem", "Gleyed Vertic Dark Gray Chernozem"));
            // The Cryosol blocks use two-part codes in a different style: a first letter or pair
            // for the kind of subgroup, then "E" or "D" for the eutric or dystric form. So "OE" is
            // Orthic Eutric and "BRD" is Brunisolic Dystric.
            entries.Add(new SoilSurvey_Chart_Entry("OE", "Turbic Cryosol", "Orthic Eutric Turbic Cryosol", "Orthic Eutric Turbic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("OD", "Turbic Cryosol", "Orthic Dystric Turbic Cryosol", "Orthic Dystric Turbic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("BRE", "Turbic Cryosol", "Brunisolic Eutric Turbic Cryosol", "Brunisolic Eutric Turbic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("BRD", "Turbic Cryosol", "Brunisolic Dystric Turbic Cryosol", "Brunisolic Dystric Turbic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Turbic Cryosol", "Rogosolic Turbic Cryosol", "Rogosolic Turbic Cryosol"));
            // Under the Cryosol great groups the plain "GL" code carries the name Gleysolic, while
            // under the Brunisol and Chernozem groups it carries Gleyed. The meaning of a code can
            // be read only together with its great group.
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Turbic Cryosol", "Gleysolic  Turbic Cryosol", "Gleysolic  Turbic Cryosol"));
            // "HE" here reads as Histic Eutric, but under Folisol the same two letters stand for
            // Hemic. This is a clear case where the code alone does not fix the meaning.
            entries.Add(new SoilSurvey_Chart_Entry("HE", "Turbic Cryosol", "Histic Eutric Turbic Cryosol", "Histic Eutric Turbic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("HD", "Turbic Cryosol", "Histic Dystric Turbic Cryosol", "Histic Dystric Turbic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("HR", "Turbic Cryosol", "Histic Regosolic Turbic Cryosol", "Histic Regosolic Turbic Cryosol"));
            // Static Cryosol repeats the Turbic Cryosol codes and adds "L", so this block has ten
            // rows to Turbic Cryosol's nine.
            entries.Add(new SoilSurvey_Chart_Entry("OE", "Static Cryosol", "Orthic Eutric Static Cryosol", "Orthic Eutric Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("OD", "Static Cryosol", "Orthic Dystric Static Cryosol", "Orthic Dystric Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("BRE", "Static Cryosol", "Brunisolic Eutric Static Cryosol", "Brunisolic Eutric Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("BRD", "Static Cryosol", "Brunisolic Dystric Static Cryosol", "Brunisolic Dystric Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("L", "Static Cryosol", "Luvisolic Static Cryosol", "Luvisolic Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Static Cryosol", "Rogosolic Static Cryosol", "Rogosolic Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Static Cryosol", "Gleysolic  Static Cryosol", "Gleysolic  Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("HE", "Static Cryosol", "Histic Eutric Static Cryosol", "Histic Eutric Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("HD", "Static Cryosol", "Histic Dystric Static Cryosol", "Histic Dystric Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("HR", "Static Cryosol", "Histic Regosolic Static Cryosol", "Histic Regosolic Static Cryosol"));
            // Organic Cryosol codes name the organic subgroups, such as "FI" for Fibric, "ME" for
            // Mesic and "HU" for Humic. Codes with a "T" prefix add Terric to those, as in "TFI"
            // for Terric Fibric.
            entries.Add(new SoilSurvey_Chart_Entry("FI", "Organic Cryosol", "Fibric Organic Cryosol", "Fibric Organic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("ME", "Organic Cryosol", "Mesic Organic Cryosol", "Mesic Organic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("HU", "Organic Cryosol", "Humic Organic Cryosol", "Humic Organic Cryosol"));
            // The "T" prefix works like the "GL" prefix in the mineral groups: "T" plus a base
            // code gives the Terric form of that subgroup.
            entries.Add(new SoilSurvey_Chart_Entry("TFI", "Organic Cryosol", "Terric Fibric Organic Cryosol", "Terric Fibric Organic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("TME", "Organic Cryosol", "Terric Mesic Cryosol", "Terric Mesic Organic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("THU", "Organic Cryosol", "Terric Humic Organic Cryosol", "Terric Humic Organic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("GC", "Organic Cryosol", "Glacic Organic Cryosol", "Glacic Organic Cryosol"));
            // The three Gleysol great groups list Vertic and Solonetzic first and Orthic later, so
            // insertion order within a group does not put "O" first. Code order is only list order
            // and should not be read as a rank.
            entries.Add(new SoilSurvey_Chart_Entry("V", "Humic Gleysol", "Vertic Humic Gleysol", "Vertic Humic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Humic Gleysol", "Solonetzic Humic Gleysol", "Solonetzic Humic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("FE", "Humic Gleysol", "Fera Humic Gleysol", "Fera Humic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("O", "Humic Gleysol", "Orthic Humic Gleysol", "Orthic Humic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Humic Gleysol", "Rego Humic Gleysol", "Rego Humic Gleysol"));
            // Gleysol uses the same five codes as Humic Gleysol, V, SZ, FE, O and R, in the same
            // order.
            entries.Add(new SoilSurvey_Chart_Entry("V", "Gleysol", "Vertic Gleysol", "Vertic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Gleysol", "Solonetzic Gleysol", "Solonetzic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("FE", "Gleysol", "Fera Gleysol", "Fera Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("O", "Gleysol", "Orthic Gleysol", "Orthic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Gleysol", "Rego Gleysol", "Rego Gleysol"));
            // Luvic Gleysol drops "R" and adds "FR" and "HU", so it holds six codes. "HU" here
            // means Humic, the same word it carries under the organic great groups.
            entries.Add(new SoilSurvey_Chart_Entry("V", "Luvic Gleysol", "Vertic Luvic Gleysol", "Vertic Luvic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Luvic Gleysol", "Solonetzic Luvic Gleysol", "Solonetzic Luvic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("FR", "Luvic Gleysol", "Fragic Luvic Gleysol", "Fragic Luvic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("HU", "Luvic Gleysol", "Humic Luvic Gleysol", "Humic Luvic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("FE", "Luvic Gleysol", "Fera Luvic Gleysol", "Fera Luvic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("O", "Luvic Gleysol", "Orthic Luvic Gleysol", "Orthic Luvic Gleysol"));
            // The Luvisol blocks use "BR" for Brunisolic and "PZ" for Podzolic, then add gleyed
            // forms with the "GL" prefix, as in "GLBR" and "GLPZ".
            entries.Add(new SoilSurvey_Chart_Entry("O", "Gray Brown Luvisol", "Orthic Gray Brown Luvisol", "Orthic Gray Brown Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("BR", "Gray Brown Luvisol", "Brunisolic Gray Brown Luvisol", "Brunisolic Gray Brown Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("PZ", "Gray Brown Luvisol", "Podzolic Gray Brown Luvisol", "Podzolic Gray Brown Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("V", "Gray Brown Luvisol", "Vertic Gray Brown Luvisol", "Vertic Gray Brown Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Gray Brown Luvisol", "Gleyed Gray Brown Luvisol", "Gleyed Gray Brown Luvisol"));
            // "GLBR" is "GL" plus the base code "BR" from the row above, so a gleyed code here can
            // be split into its "GL" prefix and a base code in the same great group.
            entries.Add(new SoilSurvey_Chart_Entry("GLBR", "Gray Brown Luvisol", "Gleyed Brunsolic Gray Brown Luvisol", "Gleyed Brunsolic Gray Brown Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLPZ", "Gray Brown Luvisol", "Gleyed Podzolic Gray Brown Luvisol", "Gleyed Podzolic Gray Brown Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLV", "Gray Brown Luvisol", "Gleyed Vertic Gray Brown Luvisol", "Gleyed Vertic Gray Brown Luvisol"));
            // Gray Luvisol has the longest list of any single great group in the table, fourteen
            // codes: seven base codes and their seven gleyed forms.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Gray Luvisol", "Orthic Gray Luvisol", "Orthic Gray Luvisol"));
            // "D" here gives the name Dark Gray Luvisol. Under the Solonetz groups, "D" shows up
            // only inside two-letter codes like "DB" and "DG", never alone.
            entries.Add(new SoilSurvey_Chart_Entry("D", "Gray Luvisol", "Dark Gray Luvisol", "Dark Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("BR", "Gray Luvisol", "Brunisolic Gray Luvisol", "Brunisolic Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("PZ", "Gray Luvisol", "Podzolic Gray Luvisol", "Podzolic Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Gray Luvisol", "Solonetzic Gray Luvisol", "Solonetzic Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("FR", "Gray Luvisol", "Fragic Gray Luvisol", "Fragic Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("V", "Gray Luvisol", "Vertic Gray Luvisol", "Vertic Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Gray Luvisol", "Gleyed Gray Luvisol", "Gleyed Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLD", "Gray Luvisol", "Gleyed Dark Gray Luvisol", "Gleyed Dark Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLBR", "Gray Luvisol", "Gleyed Brunsolic Gray Luvisol", "Gleyed Brunsolic Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLPZ", "Gray Luvisol", "Gleyed Podzolic Gray Luvisol", "Gleyed Podzolic Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLSZ", "Gray Luvisol", "Gleyed Solonetzic Gray Luvisol", "Gleyed Solonetzic Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLFR", "Gray Luvisol", "Gleyed Fragic Gray Luvisol", "Gleyed Fragic Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLV", "Gray Luvisol", "Gleyed Vertic Gray Luvisol", "Gleyed Vertic Gray Luvisol"));
            // The Fibrisol, Mesisol and Humisol blocks share one scheme: "TY" for Typic, the other
            // two decomposition codes, then "LM", "CU", "T", the Terric combinations and "HY".
            // Each block leaves out the code that would repeat its own great group's name, so
            // Fibrisol has no "FI" row.
            entries.Add(new SoilSurvey_Chart_Entry("TY", "Fibrisol", "Typic Fibrisol", "Typic Fibrisol"));
            entries.Add(new SoilSurvey_Chart_Entry("ME", "Fibrisol", "Mesic Fibrisol", "Mesic Fibrisol"));
            entries.Add(new SoilSurvey_Chart_Entry("HU", "Fibrisol", "Humic Fibrisol", "Humic Fibrisol"));
            entries.Add(new SoilSurvey_Chart_Entry("LM", "Fibrisol", "Limnic Fibrisol", "Limnic Fibrisol"));
            entries.Add(new SoilSurvey_Chart_Entry("CU", "Fibrisol", "Cumulic Fibrisol", "Cumulic Fibrisol"));
            // A bare "T" means Terric alone, while "T" followed by another code means Terric plus
            // that subgroup, as in "TME" on the next row.
            entries.Add(new SoilSurvey_Chart_Entry("T", "Fibrisol", "Terric Fibrisol", "Terric Fibrisol"));
            entries.Add(new SoilSurvey_Chart_Entry("TME", "Fibrisol", "Terric Mesic Fibrisol", "Terric Mesic Fibrisol"));
            entries.Add(new SoilSurvey_Chart_Entry("THU", "Fibrisol", "Terric Humic Fibrisol", "Terric Humic Fibrisol"));
            entries.Add(new SoilSurvey_Chart_Entry("HY", "Fibrisol", "Hydric Fibrisol", "Hydric Fibrisol"));
            // Mesisol swaps in "FI" and "TFI" where Fibrisol had "ME" and "TME", and keeps the
            // same overall count of nine codes.
            entries.Add(new SoilSurvey_Chart_Entry("TY", "Mesisol", "Typic Mesisol", "Typic Mesisol"));
            entries.Add(new SoilSurvey_Chart_Entry("FI", "Mesisol", "Fibric Mesisol", "Fibric Mesisol"));
            entries.Add(new SoilSurvey_Chart_Entry("HU", "Mesisol", "Humic Mesisol", "Humic Mesisol"));
            entries.Add(new SoilSurvey_Chart_Entry("LM", "Mesisol", "Limnic Mesisol", "Limnic Mesisol"));
            entries.Add(new SoilSurvey_Chart_Entry("CU", "Mesisol", "Cumulic Mesisol", "Cumulic Mesisol"));
            entries.Add(new SoilSurvey_Chart_Entry("T", "Mesisol", "Terric Mesisol", "Terric Mesisol"));
            entries.Add(new SoilSurvey_Chart_Entry("TFI", "Mesisol", "Terric Fibric Mesisol", "Terric Fibric Mesisol"));
            entries.Add(new SoilSurvey_Chart_Entry("THU", "Mesisol", "Terric Humic Mesisol", "Terric Humic Mesisol"));
            entries.Add(new SoilSurvey_Chart_Entry("HY", "Mesisol", "Hydric Mesisol", "Hydric Mesisol"));
            // Humisol swaps in "FI", "ME", "TFI" and "TME" and has no "HU" row, again nine codes
            // in all.
            entries.Add(new SoilSurvey_Chart_Entry("TY", "Humisol", "Typic Humisol", "Typic Humisol"));
            entries.Add(new SoilSurvey_Chart_Entry("FI", "Humisol", "Fibric Humisol", "Fibric Humisol"));
            entries.Add(new SoilSurvey_Chart_Entry("ME", "Humisol", "Mesic Humisol", "Mesic Humisol"));
            entries.Add(new SoilSurvey_Chart_Entry("LM", "Humisol", "Limnic Humisol", "Limnic Humisol"));
            entries.Add(new SoilSurvey_Chart_Entry("CU", "Humisol", "Cumulic Humisol", "Cumulic Humisol"));
            entries.Add(new SoilSurvey_Chart_Entry("T", "Humisol", "Terric Humisol", "Terric Humisol"));
            entries.Add(new SoilSurvey_Chart_Entry("TFI", "Humisol", "Terric Fibric Humisol", "Terric Fibric Humisol"));
            entries.Add(new SoilSurvey_Chart_Entry("TME", "Humisol", "Terric Mesic Humisol", "Terric Mesic Humisol"));
            entries.Add(new SoilSurvey_Chart_Entry("HY", "Humisol", "Hydric Humisol", "Hydric Humisol"));
            // Folisol holds four single-word subgroups, each under a two-letter code. Its "HE" and
            // "HU" codes clash with codes that mean other things under other great groups.
            entries.Add(new SoilSurvey_Chart_Entry("HE", "Folisol", "Hemic Folisol", "Hemic Folisol"));
            entries.Add(new SoilSurvey_Chart_Entry("HI", "Folisol", "Histic Folisol", "Histic Folisol"));
            entries.Add(new SoilSurvey_Chart_Entry("HU", "Folisol", "Humic Folisol", "Humic Folisol"));
            entries.Add(new SoilSurvey_Chart_Entry("LI", "Folisol", "Lignic Folisol", "Lignic Folisol"));
            // Humic Podzol has five codes. "OT" is the two-letter code that gives the Ortstein
            // name, kept apart from "O" for Orthic.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Humic Podzol", "Orthic Humic Podzol", "Orthic Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("OT", "Humic Podzol", "Ortstein  Humic Podzol", "Ortstein  Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("P", "Humic Podzol", "Placic Humic Podzol", "Placic Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("DU", "Humic Podzol", "Duric Humic Podzol", "Duric Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("FR", "Humic Podzol", "Fragic Humic Podzol", "Fragic Humic Podzol"));
            // Ferro-Humic Podzol adds "LU", "SM" and gleyed forms to the Humic Podzol set. "GLSM"
            // and "GLOT" follow the usual "GL" plus base code rule.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Ferro-Humic Podzol", "Orthic Ferro-Humic Podzol", "Orthic Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("OT", "Ferro-Humic Podzol", "Ortstein  Ferro-Humic Podzol", "Ortstein  Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("P", "Ferro-Humic Podzol", "Placic Ferro-Humic Podzol", "Placic Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("DU", "Ferro-Humic Podzol", "Duric Ferro-Humic Podzol", "Duric Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("FR", "Ferro-Humic Podzol", "Fragic Ferro-Humic Podzol", "Fragic Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("LU", "Ferro-Humic Podzol", "Luvisolic Ferro-Humic Podzol", "Luvisolic Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("SM", "Ferro-Humic Podzol", "Sombric Ferro-Humic Podzol", "Sombric Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Ferro-Humic Podzol", "Gleyed Ferro-Humic Podzol", "Gleyed Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLSM", "Ferro-Humic Podzol", "Gleyed Sombric Ferro-Humic Podzol", "Gleyed Sombric Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLOT", "Ferro-Humic Podzol", "Gleyed Ortstein Ferro-Humic Podzol", "Gleyed Ortstein Ferro-Humic Podzol"));
            // Humo-Ferric Podzol holds the same ten codes as Ferro-Humic Podzol, but "SM" comes
            // later in the list. So the same code set does not always come in the same order.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Humo-Ferric Podzol", "Orthic Humo-Ferric Podzol", "Orthic Humo-Ferric Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("OT", "Humo-Ferric Podzol", "Ortstein  Humo-Ferric Podzol", "Ortstein  Humo-Ferric Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("P", "Humo-Ferric Podzol", "Placic Humo-Ferric Podzol", "Placic Humo-Ferric Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("DU", "Humo-Ferric Podzol", "Duric Humo-Ferric Podzol", "Duric Humo-Ferric Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("FR", "Humo-Ferric Podzol", "Fragic Humo-Ferric Podzol", "Fragic Humo-Ferric Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("LU", "Humo-Ferric Podzol", "Luvisolic Humo-Ferric Podzol", "Luvisolic Humo-Ferric Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Humo-Ferric Podzol", "Gleyed Humo-Ferric Podzol", "Gleyed Humo-Ferric Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLSM", "Humo-Ferric Podzol", "Gleyed Sombric Humo-Ferric Podzol", "Gleyed Sombric Humo-Ferric Podzol"));
            // "SM" is added after its own gleyed form "GLSM". Rows in a group do not have to put
            // the base code before the code built from it.
            entries.Add(new SoilSurvey_Chart_Entry("SM", "Humo-Ferric Podzol", "Sombric Humo-Ferric Podzol", "Sombric Humo-Ferric Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLOT", "Humo-Ferric Podzol", "Gleyed Ortstein Humo-Ferric Podzol", "Gleyed Ortstein Humo-Ferric Podzol"));
            // Regosol and Humic Regosol each hold four codes: a base "O" and "CU", the orthic
            // gleyed form "GL", and "GLCU" built from "GL" and "CU".
            entries.Add(new SoilSurvey_Chart_Entry("O", "Regosol", "Orthic Regosol", "Orthic Regosol"));
            entries.Add(new SoilSurvey_Chart_Entry("CU", "Regosol", "Cumulic Regosol", "Cumulic Regosol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Regosol", "Gleyed Regosol", "Gleyed Regosol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLCU", "Regosol", "Gleyed Cumulic Regosol", "Gleyed Cumulic Regosol"));
            // Humic Regosol uses the same four codes in the same order as Regosol.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Humic Regosol", "Orthic Humic Regosol", "Orthic Humic Regosol"));
            entries.Add(new SoilSurvey_Chart_Entry("CU", "Humic Regosol", "Cumulic Humic Regosol", "Cumulic Humic Regosol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Humic Regosol", "Gleyed Humic Regosol", "Gleyed Humic Regosol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLCU", "Humic Regosol", "Gleyed Cumulic Humic Regosol", "Gleyed Cumulic Humic Regosol"));
            // In the Solonetzic great groups the base codes name a color, such as "B" for Brown,
            // "DB" for Dark Brown and "BL" for Black. The gleyed codes put "GL" before a color
            // code, so "GLDB" is Gleyed Dark Brown.
            entries.Add(new SoilSurvey_Chart_Entry("B", "Solonetz", "Brown Solonetz", "Brown Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("DB", "Solonetz", "Dark Brown Solonetz", "Dark Brown Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("BL", "Solonetz", "Black Solonetz", "Black Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("A", "Solonetz", "Alkaline Solonetz", "Alkaline Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLB", "Solonetz", "Gleyed Brown Solonetz", "Gleyed Brown Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLDB", "Solonetz", "Gleyed Dark Brown Solonetz", "Gleyed Dark Brown Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLBL", "Solonetz", "Gleyed Black Solonetz", "Gleyed Black Solonetz"));
            // Solodized Solonetz adds the colors "DG" and "G" and their gleyed forms to the
            // Solonetz colors, but has no "A" row, so "A" is found only under Solonetz.
            entries.Add(new SoilSurvey_Chart_Entry("B", "Solodized Solonetz", "Brown Solodized Solonetz", "Brown Solodized Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("DB", "Solodized Solonetz", "Dark Brown Solodized Solonetz", "Dark Brown Solodized Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("BL", "Solodized Solonetz", "Black Solodized Solonetz", "Black Solodized Solonetz"));
            // "DG" is read as Dark Gray and "G" on the next row as Gray. So "GLG" is Gleyed Gray,
            // not a doubled "GL".
            entries.Add(new SoilSurvey_Chart_Entry("DG", "Solodized Solonetz", "Dark Gray Solodized Solonetz", "Dark Gray Solodized Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("G", "Solodized Solonetz", "Gray Solodized Solonetz", "Gray Solodized Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLB", "Solodized Solonetz", "Gleyed Brown Solodized Solonetz", "Gleyed Brown Solodized Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLDB", "Solodized Solonetz", "Gleyed Dark Brown Solodized Solonetz", "Gleyed Dark Brown Solodized Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLBL", "Solodized Solonetz", "Gleyed Black Solodized Solonetz", "Gleyed Black Solodized Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLDG", "Solodized Solonetz", "Gleyed Dark Gray Solodized Solonetz", "Gleyed Dark Gray Solodized Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLG", "Solodized Solonetz", "Gleyed Gray Solodized Solonetz", "Gleyed Gray Solodized Solonetz"));
            // Solod uses the same ten codes in the same order as Solodized Solonetz.
            entries.Add(new SoilSurvey_Chart_Entry("B", "Solod", "Brown Solod", "Brown Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("DB", "Solod", "Dark Brown Solod", "Dark Brown Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("BL", "Solod", "Black Solod", "Black Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("DG", "Solod", "Dark Gray Solod", "Dark Gray Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("G", "Solod", "Gray Solod", "Gray Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("GLB", "Solod", "Gleyed Brown Solod", "Gleyed Brown Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("GLDB", "Solod", "Gleyed Dark Brown Solod", "Gleyed Dark Brown Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("GLBL", "Solod", "Gleyed Black Solod", "Gleyed Black Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("GLDG", "Solod", "Gleyed Dark Gray Solod", "Gleyed Dark Gray Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("GLG", "Solod", "Gleyed Gray Solod", "Gleyed Gray Solod"));
            // Vertic Solonetz keeps only the three colors B, DB and BL and their gleyed forms, for
            // six codes.
            entries.Add(new SoilSurvey_Chart_Entry("B", "Vertic Solonetz", "Brown Vertic Solonetz", "Brown Vertic Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("DB", "Vertic Solonetz", "Dark Brown Vertic Solonetz", "Dark Brown Vertic Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("BL", "Vertic Solonetz", "Black Vertic Solonetz", "Black Vertic Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLB", "Vertic Solonetz", "Gleyed Brown Vertic Solonetz", "Gleyed Brown Vertic Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLDB", "Vertic Solonetz", "Gleyed Dark Brown Vertic Solonetz", "Gleyed Dark Brown Vertic Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("GLBL", "Vertic Solonetz", "Gleyed Black Vertic Solonetz", "Gleyed Black Vertic Solonetz"));
            // Vertisol and Humic Vertisol each hold "O", "GL" and "GLC". "GLC" carries the name
            // Gleysolic, while "GL" carries Gleyed.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Vertisol", "Orthic Vertisol", "Orthic Vertisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Vertisol", "Gleyed Vertisol", "Gleyed Vertisol"));
            // Within this great group no row has a bare "C" code, so "GLC" cannot be split into
            // "GL" plus a base code the way "GLR" or "GLCU" can.
            entries.Add(new SoilSurvey_Chart_Entry("GLC", "Vertisol", "Gleysolic Vertisol", "Gleysolic Vertisol"));
            // Humic Vertisol uses the same three codes and the same word order as Vertisol, with
            // only the great group text changed.
            entries.Add(new SoilSurvey_Chart_Entry("O", "Humic Vertisol", "Orthic Humic Vertisol", "Orthic Humic Vertisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Humic Vertisol", "Gleyed Humic Vertisol", "Gleyed Humic Vertisol"));
            entries.Add(new SoilSurvey_Chart_Entry("GLC", "Humic Vertisol", "Gleysolic Humic Vertisol", "Gleysolic Humic Vertisol"));
            // The final row is a placeholder: code "-", great group "N/A" and an empty name
            // string. It passes three arguments instead of four, so it uses a different form of
            // the entry constructor than every other row. Since it is added last, it stays at the
            // end of entries after all real subgroups.
            entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", ""));
        }
    }
}
