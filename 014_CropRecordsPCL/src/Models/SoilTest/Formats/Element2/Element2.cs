/*
 * Turns Element2 CSV rows, each holding one parameter result, into one sample object per report
 * and site. Element2SampleDictionary.AddSample finds or creates the Element2Sample keyed by report
 * ID and by site ID with "Zone " removed. It then hands the row's parameter name, unit and result
 * to AddParameter, which stores the result in the matching string property. Row order matters,
 * because for four parameters the first value fills the main field and later ones fill the
 * _Subsoil field.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats.Element2;

/// <summary>
/// Every property defaults to an empty string, and AddParameter relies on that value to tell
/// whether a repeated parameter has already been seen.
/// </summary>
public class Element2Sample
{
  public void AddParameter(string parameterName, string unit, string result)
  {
    // * Double Quotes
    // -----------------------------------------------------
    // * Table 2
    // * Section Data
    // * Data must be in double quotes as some fields have commas which messes up the CSV file
    // * Report ID -> Sample ID -> Parameter
    // "012044152573950","1-1-1-1-1-3-1","Base saturation","%","86.3"

    parameterName = parameterName.Replace("\"", "");
    unit = unit.Replace("\"", "");
    result = result.Replace("\"", "");

    // Matching is exact and case-sensitive once the quotes are removed above; any name not listed
    // falls to the default and is dropped.
    switch (parameterName)
    {
      case "Base saturation":
        BaseSaturation_Percentage = result;
        break;
      case "Boron":
        Boron_PPM = result;
        break;
      case "Calcium":
        // Calcium, Magnesium, Potassium and Sodium split by unit: ppm goes to the _PPM property, %
        // goes to the _Percentage property, and any other unit leaves both untouched.
        if (unit == "ppm")
        {
          Calcium_PPM = result;
        }
        else if (unit == "%")
        {
          Calcium_Percentage = result;
        }
        break;
      case "CEC":
        CEC_MeqPer100g = result;
        break;
      case "Chloride":
        Chloride_MgPerKg = result;
        break;
      case "Copper":
        Copper_PPM = result;
        break;
      case "Electrical Conductivity":
        // The first value fills the main property and later ones go to the _Subsoil property, each
        // overwriting the last; an empty first result leaves the main field empty, so the next
        // value lands there instead. Nitrate - N, pH and Sulfate-S follow the same rule.
        if (this.ElectricalConductivity_dSPerM == "")
        {
          this.ElectricalConductivity_dSPerM = result;
        }
        else
        {
          ElectricalConductivity_dSPerM_Subsoil = result;
        }
        break;
      case "Iron":
        Iron_PPM = result;
        break;
      case "K/Mg Ratio":
        K_MgRatio = result;
        break;
      case "Magnesium":
        if (unit == "ppm")
        {
          Magnesium_PPM = result;
        }
        else if (unit == "%")
        {
          Magnesium_Percentage = result;
        }
        break;
      case "Manganese":
        Manganese_PPM = result;
        break;
      case "Nitrate - N":
        if (Nitrate_N_PPM == "")
        {
          Nitrate_N_PPM = result;
        }
        else
        {
          Nitrate_N_PPM_Subsoil = result;
        }
        break;
      case "Organic Matter":
        OrganicMatter_Percentage = result;
        break;
      case "pH":
        // For example, pH rows of 6.5 and then 7.1 for one sample give pH "6.5" and pH_Subsoil
        // "7.1".
        if (pH == "")
        {
          this.pH = result;
        }
        else
        {
          pH_Subsoil = result;
        }

        break;
      case "Phosphorus":
        Phosphorus_PPM = result;
        break;
      case "Potassium":
        if (unit == "ppm")
        {
          Potassium_PPM = result;
        }
        else if (unit == "%")
        {
          Potassium_Percentage = result;
        }
        break;
      case "Sodium":
        if (unit == "ppm")
        {
          Sodium_PPM = result;
        }
        else if (unit == "%")
        {
          Sodium_Percentage = result;
        }
        break;
      case "Sulfate-S":
        // Use the first one we get.
        if (Sulfate_S_PPM == "")
        {
          Sulfate_S_PPM = result;
        }
        else
        {
          Sulfate_S_PPM_Subsoil = result;
        }
        break;
      case "TEC":
        TEC_MeqPer100g = result;
        break;
      case "Zinc":
        Zinc_PPM = result;
        break;
      default:
        break;
    }
  }

  public string ReportId { get; set; } = "";
  public string SampleId { get; set; } = "";
  public string SiteId { get; set; } = "";
  public string BaseSaturation_Percentage { get; set; } = "";
  public string Boron_PPM { get; set; } = "";
  public string Calcium_PPM { get; set; } = "";
  public string Calcium_Percentage { get; set; } = "";
  public string CEC_MeqPer100g { get; set; } = "";
  public string Chloride_MgPerKg { get; set; } = "";
  public string Copper_PPM { get; set; } = "";
  public string ElectricalConductivity_dSPerM { get; set; } = "";
  public string Iron_PPM { get; set; } = "";
  public string K_MgRatio { get; set; } = "";
  public string Magnesium_PPM { get; set; } = "";
  public string Magnesium_Percentage { get; set; } = "";
  public string Manganese_PPM { get; set; } = "";
  public string Nitrate_N_PPM { get; set; } = "";
  public string OrganicMatter_Percentage { get; set; } = "";
  public string pH { get; set; } = "";
  public string Phosphorus_PPM { get; set; } = "";
  public string Potassium_PPM { get; set; } = "";
  public string Potassium_Percentage { get; set; } = "";
  public string Sodium_PPM { get; set; } = "";
  public string Sodium_Percentage { get; set; } = "";
  public string Sulfate_S_PPM { get; set; } = "";
  public string TEC_MeqPer100g { get; set; } = "";
  public string Zinc_PPM { get; set; } = "";
  public string ElectricalConductivity_dSPerM_Subsoil { get; set; } = "";
  public string Nitrate_N_PPM_Subsoil { get; set; } = "";
  public string pH_Subsoil { get; set; } = "";
  public string Sulfate_S_PPM_Subsoil { get; set; } = "";
}

public class Element2SampleDictionary
{
  /// <summary>
  /// A sample is identified by report plus site, not by SampleId: the first row for a key sets
  /// SampleId, and later rows with the same key but another SampleId join that sample without
  /// changing it.
  /// </summary>
  public void AddSample(
    Element2RowData rowData)
  {
    // ! Note the Zone
    var innerSiteId = rowData.SiteId.Replace("Zone ", "");

    // Replace strips every "Zone " occurrence, so site "Zone 3" is keyed as "3" and joins rows
    // that already say "3"; a null SiteId throws at that Replace.
    if (!SampleDictionary.TryGetValue((rowData.ReportId, innerSiteId), out Element2Sample? sample))
    {
      sample = new Element2Sample
      {
        ReportId = rowData.ReportId,
        SampleId = rowData.SampleId,
        SiteId = innerSiteId
      };

      SampleDictionary.Add((rowData.ReportId, innerSiteId), sample);
    }

    sample.AddParameter(rowData.ParameterName, rowData.Unit, rowData.Result);
  }

  public void AddSamples(
    List<Element2RowData> rowDataList)
  {
    // Rows are applied in list order, which decides which repeated values go to the main fields
    // and which go to the _Subsoil fields.
    foreach (var rowData in rowDataList)
    {
      AddSample(rowData);
    }
  }

  /// <summary>
  /// The key is a tuple of report ID and cleaned site ID; the property is getter-only, so the
  /// dictionary instance is fixed while callers can still change its entries.
  /// </summary>
  public Dictionary<(string ReportId, string SiteId), Element2Sample> SampleDictionary { get; } = new ();

  public List<Element2Sample> Samples = [];
}
