using System.Collections.Generic;

namespace DalbeZo.Services
{
  /// <summary>
  /// Abstract with a protected constructor so it serves only as a holder of static titles.
  /// </summary>
  public abstract class KmzConsts
  {
    protected KmzConsts() { }

    /// <summary>
    /// Keys are detection type strings shared with ReportConsts.ElnoRexReportLabels; the titles
    /// differ in wording and scale, for example plantspera reads 10,000 Plants / Acre here but
    /// 1,000 Plants / Acre in the report labels.
    /// </summary>
    public static readonly Dictionary<string, string> KmzTitles = new Dictionary<string, string>()
    {
      {"cropearlystage", "Early Stage Crop Coverage %" },
      {"cropmidstage", "Mid Stage Crop Coverage %" },
      {"weedsearlystage", "Early Stage Weeds Coverage %" },
      {"weedsmidstage", "Mid Stage Weeds Coverage %" },
      
      {"plantspera", "10,000 Plants / Acre" },
      {"plantsperf", "Plants / Square Foot" },
      {"plantspace", "Plant Spacing" },
      {"plantcount", "Plant Count" },
      {"totalplants", "Total Plants" },
      {"plantinrow", "Plants In Rows" },
      
      {"crop", "Crop Coverage %" },
      {"weeds", "Weeds Coverage %" },
      {"grassyweeds", "Grassy Weeds Coverage %" },
      {"vegetation", "Vegetation Coverage %" },
      {"baresoil", "Bare Soil Coverage %" },
      {"kochia", "Kochia Coverage %" },
    };
  }
}
