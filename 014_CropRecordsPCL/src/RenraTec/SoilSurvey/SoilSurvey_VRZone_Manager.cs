/*
 * Maps a full soil order name and a subgroup to a zone list string such as "3-6" or "9,10".
 * Chernozemic and Regosolic depend on the subgroup, five other orders always give "9,10", and
 * anything else, including a null order, gives an empty string.
 */
using System;


namespace RenraTec.SoilSurvey
{
    public static class SoilSurvey_VRZone_Manager
    {
        public static string VRZoneFromSoilOrderAndSubGroup(string order, string subGroup)
        {
            switch (order)
            {
	            case "Chernozemic":
		            return VRZoneForChernozem(subGroup);
	            case "Regosolic":
		            return VRZoneForRegosol(subGroup);
	            case "Gleysolic":
	            case "Luvisolic":
	            case "Vertisolic":
	            case "Solonetzic":
	            case "Organic":
		            return "9,10";
                }

            return "";
        }

        private static string VRZoneForChernozem(string subGroup)
        {
            // Words are checked left to right and the first match wins. "Gleyed Rego" gives "9,10"
            // from Gleyed, not "1,2" from Rego, and a subgroup with no listed word gives "".
            var names = subGroup.Split(' ');
            foreach (var name in names)
            {
                switch (name)
                {
                    case "Orthic":
                        return "3-6";
                    case "Rego":
                        return "1,2";
                    case "Calcareous":
                        return "1-3,9,10";
                    case "Eluviated":
                        return "7-10";
                    case "Vertic":
                    case "Gleyed":
                    case "Solonetzic":
                        return "9,10";
                }
            }

            return "";
        }

        private static string VRZoneForRegosol(string subGroup)
        {
            // The whole subgroup must match exactly, so "Gleyed Cumulic" needs its own case and
            // "Orthic Gleyed" gives "".
            switch (subGroup)
            {
                case "Orthic":
                    return "1-8";
                case "Cumulic":
                    return "3-8";
                case "Gleyed":
                case "Gleyed Cumulic":
                    return "9,10";
            }

            return "";
        }
    }

}
