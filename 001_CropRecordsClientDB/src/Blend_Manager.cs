using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Fertilizer.BlendFertilizer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Extension helpers for a blend: its custom products, fertilizer names, count, price and write
    /// access.
    /// </summary>
    public static class Blend_Manager
    {
        /// <summary>
        /// The live, non-obsolete custom products (blend fertilizers) of the blend.
        /// </summary>
        public static List<BlendFertilizer> GetBlendFertilizers(this Blend blend)
        {
            List<BlendFertilizer> rslt = new List<BlendFertilizer>();
            string qry = "SELECT blendfertilizerid FROM blendfertilizers WHERE blendid=@blendid and deleted=0 and obsolete=0";
            using (SQLiteConnection conn = new SQLiteConnection(blend.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                {
                    cmd.Parameters.AddWithValue("@blendid", blend.BlendID);
                    using (DataTable dt = new DataTable())
                    using (SRSQLiteDataAdapter adapt = new SRSQLiteDataAdapter(cmd, blend.TimingLogger))
                    {
                        adapt.Fill(dt);
                        foreach (DataRow dr in dt.Rows)
                        {
                            rslt.Add(new BlendFertilizer(blend.DBInfo, (Guid)dr["blendfertilizerid"]));
                        }
                    }
                }
                conn.Close();
            }
            return rslt;
        }

        /// <summary>
        /// Fertilizer slots and custom products that hold a positive share.
        /// </summary>
        public static int FertilizerCount(this Blend blend)
        {
            return BlendPropertiesExtensions.FertilizerCount(blend, blend.GetBlendFertilizers());
        }

        public static string FertilizerName1(this Blend blend) { return FertilizerName(blend, blend.FertilizerID1); }
        public static string FertilizerName2(this Blend blend) { return FertilizerName(blend, blend.FertilizerID2); }
        public static string FertilizerName3(this Blend blend) { return FertilizerName(blend, blend.FertilizerID3); }
        public static string FertilizerName4(this Blend blend) { return FertilizerName(blend, blend.FertilizerID4); }
        public static string FertilizerName5(this Blend blend) { return FertilizerName(blend, blend.FertilizerID5); }
        public static string FertilizerName6(this Blend blend) { return FertilizerName(blend, blend.FertilizerID6); }

        /// <summary>
        /// An empty slot has an empty name.
        /// </summary>
        private static string FertilizerName(Blend blend, Guid fertilizerID)
        {
            return fertilizerID == Guid.Empty ? "" : new Fertilizer(blend.DBInfo, fertilizerID).FertilizerName;
        }

        /// <summary>
        /// The price for the crop year, taken on the day the blend's application period is priced
        /// (fall on September 15 of the year before, otherwise May 15 of the year), as for single
        /// fertilizers.
        /// </summary>
        public static PricePerQuantity PricePerUnit(this Blend blend, int cropYear)
        {
            DateTime priceDate = blend.ApplicationPeriod == "Fall" ? new DateTime(cropYear - 1, 9, 15) : new DateTime(cropYear, 5, 15);
            return blend.PricePerUnit(priceDate);
        }

        /// <summary>
        /// Price per lb of blend on the date: each fertilizer's and custom product's best farm
        /// price per lb times its share of the blend.
        /// </summary>
        public static PricePerQuantity PricePerUnit(this Blend blend, DateTime priceDate)
        {
            double price = 0;
            Guid[] fertilizerIDs = blend.GetFertilizers();
            double[] fertilizerPcts = blend.GetFertilizerPcts();
            for (int slot = 0; slot < fertilizerIDs.Length; slot++)
            {
                if (fertilizerIDs[slot] != Guid.Empty && fertilizerPcts[slot] > 0)
                {
                    var fertilizer = new Fertilizer(blend.DBInfo, fertilizerIDs[slot]);
                    price += fertilizer.ProductPricePerLb(fertilizer.GetBestCurrentPriceForFarmAndDate(blend.FarmID, priceDate)) * fertilizerPcts[slot] / 100;
                }
            }
            foreach (BlendFertilizer blendFertilizer in blend.GetBlendFertilizers())
            {
                if (blendFertilizer.BlendPercent > 0)
                {
                    price += blendFertilizer.ProductPricePerLb(blendFertilizer.GetBestCurrentPriceForFarmAndDate(blend.FarmID, priceDate)) * blendFertilizer.BlendPercent / 100;
                }
            }
            return new PricePerQuantity { Price = price, UnitPer = "lb", LbsPerImperialGallon = blend.LbsPerImperialGallon() };
        }

        /// <summary>
        /// Write access follows the blend's farm.
        /// </summary>
        public static bool UserHasWriteAccess(this Blend blend, Contact contact)
        {
            return Farm_Manager.UserHasWriteAccess(blend.Farm, contact);
        }
    }
}
