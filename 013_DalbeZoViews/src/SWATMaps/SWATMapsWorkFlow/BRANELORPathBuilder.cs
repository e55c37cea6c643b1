/*
 * Maps a landform grid classification label to a short type prefix, with an unknown marker
 * returned for any other label.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
  public class BRANELORPathBuilder
  {
    public static string LMFeaturesTypePrefix(string landformGridClassification)
    {
      if (landformGridClassification == "LM Features") return "LM";
      if (landformGridClassification == "LM2 Features") return "LM2";

      return "_UNKNOWN_LM";
    }
  }
}
