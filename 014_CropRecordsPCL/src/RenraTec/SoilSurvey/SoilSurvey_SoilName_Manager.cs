/*
 * Rewrites a soil name whose last space-separated word is an abbreviation of the form prefix.code
 * into words. GetSoilNameAbbreviation picks out that word, and ProcessSoilNameAbbreviation splits
 * it at the dot and looks up both halves. ReplaceSoilNameAbbreviations swaps the expansion in only
 * when both lookups succeed. For example, "Foo O.BC" becomes "Foo Orthic Brown Chernozem"; any
 * other input comes back unchanged.
 */
using System;

namespace RenraTec.SoilSurvey;

public static class SoilSurvey_SoilName_Manager
{
	/// <summary>
	/// Passing null throws a NullReferenceException once Split is reached. String.Replace changes
	/// every occurrence of the abbreviation, so a name that contains it twice has both replaced.
	/// </summary>
	public static string ReplaceSoilNameAbbreviations(string? soilName)
	{
		var retVal = soilName;
		var name = GetSoilNameAbbreviation(soilName!);

		if (name != "")
		{
            var processedAbbr = ProcessSoilNameAbbreviation(name);
			if (processedAbbr != "")
			{
				retVal = retVal!.Replace(name, processedAbbr);
			}
		}

		return retVal!;
    }

	/// <summary>
	/// Split always returns at least one element, so a last word always exists. It is chosen only
	/// if it has exactly one dot: "O.BC" qualifies, "O.B.C" does not, and a trailing space makes
	/// the last word empty, which returns "".
	/// </summary>
	private static string GetSoilNameAbbreviation(string soilName)
	{
		string retVal = "";
		var strings = soilName.Split(' ');
		if (strings.Length > 0)
		{
			var lastPortion = strings[strings.Length - 1];
			if (lastPortion.Contains(".") && lastPortion.Split('.').Length == 2)
			{
				retVal = lastPortion;
			}
		}
		return retVal;
	}

	/// <summary>
	/// Both halves must be known. "O." passes the dot check, but its empty second half finds no
	/// group, so nothing is replaced.
	/// </summary>
	private static string ProcessSoilNameAbbreviation(string soilNameAbbreviation)
	{
		string retVal = "";
		var strings = soilNameAbbreviation.Split('.');
		if (strings.Length == 2)
		{
			var lsGroup = LookupLSGroup(strings[0]);
			var lgGroup = LookupLGGroup(strings[1]);
			if (lsGroup != "" && lgGroup != "")
			{
				retVal = $"{lsGroup} {lgGroup}";
			}
		}
		return retVal;
	}

	/// <summary>
	/// Matching is exact and case-sensitive, so "bc" is not found. This table holds fewer codes
	/// than SoilSurvey_Chart_SoilGreatGroup, so codes such as MB or TC give "".
	/// </summary>
	private static string LookupLGGroup(string lg)
	{
		switch (lg)
		{
            case "BC":
	            return "Brown Chernozem";
            case "BLC":
	            return "Black Chernozem";
            case "DBC":
	            return "Dark Brown Chernozem";
            case "DGC":
	            return "Dark Gray Chernozem";
            case "EB":
	            return "Eutric Brunisol";
            case "F":
	            return "Fibrisol";
            case "G":
	            return "Gleysol";
            case "GL":
	            return "Gray Luvisol";
            case "H":
	            return "Humisol";
            case "HG":
	            return "Humic Gleysol";
            case "HR":
	            return "Humic Regosol";
            case "LG":
	            return "Luvic Gleysol";
            case "M":
	            return "Mesisol";
            case "R":
	            return "Regosol";
            case "SO":
	            return "Solod";
            case "SS":
	            return "Solodized Solonetz";
            case "SZ":
	            return "Solonetz";
            case "V":
	            return "Vertisol";
            case "GBL":
	            return "Gray Brown Luvisol";
            case "FO":
	            return "Folisol";
            default:
                return "";
		}
	}

	/// <summary>
	/// Reads the part before the dot, so GL here gives Gleyed while GL after the dot gives Gray
	/// Luvisol. GL and GLD both give Gleyed.
	/// </summary>
	private static string LookupLSGroup(string lg)
	{
		switch (lg)
		{
            case "B":
	            return "Brown";
            case "BL":
	            return "Black";
            case "BR":
	            return "Brunisolic";
            case "CA":
	            return "Calcareous";
            case "CU":
	            return "Cumulic";
            case "D":
	            return "Dark";
            case "DB":
	            return "Dark Brown";
            case "DG":
	            return "Dark Gray";
            case "E":
	            return "Eluviated";
            case "FI":
	            return "Fibric";
            case "G":
	            return "Gray";
            case "GL":
	            return "Gleyed";
            case "GLB":
	            return "Gleyed Brown";
            case "GLBL":
	            return "Gleyed Black";
            case "GLC":
	            return "Gleysolic";
            case "GLCA":
	            return "Gleyed Calcareous";
            case "GLCU":
	            return "Gleyed Cumulic";
            case "GLD":
	            return "Gleyed";
            case "GLDB":
	            return "Gleyed Dark Brown";
            case "GLDG":
	            return "Gleyed Dark Gray";
            case "GLE":
	            return "Gleyed Eluviated";
            case "GLR":
	            return "Gleyed Rego";
            case "GLSZ":
	            return "Gleyed Solonetzic";
            case "HU":
	            return "Humic";
            case "HY":
	            return "Hydric";
            case "LM":
	            return "Limnic";
            case "ME":
	            return "Mesic";
            case "O":
	            return "Orthic";
            case "R":
	            return "Rego";
            case "SZ":
	            return "Solonetzic";
            case "T":
	            return "Terric";
            case "TFI":
	            return "Terric Fibric";
            case "TY":
	            return "Typic";
            default:
                return "";
		}
	}
}
