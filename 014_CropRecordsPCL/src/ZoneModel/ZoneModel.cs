/*
 * Converts zone-grid unit choices into strings. One overload maps each TypeOfZoneGrid value to a
 * fixed label and throws for any other value. The other two methods take a list of
 * ZoneUnitPrecisionColorType entries and a label built from fullName, a space, and the unit's
 * shortRepresentation in parentheses. The first entry that matches yields either that
 * shortRepresentation or a file-name form of its shortName. Both methods treat "choose units" in
 * any casing as a special case, and both throw when no entry matches.
 */
using System;
using System.ComponentModel;
using NetTopologySuite.Geometries;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.ZoneModel
{
    public class ZoneUnitPrecisionColorType
    {
        /// <summary>
        /// fullName together with unit.shortRepresentation forms the label that the lookups match,
        /// and shortName supplies the file name.
        /// </summary>
        public string shortName;
        public string fullName;
        public Units unit;
        public int decimalPrecision;
        public GridColorMapTypes colorType;
    };

    public class ZoneModel
    {

        public static string GetStringUnitsOfTypeOfZoneGrid(TypeOfZoneGrid t)
        {
            string retVal;
            switch (t)
            {
                case TypeOfZoneGrid.mmPerHr: retVal = "mm/hr"; break;
                case TypeOfZoneGrid.nounits: retVal = "nounits"; break;
                case TypeOfZoneGrid.chooseunits: retVal = "Choose Units"; break;
                case TypeOfZoneGrid.percent: retVal = "%"; break;
                case TypeOfZoneGrid.percentByVolume: retVal = "%Vol"; break;
                case TypeOfZoneGrid.undefined: retVal = "undefined"; break;
                case TypeOfZoneGrid.zone: retVal = "zone"; break;
                default:
                    throw new Exception("There isn't a string representation for the unit TypeOfZoneGrid type enumeration " + t.ToString());
            }
            return retVal;
        }


        public static string GetStringUnitsOfTypeOfZoneGrid(BindingList<ZoneUnitPrecisionColorType> AllUnitDetails, string t)
        {
            // ToLower makes Choose Units or CHOOSE UNITS match too. A null t throws here, before
            // the list is read.
            if (t.ToLower() == "choose units") return "choose units";
            foreach (ZoneUnitPrecisionColorType item in AllUnitDetails)
            {
                // Example: fullName Soil Moisture with shortRepresentation %Vol matches "Soil
                // Moisture (%Vol)" and returns %Vol. If entries repeat, the first match wins.
                if (item.fullName + " (" + item.unit.shortRepresentation + ")" == t) return item.unit.shortRepresentation;

            }

            throw new Exception("There isn't a string representation for the unit string type enumeration " + t);
        }

        public static string GetFilenameOfTypeOfZoneGrid(BindingList<ZoneUnitPrecisionColorType> AllUnitDetails, string t)
        {
            if (t.ToLower() == "choose units") return "UNKNOWN";
            foreach (ZoneUnitPrecisionColorType item in AllUnitDetails)
            {
                if (item.fullName + " (" + item.unit.shortRepresentation + ")" == t)
                {
                    var retVal = item.shortName;
                    // Only spaces are replaced, so shortName Soil Moisture becomes Soil_Moisture
                    // and other characters pass through unchanged.
                    retVal = retVal.Replace(" ", "_");
                    return retVal;

                }

            }
            throw new Exception("There isn't a string representation for the unit string type enumeration " + t);
        }


    }




}
