/*
 * Holds three area totals, and Clear resets each of them to zero.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;


public class LayerPrepResults
{
    public double BillingArea { get; set; }
    public double DemoArea { get; set; }
    public double NewGPSAcres { get; set; }

    public void Clear()
    {
        BillingArea = 0.0;
        DemoArea = 0.0;
        NewGPSAcres = 0.0;
    }
}
