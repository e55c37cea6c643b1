/*
 * Looks up a fertilizer's best price for a farm, crop year and application period and reports it
 * as a price per unit; FertilizerQuantity pairs a fertilizer with an amount.
 */
namespace CropRecordsPCL.Models
{
    public static class IFertilityPlan_Manager
    {
        public static PricePerQuantity PricePerUnit(this IFertilizer fertilizer, IFarm farm, int CropYear, string applicationPeriod)
        {
            var ppu = new PricePerQuantity();
            ppu.Price = 0;
            ppu.UnitPer = "lb";

            // Fall applications are priced in the year before the crop, so crop year 2025 with
            // "Fall" looks up 2024 prices. The match is case-sensitive, so "fall" is not shifted.
            if (string.Compare(applicationPeriod, "Fall") == 0)
                CropYear = CropYear - 1;

            // Any period other than "Fall", including null, is priced as Spring.
            Season season = Season.Spring;
            if (applicationPeriod == "Fall")
                season = Season.Fall;
            else if (applicationPeriod == "Spring")
                season = Season.Spring;

            var bestPrice = fertilizer.GetBestCurrentPriceForFarmAndSeason(farm, CropYear, season);

            // When no price is found, the result stays at price 0 per "lb" and
            // LbsPerImperialGallon is left unset.
            if (bestPrice != null)
            {
                ppu.LbsPerImperialGallon = fertilizer.LbsPerImperialGallon();
                ppu.Price = bestPrice.Price;
                // An unrecognised PriceUnit keeps the default "lb" while still taking the found
                // price.
                switch (bestPrice.PriceUnit)
                {
                    case "$/lb":
                        ppu.UnitPer = "lb";
                        break;
                    case "$/gal IMP":
                        ppu.UnitPer = "gal IMP";
                        break;
                    case "$/gal US":
                        ppu.UnitPer = "gal US";
                        break;
                    case "$/tonne":
                        ppu.UnitPer = "tonne";
                        break;
                    case "$/kg":
                        ppu.UnitPer = "kg";
                        break;
                }
            }

            return ppu;
        }
    }

    public class FertilizerQuantity
    {
        public IFertilizerProperties Fertilizer { get; set; }
        public Quantity Quantity { get; set; }
    }
}
