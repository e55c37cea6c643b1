/*
 * Models a per-farm invoice. CompanyInvoiceData_Farm holds the farm's fields, per-acre unit prices
 * and all derived totals, and Recalculate rebuilds those totals from the field list plus a price
 * list's volume discount tiers. The farm's price properties must be set before Recalculate runs,
 * because it reads only the discount tiers from the price list. CompanyInvoiceData_Farm_Field
 * supplies the per-field acre counts that are summed. CompanyInvoiceData_Pricing and
 * CompanyInvoiceData_Pricing_Discount hold a rate table and discount tiers, but Recalculate reads
 * neither of them.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.Models.Invoicing.CompanyInvoice;

#pragma warning disable CS8618
/// <summary>
/// For each of the eleven billed services the farm keeps a unit price and four derived figures:
/// total acres, cost, discount and discounted cost. Only Recalculate fills the derived figures.
/// </summary>
public class CompanyInvoiceData_Farm
{
    public string Attn { get; set; } = "";
    public string FarmName { get; set; } = "";
    public string Address { get; set; } = "";
    /// <summary>
    /// Recalculate sums over this list, so an empty list yields zero acres, zero cost and no
    /// discount tier.
    /// </summary>
    public List<CompanyInvoiceData_Farm_Field> Fields { get; set; } = new List<CompanyInvoiceData_Farm_Field>();

    /// <summary>
    /// Per-acre unit prices, supplied by the caller. Recalculate multiplies each matching acre
    /// total by the price with the same suffix.
    /// </summary>
    public double NewAcres_FDC_Price { get; set; }
    public double NewAcres_ZoneCreate_Price { get; set; }
    public double NewAcres_GT_Price { get; set; }
    public double NewAcres_TechFee_Price { get; set; }
    public double NewAcres_Sampling_Price { get; set; }
    public double NewAcres_SoilTest_Price { get; set; }
    public double NewAcres_FertilityPlan_Price { get; set; }
    public double AnnualAcres_Sampling_Price { get; set; }
    public double AnnualAcres_SoilTest_Price { get; set; }
    public double AnnualAcres_FertPlan_Price { get; set; }
    public double AnnualAcres_TechFee_Price { get; set; }

    /// <summary>
    /// TotalSwatMapAcres sums the fields' AcresGPS, not any service-specific acre count. It is the
    /// only figure used to choose the volume discount tier.
    /// </summary>
    public double TotalSwatMapAcres { get; set; }
    public double TotalNewAcres_FDC { get; set; }
    public double TotalNewAcres_ZoneCreate { get; set; }
    public double TotalNewAcres_GT { get; set; }
    public double TotalNewAcres_TechFee { get; set; }
    public double TotalNewAcres_Sampling { get; set; }
    public double TotalNewAcres_SoilTest { get; set; }
    public double TotalNewAcres_FertilityPlan { get; set; }
    public double TotalAnnualAcres_Sampling { get; set; }
    public double TotalAnnualAcres_SoilTest { get; set; }
    public double TotalAnnualAcres_FertPlan { get; set; }
    public double TotalAnnualAcres_TechFee { get; set; }

    /// <summary>
    /// Each cost is that service's acre total times its unit price.
    /// </summary>
    public double TotalNewAcresCost_FDC { get; set; }
    public double TotalNewAcresCost_ZoneCreate { get; set; }
    public double TotalNewAcresCost_GT { get; set; }
    public double TotalNewAcresCost_TechFee { get; set; }
    public double TotalNewAcresCost_Sampling { get; set; }
    public double TotalNewAcresCost_SoilTest { get; set; }
    public double TotalNewAcresCost_FertilityPlan { get; set; }
    public double TotalAnnualAcresCost_Sampling { get; set; }
    public double TotalAnnualAcresCost_SoilTest { get; set; }
    public double TotalAnnualAcresCost_FertPlan { get; set; }
    public double TotalAnnualAcresCost_TechFee { get; set; }

    /// <summary>
    /// Discount amounts per service; the two tech-fee entries are always zero after Recalculate.
    /// </summary>
    public double TotalNewAcresDiscount_FDC { get; set; }
    public double TotalNewAcresDiscount_ZoneCreate { get; set; }
    public double TotalNewAcresDiscount_GT { get; set; }
    public double TotalNewAcresDiscount_TechFee { get; set; }
    public double TotalNewAcresDiscount_Sampling { get; set; }
    public double TotalNewAcresDiscount_SoilTest { get; set; }
    public double TotalNewAcresDiscount_FertilityPlan { get; set; }
    public double TotalAnnualAcresDiscount_Sampling { get; set; }
    public double TotalAnnualAcresDiscount_SoilTest { get; set; }
    public double TotalAnnualAcresDiscount_FertPlan { get; set; }
    public double TotalAnnualAcresDiscount_TechFee { get; set; }

    /// <summary>
    /// Cost minus discount per service, which for tech fees equals the full cost.
    /// </summary>
    public double TotalNewAcresDiscountedCost_FDC { get; set; }
    public double TotalNewAcresDiscountedCost_ZoneCreate { get; set; }
    public double TotalNewAcresDiscountedCost_GT { get; set; }
    public double TotalNewAcresDiscountedCost_TechFee { get; set; }
    public double TotalNewAcresDiscountedCost_Sampling { get; set; }
    public double TotalNewAcresDiscountedCost_SoilTest { get; set; }
    public double TotalNewAcresDiscountedCost_FertilityPlan { get; set; }
    public double TotalAnnualAcresDiscountedCost_Sampling { get; set; }
    public double TotalAnnualAcresDiscountedCost_SoilTest { get; set; }
    public double TotalAnnualAcresDiscountedCost_FertPlan { get; set; }
    public double TotalAnnualAcresDiscountedCost_TechFee { get; set; }

    /// <summary>
    /// VolumeDiscount is a percentage (10 means 10 percent). It and the bounds below are copied
    /// from the matched tier, or are zero when no tier matched.
    /// </summary>
    public double VolumeDiscount { get; set; }
    public double TotalCost { get; set; }
    public double TotalDiscount { get; set; }

    public double VolumeDiscountMinAcres { get; set; }
    public double VolumeDiscountMaxAcres { get; set; }
    public double TotalDiscountedCost { get; set; }

    /// <summary>
    /// Rebuilds every total in a fixed order: reset, sum field acres, price them, pick the tier,
    /// compute discounts, then subtract. Each step reads what the previous one wrote, so reordering
    /// breaks the results.
    /// </summary>
    public void Recalculate(CropRecordsPCL.ServerConnection.GetCompanyInvoicingPriceListsResultDTO priceList)
    {
        // The acre totals must start at zero because the loop below adds into them; without this
        // reset a second call would count every field twice.
        TotalSwatMapAcres = 0;
        TotalNewAcres_FDC = 0;
        TotalNewAcres_ZoneCreate = 0;
        TotalNewAcres_GT = 0;
        TotalNewAcres_TechFee = 0;
        TotalNewAcres_Sampling = 0;
        TotalNewAcres_SoilTest = 0;
        TotalNewAcres_FertilityPlan = 0;
        TotalAnnualAcres_Sampling = 0;
        TotalAnnualAcres_SoilTest = 0;
        TotalAnnualAcres_FertPlan = 0;
        TotalAnnualAcres_TechFee = 0;

        TotalNewAcresCost_FDC = 0;
        TotalNewAcresCost_ZoneCreate = 0;
        TotalNewAcresCost_GT = 0;
        TotalNewAcresCost_TechFee = 0;
        TotalNewAcresCost_Sampling = 0;
        TotalNewAcresCost_SoilTest = 0;
        TotalNewAcresCost_FertilityPlan = 0;
        TotalAnnualAcresCost_Sampling = 0;
        TotalAnnualAcresCost_SoilTest = 0;
        TotalAnnualAcresCost_FertPlan = 0;
        TotalAnnualAcresCost_TechFee = 0;

        TotalNewAcresDiscount_FDC = 0;
        TotalNewAcresDiscount_ZoneCreate = 0;
        TotalNewAcresDiscount_GT = 0;
        TotalNewAcresDiscount_TechFee = 0;
        TotalNewAcresDiscount_Sampling = 0;
        TotalNewAcresDiscount_SoilTest = 0;
        TotalNewAcresDiscount_FertilityPlan = 0;
        TotalAnnualAcresDiscount_Sampling = 0;
        TotalAnnualAcresDiscount_SoilTest = 0;
        TotalAnnualAcresDiscount_FertPlan = 0;
        TotalAnnualAcresDiscount_TechFee = 0;

        TotalNewAcresDiscountedCost_FDC = 0;
        TotalNewAcresDiscountedCost_ZoneCreate = 0;
        TotalNewAcresDiscountedCost_GT = 0;
        TotalNewAcresDiscountedCost_TechFee = 0;
        TotalNewAcresDiscountedCost_Sampling = 0;
        TotalNewAcresDiscountedCost_SoilTest = 0;
        TotalNewAcresDiscountedCost_FertilityPlan = 0;
        TotalAnnualAcresDiscountedCost_Sampling = 0;
        TotalAnnualAcresDiscountedCost_SoilTest = 0;
        TotalAnnualAcresDiscountedCost_FertPlan = 0;
        TotalAnnualAcresDiscountedCost_TechFee = 0;

        // Each field adds its GPS acres and each of its eleven service acre counts to the matching
        // farm total.
        foreach (var f in Fields)
        {
            TotalSwatMapAcres += f.AcresGPS;
            TotalNewAcres_FDC += f.NewAcres_FDC;
            TotalNewAcres_ZoneCreate += f.NewAcres_ZoneCreate;
            TotalNewAcres_GT += f.NewAcres_GT;
            TotalNewAcres_TechFee += f.NewAcres_TechFee;
            TotalNewAcres_Sampling += f.NewAcres_Sampling;
            TotalNewAcres_SoilTest += f.NewAcres_SoilTest;
            TotalNewAcres_FertilityPlan += f.NewAcres_FertilityPlan;
            TotalAnnualAcres_Sampling += f.AnnualAcres_Sampling;
            TotalAnnualAcres_SoilTest += f.AnnualAcres_SoilTest;
            TotalAnnualAcres_FertPlan += f.AnnualAcres_FertPlan;
            TotalAnnualAcres_TechFee += f.AnnualAcres_TechFee;
        }

        // For example, 120 FDC acres at a price of 3.50 give a TotalNewAcresCost_FDC of 420.
        TotalNewAcresCost_FDC = TotalNewAcres_FDC * NewAcres_FDC_Price;
        TotalNewAcresCost_ZoneCreate = TotalNewAcres_ZoneCreate * NewAcres_ZoneCreate_Price;
        TotalNewAcresCost_GT = TotalNewAcres_GT * NewAcres_GT_Price;
        TotalNewAcresCost_TechFee = TotalNewAcres_TechFee * NewAcres_TechFee_Price;
        TotalNewAcresCost_Sampling = TotalNewAcres_Sampling * NewAcres_Sampling_Price;
        TotalNewAcresCost_SoilTest = TotalNewAcres_SoilTest * NewAcres_SoilTest_Price;
        TotalNewAcresCost_FertilityPlan = TotalNewAcres_FertilityPlan * NewAcres_FertilityPlan_Price;
        TotalAnnualAcresCost_Sampling = TotalAnnualAcres_Sampling * AnnualAcres_Sampling_Price;
        TotalAnnualAcresCost_SoilTest = TotalAnnualAcres_SoilTest * AnnualAcres_SoilTest_Price;
        TotalAnnualAcresCost_FertPlan = TotalAnnualAcres_FertPlan * AnnualAcres_FertPlan_Price;
        TotalAnnualAcresCost_TechFee = TotalAnnualAcres_TechFee * AnnualAcres_TechFee_Price;

        // TotalCost is the sum of all eleven service costs before any discount.
        TotalCost = TotalNewAcresCost_FDC + TotalNewAcresCost_ZoneCreate + TotalNewAcresCost_GT +
                    TotalNewAcresCost_TechFee + TotalNewAcresCost_Sampling + TotalNewAcresCost_SoilTest +
                    TotalNewAcresCost_FertilityPlan + TotalAnnualAcresCost_Sampling + TotalAnnualAcresCost_SoilTest +
                    TotalAnnualAcresCost_FertPlan + TotalAnnualAcresCost_TechFee;

        // A tier matches when its MinAcres is below the swat-map total and its MaxAcres is at or
        // above it. With tiers 0–500 and 500–1000, a total of 500 picks the first tier and 500.5
        // the second. A total of 0 matches a tier starting at 0 only if its MinAcres is negative.
        // When tiers overlap, the first one in list order wins.
        var discount = priceList.VolumeDiscounts.FirstOrDefault(t => t.MinAcres < TotalSwatMapAcres && t.MaxAcres >= TotalSwatMapAcres);
        if (discount != null)
        {
            VolumeDiscount = discount.Discount;
            VolumeDiscountMinAcres = discount.MinAcres;
            VolumeDiscountMaxAcres = discount.MaxAcres;
        }
        else
        {
            // With no matching tier the discount is zero, so every discounted figure below equals
            // its full cost.
            VolumeDiscount = 0;
            VolumeDiscountMinAcres = 0;
            VolumeDiscountMaxAcres = 0;
        }

        // The percentage becomes a fraction: 10 becomes 0.1, so a cost of 420 gets a discount of
        // 42.
        var pc = VolumeDiscount / 100.0;
        TotalNewAcresDiscount_FDC = TotalNewAcresCost_FDC * pc;
        TotalNewAcresDiscount_ZoneCreate = TotalNewAcresCost_ZoneCreate * pc;
        TotalNewAcresDiscount_GT = TotalNewAcresCost_GT * pc;
        // Tech fees, both new and annual, get no volume discount. Their discount is set to zero
        // here and on the annual line, and their discounted cost is copied straight from the full
        // cost.
        TotalNewAcresDiscount_TechFee = 0;
        TotalNewAcresDiscount_Sampling = TotalNewAcresCost_Sampling * pc;
        TotalNewAcresDiscount_SoilTest = TotalNewAcresCost_SoilTest * pc;
        TotalNewAcresDiscount_FertilityPlan = TotalNewAcresCost_FertilityPlan * pc;
        TotalAnnualAcresDiscount_Sampling = TotalAnnualAcresCost_Sampling * pc;
        TotalAnnualAcresDiscount_SoilTest = TotalAnnualAcresCost_SoilTest * pc;
        TotalAnnualAcresDiscount_FertPlan = TotalAnnualAcresCost_FertPlan * pc;
        TotalAnnualAcresDiscount_TechFee = 0;

        // TotalDiscount sums the eleven per-service discounts, so the tech fees contribute
        // nothing.
        TotalDiscount = TotalNewAcresDiscount_FDC + TotalNewAcresDiscount_ZoneCreate + TotalNewAcresDiscount_GT +
                        TotalNewAcresDiscount_TechFee + TotalNewAcresDiscount_Sampling + TotalNewAcresDiscount_SoilTest +
                        TotalNewAcresDiscount_FertilityPlan + TotalAnnualAcresDiscount_Sampling + TotalAnnualAcresDiscount_SoilTest +
                        TotalAnnualAcresDiscount_FertPlan + TotalAnnualAcresDiscount_TechFee;

        // Continuing the example, 420 minus 42 leaves a discounted FDC cost of 378.
        TotalNewAcresDiscountedCost_FDC = TotalNewAcresCost_FDC - TotalNewAcresDiscount_FDC;
        TotalNewAcresDiscountedCost_ZoneCreate = TotalNewAcresCost_ZoneCreate - TotalNewAcresDiscount_ZoneCreate;
        TotalNewAcresDiscountedCost_GT = TotalNewAcresCost_GT - TotalNewAcresDiscount_GT;
        TotalNewAcresDiscountedCost_TechFee = TotalNewAcresCost_TechFee;
        TotalNewAcresDiscountedCost_Sampling = TotalNewAcresCost_Sampling - TotalNewAcresDiscount_Sampling;
        TotalNewAcresDiscountedCost_SoilTest = TotalNewAcresCost_SoilTest - TotalNewAcresDiscount_SoilTest;
        TotalNewAcresDiscountedCost_FertilityPlan = TotalNewAcresCost_FertilityPlan - TotalNewAcresDiscount_FertilityPlan;
        TotalAnnualAcresDiscountedCost_Sampling = TotalAnnualAcresCost_Sampling - TotalAnnualAcresDiscount_Sampling;
        TotalAnnualAcresDiscountedCost_SoilTest = TotalAnnualAcresCost_SoilTest - TotalAnnualAcresDiscount_SoilTest;
        TotalAnnualAcresDiscountedCost_FertPlan = TotalAnnualAcresCost_FertPlan - TotalAnnualAcresDiscount_FertPlan;
        TotalAnnualAcresDiscountedCost_TechFee = TotalAnnualAcresCost_TechFee;
        
        // This equals TotalCost minus TotalDiscount, apart from floating-point rounding.
        TotalDiscountedCost = TotalNewAcresDiscountedCost_FDC + TotalNewAcresDiscountedCost_ZoneCreate + TotalNewAcresDiscountedCost_GT +
                        TotalNewAcresDiscountedCost_TechFee + TotalNewAcresDiscountedCost_Sampling + TotalNewAcresDiscountedCost_SoilTest +
                        TotalNewAcresDiscountedCost_FertilityPlan + TotalAnnualAcresDiscountedCost_Sampling + TotalAnnualAcresDiscountedCost_SoilTest +
                        TotalAnnualAcresDiscountedCost_FertPlan + TotalAnnualAcresDiscountedCost_TechFee;
    }
}

/// <summary>
/// One field row on a farm invoice. AcresGPS feeds TotalSwatMapAcres, and each NewAcres_ or
/// AnnualAcres_ value feeds the farm total with the same suffix.
/// </summary>
public class CompanyInvoiceData_Farm_Field
{
    public Guid FieldID { get; set; } = Guid.Empty;
    public string FieldName { get; set; } = "";
    public double AcresGPS { get; set; }
    /// <summary>
    /// Recalculate does not read these flags; they affect the totals only if the acre values below
    /// are set to match them.
    /// </summary>
    public bool FirstYearVR { get; set; }
    public bool NeedsSwatMapsCreated { get; set; }
    public bool SwatMapsCreated { get; set; }
    public bool NeedsMapped { get; set; }
    public bool Mapped { get; set; }
    public bool MappedWithLorbeBexOnFarmersEquipment { get; set; }
    public bool NeedsSampled { get; set; }
    public bool Sampled { get; set; }
    public bool VRAndFertilityPlans { get; set; }
    public double NewAcres_FDC { get; set; }
    public double NewAcres_ZoneCreate { get; set; }
    public double NewAcres_GT { get; set; }
    public double NewAcres_TechFee { get; set; }
    public double NewAcres_Sampling { get; set; }
    public double NewAcres_SoilTest { get; set; }
    public double NewAcres_FertilityPlan { get; set; }
    public double AnnualAcres_Sampling { get; set; }
    public double AnnualAcres_SoilTest { get; set; }
    public double AnnualAcres_FertPlan { get; set; }
    public double AnnualAcres_TechFee { get; set; }

    /// <summary>
    /// Recalculate neither sets nor reads these per-field fee totals.
    /// </summary>
    public double TotalNewFees { get; set; }
    public double TotalAnnualFees { get; set; }
    public double TotalAdditionalFees { get; set; }
    public double TotalFees { get; set; }
}

/// <summary>
/// A per-acre rate table. Some of its categories, such as FT1, FT2, Rx, scouting, TEC, LorbeBex and
/// ExtraRx, have no matching price property on CompanyInvoiceData_Farm.
/// </summary>
public class CompanyInvoiceData_Pricing
{
    public double NewAcres_FDC { get; set; }
    public double NewAcres_FertPlan { get; set; }
    public double NewAcres_FT1 { get; set; }
    public double NewAcres_FT2 { get; set; }
    public double NewAcres_GT { get; set; }
    public double NewAcres_Rx { get; set; }
    public double NewAcres_Sampling { get; set; }
    public double NewAcres_SoilTest { get; set; }
    public double NewAcres_TechFee { get; set; }
    public double NewAcres_ZoneCreate { get; set; }

    public double AnnualAcres_FertPlan { get; set; }
    public double AnnualAcres_FT1 { get; set; }
    public double AnnualAcres_FT2 { get; set; }
    public double AnnualAcres_Rx { get; set; }
    public double AnnualAcres_Sampling { get; set; }
    public double AnnualAcres_SoilTest { get; set; }
    public double AnnualAcres_TechFee { get; set; }

    public double ScoutingAcres_Spring { get; set; }
    public double ScoutingAcres_Fall { get; set; }

    public double NewAcres_TEC_FDC { get; set; }
    public double NewAcres_TEC_FertPlan { get; set; }
    public double NewAcres_TEC_FT1 { get; set; }
    public double NewAcres_TEC_FT2 { get; set; }
    public double NewAcres_TEC_GT { get; set; }
    public double NewAcres_TEC_Rx { get; set; }
    public double NewAcres_TEC_Sampling { get; set; }
    public double NewAcres_TEC_SoilTest { get; set; }
    public double NewAcres_TEC_TechFee { get; set; }
    public double NewAcres_TEC_ZoneCreate { get; set; }

    public double LorbeBexAcres_FDC { get; set; }
    public double LorbeBexAcres_FertPlan { get; set; }
    public double LorbeBexAcres_FT1 { get; set; }
    public double LorbeBexAcres_FT2 { get; set; }
    public double LorbeBexAcres_GT { get; set; }
    public double LorbeBexAcres_Rx { get; set; }
    public double LorbeBexAcres_Sampling { get; set; }
    public double LorbeBexAcres_SoilTest { get; set; }
    public double LorbeBexAcres_TechFee { get; set; }
    public double LorbeBexAcres_ZoneCreate { get; set; }

    public double ExtraRx { get; set; }

    /// <summary>
    /// Starts as an empty list, never null.
    /// </summary>
    public List<CompanyInvoiceData_Pricing_Discount> Discounts { get; set; } = new List<CompanyInvoiceData_Pricing_Discount>();
}

/// <summary>
/// Shaped like the tiers Recalculate reads from the price list (MinAcres, MaxAcres and a percentage
/// Discount), although Recalculate does not take this type.
/// </summary>
public class CompanyInvoiceData_Pricing_Discount
{
    public double MinAcres { get; set; }
    public double MaxAcres { get; set; }
    public double Discount { get; set; }
}
#pragma warning restore CS8618
