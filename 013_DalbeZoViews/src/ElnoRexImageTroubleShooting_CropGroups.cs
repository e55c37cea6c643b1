/*
 * Holds a fixed list of crop group names in one shared field; readonly stops the field being
 * replaced, but entries can still be added or removed.
 */
using System.Collections.Generic;

/// <summary>
/// List of CropGroups
/// </summary>
static public class ElnoRexImageTroubleShooting_CropGroups
{
    /// <summary>
    /// Besides crop names, the list includes "Other" and "Fallow", and the entries are not in
    /// alphabetical order.
    /// </summary>
    static public readonly List<string> CropGroups = new List<string>()
    {
        "CWRW Winter Wheat",
        "Feed Barley",
        "CEHRW Wheat",
        "Fabas",
        "Flax",
        "CWRS Wheat",
        "Canola",
        "Durum",
        "Canary Seed",
        "Forage",
        "Potato",
         "Other",
       "Mustard",
        "CWSWS Wheat",
        "CWSW Wheat",
        "Oats",
        "Malt Barley",
        "Winter Wheat",
        "CPSR Wheat",
        "Barley",
        "CESRW Winter Wheat",
        "Beans",
        "Chickpea",
        "Soybean",
        "Triticale",
        "Wheat",
        "CPS Wheat",
        "Corn",
        "Lentils",
        "Fallow",
        "Peas",
        "CNHR Wheat",
        "Alfalfa",
        "Rye"
    };
}
