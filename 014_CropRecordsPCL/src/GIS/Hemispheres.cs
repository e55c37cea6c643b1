/*
 * Reports whether a country name is in a fixed set of southern-hemisphere countries, matching
 * without regard to case. A null name gives false.
 */
using System.Collections.Frozen;

namespace CropRecordsPCL.GIS {
  public static class Hemispheres {
    /// <summary>
    /// Names are lowercased once when the set is built, so that lowercased input can match them.
    /// </summary>
    private static FrozenSet<string> SouthernCountries { get; } = new HashSet<string>{
      "Angola", "Antarctica", "Argentina", "Australia", "Bolivia", "Botswana", "Brazil", "Burundi", "Chile", "Comoros", "East Timor", "Eswatini", "Fiji", "Lesotho", "Madagascar", "Malawi", "Mauritius", "Mozambique", "Nauru", "New Zealand", "Papua New Guinea", "Paraguay", "Peru", "Rwanda", "Samoa", "Seychelles", "Solomon Islands", "South Africa", "Tanzania", "Tuvalu", "Uruguay", "Vanuatu", "Zambia", "Zimbabwe"
    }.Select(x => x.ToLower()).ToFrozenSet();

    public static bool InSouthernHemisphere(string country) => country != null && SouthernCountries.Contains(country.ToLower());
  }
}
