/*
 * Plain data holder for one row of the root distribution table: the crop type, its display name,
 * six numeric parameters, a reported value and two citation strings, all kept in public mutable
 * fields.
 */
namespace CropRecordsPCL.Helper;

public class RootDistributionData
{
    public Crop.CropTypes val_type;
    public string val_seedName;
    public double val_da_cm;
    public double val_c_nounits;
    public double val_dmax_cm;
    public double val_d50_cm;
    public double val_d95_cm;
    public double val_NSE_nounits;
    public double val_dmaxReported_cm;
    public string val_authorOrPublication;
    public string val_source;
    /// <summary>
    /// Copies each argument into its field without checks; SeedStringName goes to val_seedName and
    /// dmaxReported goes to val_dmaxReported_cm.
    /// </summary>
    public RootDistributionData(Crop.CropTypes CropType, string SeedStringName, double da, double c, double dmax_cm, double d50_cm, double d95_cm, double NSE, double dmaxReported, string AuthorOrPublication, string Source)
    {
        val_type = CropType;
        val_seedName = SeedStringName;
        val_da_cm = da;
        val_c_nounits = c;
        val_dmax_cm = dmax_cm;
        val_d50_cm = d50_cm;
        val_d95_cm = d95_cm;
        val_NSE_nounits = NSE;
        val_dmaxReported_cm = dmaxReported;
        val_authorOrPublication = AuthorOrPublication;
        val_source = Source;
    }
}
