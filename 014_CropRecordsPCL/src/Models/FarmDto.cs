/*
 * Carries a farm's settings: identity, location, time zone, UTM zone, area unit, soil test
 * sampling defaults and ownership. FarmName and AcresUnit carry Required attributes, which reject
 * null, empty or whitespace text, but only when DataAnnotations validation is run. Apart from
 * SoilTestSampleUnit and the polygrid strategy default, strings start null. FarmCreateDto and
 * FarmUpdateDto derive from it.
 */
using System.ComponentModel.DataAnnotations;
namespace CropRecordsPCL.Models;

/// <summary>
/// Used for Dynamics planning
/// </summary>
public class FarmDto : IFarmProperties
{
    #region IProperties

    public Guid FarmID { get; set; }

    [Required(ErrorMessage = "Name cannot be empty.")]
    public string FarmName { get; set; }

    public string SoilTestPrefix { get; set; }
    public string Country { get; set; }
    public Guid OwnedByCompanyID { get; set; }
    public bool TestFarm { get; set; }
    public string Location { get; set; }
    public string Province { get; set; }
    public string City { get; set; }
    public bool ListInDirectory { get; set; }
    public string TimeZone { get; set; }
    public double Acres { get; set; }

    [Required(ErrorMessage = "Default Units cannot be empty.")]
    public string AcresUnit { get; set; }

    public string UTMZone { get; set; }
    public long SoilTestSampleDepth0 { get; set; }
    public long SoilTestSampleDepth1 { get; set; }

    public string SoilTestSampleUnit { get; set; } = "";
    public Guid PrimaryServiceProviderID { get; set; }
    public string FileSyncDirectoryName { get; set; }
    public string PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; } = string.Empty;

    public double PolygridSoilTestAreaPerSampleDefault { get; set; }
    public string ShortFarmName { get; set; }

    #endregion IProperties
}
