/*
 * Fills a lookup chart of lowercase horizon suffix codes, each with a short name and a longer
 * definition, and splits a horizon designation into the suffix codes it carries. Load sets the
 * chart name, description and two reference links. It then adds one entry per code to the
 * inherited entries list, ending with a "-" entry. HznSuf_To_Suffixes is static and does not read
 * the loaded chart. It keeps its own array of the same codes without "-", so a code added in Load
 * must also be added to that array, in the right position, before designations containing it are
 * split correctly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.SoilSurvey
{
    /// <summary>
    /// http://sis.agr.gc.ca/cansis/nsdb/soil/v2/slt/hzn_suf.html
    ///http://sis.agr.gc.ca/cansis/taxa/cssc3/chpt02_a.html#soilhorizons
    /// </summary>
    public class SoilSurvey_Chart_HznSuf : SoilSurvey_Chart
    {
        /// <summary>
        /// Fills the name, description, links and entries inherited from SoilSurvey_Chart. Entries
        /// are added in the order written here, which is alphabetical by code, with two-letter
        /// codes placed after the single letter they start with.
        /// </summary>
        protected override void Load()
        {
			// The chart name is the upper-case field code, while the description is the readable
			// title.
			ChartName = "HZNSUF";
			ChartDescription = "Horizon Suffix";
			// Each link is a pair: Item1 is the label shown to users and Item2 is the address.
			Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada", "http://sis.agr.gc.ca/cansis/nsdb/soil/v2/slt/hzn_suf.html"));
			Links.Add(new Tuple<string, string>("Canadian System of Soil Classification Chapter 2", "http://sis.agr.gc.ca/cansis/taxa/cssc3/chpt02_a.html#soilhorizons"));

			// Each entry takes the code, a short name and a full definition, in that order. For b
			// and cc the definition only repeats the name.
			entries.Add(new SoilSurvey_Chart_Entry("b", "Buried Soil Horizon", "Buried Soil Horizon"));
			// c, ca and cc share a first letter. The order in Load does not affect matching, but
			// HznSuf_To_Suffixes must test ca and cc before c.
			entries.Add(new SoilSurvey_Chart_Entry("c", "Cemented Pedogenic Horizon",
				"A cemented (irreversible) pedogenic horizon. Ortstein, placic and duric horizons of Podzolic soils, and a layer cemented by CaCO3 are examples"));
			// The thresholds and paired example percentages in this definition are stored only as
			// text. Nothing in this chart checks them against data.
			entries.Add(new SoilSurvey_Chart_Entry("ca", "Secondary Carbonate Enrichment",
				"A horizon of secondary carbonate enrichment in which the concentration of lime exceeds that in the unenriched parent material. It is more than 10 cm thick, and its CaCO3equivalent exceeds that of the parent material by at least 5% if the CaCO3 equivalent is less than 15% (13% vs 8%), or by at least 1/3 if the CaCO3 equivalent of the horizon is 15% or more (28% vs 21%). If no IC is present, this horizon is more than 10 cm thick and contains more than 5% by volume of secondary carbonates in concretions or in soft, powdery forms"));
			entries.Add(new SoilSurvey_Chart_Entry("cc", "Cemented (irreversible) pedogenic concretions", "Cemented (irreversible) pedogenic concretions"));
			entries.Add(new SoilSurvey_Chart_Entry("e", "Eluviation", "A horizon characterized by the eluviation of clay, Fe, Al, or organic matter alone or in combination. When dry, it is usually higher in color value by one or more units than an underlying B horizon. It is used with A (Ae or Ahe)"));


			// Long definitions are built into a local string first. The "\n\t" pieces put the Bf
			// and Bhf organic carbon ranges on their own indented lines, so any display of this
			// text needs to keep line breaks and tabs.
			string ftext = "A horizon enriched with amorphous material, principally Al and Fe combined with organic matter."
				+ "  It must have a hue of 7.5YR or redder, or its hue must be 10YR near the upper boundary and become yellower with depth."
				+ " When moist the chroma is higher than 3 or the value is 3 or less."
				+"It contains at least 0.6% pyrophosphate-extractable Al+Fe in textures finer than sand and 0.4% or more in sands (coarse sand, sand, fine sand, and very fine sand)."
				+ " The ratio of pyrophosphate-extractable Al+Fe to clay (≤ 0.002 mm) is more than 0.05 and organic C exceeds 0.5 %. "
				+ "Pyrophosphate-extractable Fe is at least 0.3%, or the ratio of organic C to pyrophosphate-extractable Fe is less than 20, or both are true."
				+ "It is used with B alone (Bf), with B and h (Bhf), with B and g (Bfg), and with other suffixes. These criteria do not apply to Bgf horizons. The following f horizons are differentiated on the basis of the organic C content: "
				+ " \n\tBf Horizon - 0.5-5% organic C\n\tBhf Horizon - more than 5% organic C\n"
				+"No minimum thickness is specified for a Bf or a Bhf horizon. Thin Bf and Bhf horizons do not qualify as podzolic B horizons as defined later in this chapter."
				+ " Some Ah and Ap horizons contain sufficient pyrophosphate-extractable Al+Fe to satisfy this criterion of f but are designated Ah or Ap. ";

			// The f definition combines f with B, h and g. HznSuf_To_Suffixes reports these as
			// separate codes in array order, so "Bhfg" gives f, g, h.
			entries.Add(new SoilSurvey_Chart_Entry("f", "Amorphus Enriched",ftext));

			// gtext is laid out as a nested list. "\n\t-" starts each designation, such as Aeg or
			// Bgf; "\n\t\t -" starts each numbered Bg criterion; space-padded lines continue an
			// item.
			string gtext = "A horizon characterized by gray colors, or prominent mottling, or both, indicating permanent or periodic intense reduction. Chromas of the matrix are generally 1 or less."
				+ " It is used with A and e (Aeg); B alone (Bg); B and f (Bfg, Bgf); B, h, and f (Bhfg); B and t (Btg); C alone (Cg); C and k (Ckg); and several others. In some reddish parent materials matrix colors of reddish hues and high chromas may persist despite long periods of reduction. In these soils, horizons are designated as g if there is gray mottling or marked bleaching on ped faces or along cracks. " +
				"\n\t-Aeg - This horizon must meet the definitions of A, e, and g " +
				"\n\t-Bg - This horizon is analogous to a Bm horizon but has colors indicating poor drainage " +
				"\n\t    and periodic reduction. It includes horizons occurring between A and C horizons in" +
				"\n\t    which the main features are as follows: " +
				"\n\t\t - (i) Colors of low chroma: that is, chromas of 1 or less, without mottles on ped surfaces" +
				"\n\t\t      or in the matrix if peds are lacking; or chromas of 2 or less in hues of 10YR or redder," +
				"\n\t\t      on ped surfaces or in the matrix if peds are lacking, accompanied by more prominent" +
				"\n\t\t      mottles than those in the C horizon; or hues bluer than 10Y, with or without mottles" +
				"\n\t\t      on ped surfaces or in the matrix if peds are lacking. " +
				"\n\t\t - (ii) Colors indicated in (i) and a change in structure from that of the C horizon " +
				"\n\t\t - (iii) Colors indicated in (i) and illuviation of clay too slight to meet the requirements of Bt," +
				"\n\t\t      or an accumulation of iron oxide too slight to meet the limits of Bgf " +
				"\n\t\t - (iv) Colors indicated in (i) and the removal of carbonates. Bg horizons occur in some" +
				"\n\t\t      Orthic Humic Gleysols and some Orthic Gleysols" +
				"\n\t-Bfg, Bhfg, Btg, and others - When used in any of these combinations, the limits set for f, hf, t " +
				"\n\t-    , and others must be met." +
				"\n\t-Bgf - The dithionite-extractable Fe of this horizon exceeds that of the IC by 1% or more." +
				"\n\t-      Pyrophosphate-extractable Al+Fe is less than the minimum limit specified for f horizons." +
				"\n\t-      This horizon occurs in Fera Gleysols and Fera Humic Gleysols and possibly below the Bfg of " +
				"\n\t-      gleyed Podzols. It is distinguished from the Bfg of gleyed Podzols on the basis of the " +
				"\n\t-      extractability of the Fe and Al. The Fe in the Bgf horizon is thought to have accumulated " +
				"\n\t-      as a result of the oxidation of ferrous iron. The iron oxide formed is not associated " +
				"\n\t-      intimately with organic matter or with Al and is sometimes crystalline. The Bgf horizons " +
				"\n\t-      are usually prominently mottled; more than half of the soil material occurs as mottles " +
				"\n\t-      of high chroma."+
				"\n\t-Cg, Ckg, Ccag, Csg, Csag - When g is used with C alone, or with C and one of the lowercase " +
				"\n\t       suffixes k, ca, s, or sa, the horizon must meet the definition for C and for the" +
				"\n\t       particular suffix as well as for g.";
			entries.Add(new SoilSurvey_Chart_Entry("g", "Gray Colors", gtext));


			// htext covers Ah, Ahe and Bh in full. For Bhf it only refers back to the f entry
			// instead of repeating that definition.
			string htext = "A horizon enriched with organic matter. It is used with A alone (Ah), or with A and e (Ahe), or with B alone (Bh), or with B and f (Bhf)." +
				"  Ah has a color value at least one unit lower than the underlying horizon or 0.5% more organic C than the IC or both." +
				"  It contains 17% or organic C by weight." +
				"  Ahe has undergone eluviation as evidenced, under natural conditions, by streaks and splotches of different shades of gray and often by platy structure. " +
				"It may be overlain by a dark-colored Ah and underlain by a light-colored Ae.  Bh contains more than 1% organic C, less than 0.3% pyrophosphate- extractable Fe, and has a ratio of organic C to pyrophosphate-extractable Fe of 20 or more. " +
				"Generally the color value and chroma are 3 or less when moist.  Bhf is defined under f.  ";
			entries.Add(new SoilSurvey_Chart_Entry("h", "Enriched With Organic Matter", htext));

			string jtext = "Place to the right of a suffix.  (Aej) is an elluvial horizon that is thin, discontinuous, or slightly discernible." +
				"  (Btj) some illuviation of clay but not enought to meet the limits of Bt.  (Btgj, Bmgj) mottled but don't meet Bg." +
				"  (Bfj) not enought Al+Fe for Bf, + color may not meet Bf.  (Btnj or Bnj) Insufficient solontzic B for Bn or Bnt.  " +
				" (Bvj) argillipedoturbation evident but the disruption of other horizons is insufficient to severely alter them.  ";
			// j is written after another suffix, but HznSuf_To_Suffixes ignores position, so "Btj"
			// yields j and t in array order.
			entries.Add(new SoilSurvey_Chart_Entry("j", "Limit Modifier", jtext));

			// k is a single letter with no longer code sharing its start, so it is matched
			// wherever it appears; "Ckg" yields g and k.
			entries.Add(new SoilSurvey_Chart_Entry("k", "Carbonate Present", "Denotes the presence of carbonate as indicated by visible effervescence when dilute HCI is added. It is used mostly with B and m (Bmk) or C (Ck) and occasionally with Ah or Ap (Ahk, Apk), or organic layers (Ofk, Omk)."));

			string mtext = "A horizon slightly altered by hydrolysis, oxidation, or solution, or all three to give a change in color or structure, or both." +
				"  It has the following properties: (1) Evidence of alteration in one of the following forms (Higher chromas and redder hues than the underlying horizons,Removal of carbonates either partially (Bmk) or completely (Bm),A change in structure from that of the original material).  " +
				"(2) Illuviation, if evident, too slight to meet the requirements of a Bt or a podzolic B.  " +
				"(3) Some weatherable minerals.  " +
				"(4) No cementation or induration and lacks a brittle consistence when moist." +
				"  This suffix can be used as Bm, Bmj, Bmk, and Bms";
			// Unlike ftext and gtext, mtext keeps its numbered properties (1) to (4) on one line,
			// separated by spaces rather than line breaks.
			entries.Add(new SoilSurvey_Chart_Entry("m", "Slightly Altered By Hydrolysis, Oxidation, or Solution", mtext));
			// n uses its opening definition sentence as its short name, so this name is much
			// longer than the names of the other entries.
			entries.Add(new SoilSurvey_Chart_Entry("n", "A horizon in which the ratio of exchangeable Ca to exchangeable Na is 10 or less.",
				"A horizon in which the ratio of exchangeable Ca to exchangeable Na is 10 or less. It must also have the following distinctive morphological characteristics: prismatic or columnar structure, dark coatings on ped surfaces, and hard to very hard consistence when dry. It is used with B as Bn or Bnt"));

			// p applies to A and O horizons. Because the uppercase master letter is ignored, "Ap"
			// yields p alone.
			entries.Add(new SoilSurvey_Chart_Entry("p", "Disturbed", "A horizon disturbed by man's activities such as cultivation, logging, and habitation. It is used with A and O."));


			// s, sa and ss share a first letter. HznSuf_To_Suffixes tests sa and ss before s, so
			// "Csa" yields sa alone while "Csk" yields k and s.
			entries.Add(new SoilSurvey_Chart_Entry("s", "Salts", "A horizon with salts, including gypsum, which may be detected as crystals or veins, as surface crusts of salt crystals, by depressed crop growth, or by the presence of salt-tolerant plants. It is commonly used with C and k (Csk) but can be used with any horizon or combination of horizon and lowercase suffix."));

			entries.Add(new SoilSurvey_Chart_Entry("sa", "Secondary Salts", "A horizon with secondary enrichment of salts more soluble than Ca and Mg carbonates; the concentration of salts exceeds that in the unenriched parent material. The horizon is at least 10 cm thick. The conductivity of the saturation extract must be at least 4 mS/cm and exceed that of the C horizon by at least one-third."));
			entries.Add(new SoilSurvey_Chart_Entry("ss", "> 2 Slickensides","Denotes the presence of several (more than two) slickensides.  Slickensides are shear surfaces, with an aerial extent of at least 4 cm2, that form when one soil mass moves over another." +
				" They commonly display unidirectional grooves parallel to the direction of movement and often occur at an angle of 20-60 degrees from the horizontal. Slickensides often intersect, resulting in the formation of wedge shaped aggregates that commonly occur in these soils"));
			entries.Add(new SoilSurvey_Chart_Entry("t", "Illuvial Enriched With Silicate Clay", "An illuvial horizon enriched with silicate clay"));

			// Of the examples named in this definition, HznSuf_To_Suffixes reads "Aeu" as e and u,
			// "Bfu" as f and u, and "Bcu" as c and u.
			entries.Add(new SoilSurvey_Chart_Entry("u", "Physical or Faunual Disruption", "A horizon that is markedly disrupted by physical or faunal processes other than cryoturbation or argillipedoturbation caused by Vertisolic processes. Evidence of marked disruption such as the inclusion of material from other horizons or the absence of the horizon must be evident in at least half of the cross section of the pedon. " +
				"Such turbation can result from a blowdown of trees, mass movement of soil on slopes, and burrowing animals.The u can be used with any horizon or subhorizon with the exception of A or B alone; e.g., Aeu, Bfu, Bcu."));


			string vtext = "A horizon affected by argillipedoturbation, as manifested by disruption and mixing caused by shrinking and swelling of the soil mass." +
				" It is characterized by the presence of the following: (1) Irregular shaped, randomly oriented, intrusions of displaced materials within the solum." +
				"  (2) Vertical cracks, often containing sloughed-in surface materials. " +
				"The disruption within this horizon is strong enough to prevent the development of horizons diagnostic of other orders, or if these horizons are present they are disrupted to the extent that they are no longer continuous and their orientation has been severely changed. It is used with B or BC horizons alone or in combination with other suffixes; e.g., Bv, Bvk, Bvg, Bvgj, BCvj, etc.  ";
			// vtext gives examples such as "BCvj". When that string is passed to
			// HznSuf_To_Suffixes, the uppercase B and C are skipped and j and v are returned, in
			// that order.
			entries.Add(new SoilSurvey_Chart_Entry("v", "Argillipedoturbation", vtext));


			entries.Add(new SoilSurvey_Chart_Entry("x", "Fragipan", "A horizon of fragipan character"));

			// "-" stands for not applicable and has an empty definition. It is absent from the
			// suffix array, so a designation of "-" yields an empty list.
			entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", ""));
		

		}


		/// <summary>
		/// Converts a horizon suffix string to the suffix codes it contains
		/// eg  Btgbj -> b, g, j, and t
		/// </summary>
		/// <param name="hznSuf"></param>
		/// <returns></returns>
		public static List<string> HznSuf_To_Suffixes(string hznSuf)
        {
			// Matches are collected in the order of the sufs array, not the order they appear in
			// hznSuf. An empty string returns an empty list, and a null argument throws at the
			// first Contains call.
			List<string> suffixes = new List<string>();

			// Each two-letter code comes before the single letter it starts with (ca and cc before
			// c, sa and ss before s). Once a longer code is found and removed, its letters cannot
			// be counted again: for "Bcc" the loop finds cc, leaves "B", and never reports c.
			string[] sufs = { "b", "ca", "cc", "c", "e", "f", "g", "h", "j", "k", "m", "n", "p", "sa", "ss", "s", "t", "u", "v", "x" };

			foreach (var s in sufs)
            {
				// string.Contains with a string argument compares ordinally and is case-sensitive.
				// Uppercase master letters such as B or C therefore never match the lowercase b or
				// c codes.
				if (hznSuf.Contains(s))
				{
					suffixes.Add(s);
					// Replace removes every occurrence, so a repeated code is reported once, and
					// later codes only see what remains. Trace for "Btgbj": b leaves "Btgj", g
					// leaves "Btj", j leaves "Bt", t leaves "B", giving b, g, j, t. Characters not
					// in the array are left behind and ignored. Reassigning the parameter does not
					// change the caller's string.
					hznSuf = hznSuf.Replace(s, "");
				}
			}

			return suffixes;
		}
	}
}
