/*
 * Looks up the prices of a blend fertilizer for a farm from the price lists the farm is permitted
 * to use, as extension methods on BlendFertilizer. GetPricesForFarm reads prices from the farm's
 * non-default lists, and GetDefaultPrices reads them from its default lists. Both filter out
 * deleted or inactive permissions, lists and prices. GetBestCurrentPriceForFarmAndDate picks the
 * cheapest farm price valid on a date and falls back to GetBestDefaultPriceForDate only when no
 * farm price covers that date. The season overload first turns a year and season into a fixed
 * date. Each query opens its own connection from the blend fertilizer's DBInfo.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class BlendFertilizer_Manager
    {

        /// <summary>
        /// Returns an empty list when either ID is empty. Each matching price id is loaded into a
        /// ProductPrice, and prices whose Load returns false are dropped, so the list can be
        /// shorter than the row count.
        /// </summary>
        public static List<ProductPrice> GetPricesForFarm(this BlendFertilizer blendFertilizer, Guid FarmID)
        {
            
            List<ProductPrice> rslt = new List<ProductPrice>();

            if (FarmID != Guid.Empty && blendFertilizer.BlendFertilizerID != Guid.Empty)
            {
                string qry =
                    "SELECT productprices.productpriceid "
                    + "FROM pricelistpermissions "
                    + "INNER JOIN pricelists ON pricelistpermissions.pricelistid = pricelists.pricelistid "
                    + "INNER JOIN productprices ON pricelists.pricelistid = productprices.pricelistid "
                    + "WHERE (pricelistpermissions.deleted = 0) AND (pricelistpermissions.active=1) AND (pricelistpermissions.partyid=@farmid) AND (pricelists.deleted=0) AND (pricelists.active=1) AND (pricelists.defaultpricelist=0) AND (productprices.deleted=0) AND (productprices.productid=@blendfertilizerid) ";

                using (SQLiteConnection conn = new SQLiteConnection(blendFertilizer.DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@blendfertilizerid", blendFertilizer.BlendFertilizerID);

                        using (DataTable dt = new DataTable())
                        {

                            using (SRSQLiteDataAdapter adapt = new SRSQLiteDataAdapter(cmd, blendFertilizer.TimingLogger))
                            {
                                adapt.Fill(dt);

                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            // The id is parsed from the column's text form; a
                                            // value that is not a GUID string throws
                                            // FormatException.
                                            Guid prid = new Guid(dr["productpriceid"].ToString());
                                            ProductPrice pr = new ProductPrice(blendFertilizer.DBInfo);
                                            if (pr.Load(prid))
                                            {
                                                rslt.Add(pr);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            return rslt;
        }

        /// <summary>
        /// Both date bounds are inclusive. For example, covering prices 12.5, 10.0 and 10.0 give
        /// the first 10.0, because only a strictly lower price replaces the current pick. The
        /// Farm_Desktop is used only by the fallback.
        /// </summary>
        public static ProductPrice GetBestCurrentPriceForFarmAndDate(this BlendFertilizer blendFertilizer, Guid FarmID, DateTime PriceDate)
        {

            Farm_Desktop f = new Farm_Desktop(blendFertilizer.DBInfo, FarmID);

            List<ProductPrice> prices = blendFertilizer.GetPricesForFarm(FarmID);

            ProductPrice rslt = new ProductPrice(blendFertilizer.DBInfo);
            Boolean FoundRelatedPrice = false;
            // Only a price below this starting bound can become the result.
            double LowestPrice = 1000000;
            foreach (ProductPrice pr in prices)
            {
                if (pr.DateFrom <= PriceDate & pr.DateTo >= PriceDate)
                {
                    if (pr.Price < LowestPrice)
                    {
                        LowestPrice = pr.Price;
                        rslt = pr;
                    }
                    FoundRelatedPrice = true;
                }
            }
            // The fallback runs only when no farm price covers PriceDate, so a covering farm price
            // wins even when a default price is lower.
            if (FoundRelatedPrice == false)
            {
                rslt = blendFertilizer.GetBestDefaultPriceForDate(PriceDate, f);
            }
            return rslt;
        }

        /// <summary>
        /// When no default price covers the date, the returned ProductPrice is the freshly
        /// constructed one, not null, so a null test cannot detect a missing price.
        /// </summary>
        public static ProductPrice GetBestDefaultPriceForDate(this BlendFertilizer blendFertilizer, DateTime PriceDate, IFarm farm)
        {
            List<ProductPrice> prices = blendFertilizer.GetDefaultPrices(farm);
            ProductPrice rslt = new ProductPrice(blendFertilizer.DBInfo);
            double LowestPrice = 1000000;
            foreach (ProductPrice pr in prices)
            {
                if (pr.DateFrom <= PriceDate & pr.DateTo >= PriceDate)
                {
                    if (pr.Price < LowestPrice)
                    {
                        LowestPrice = pr.Price;
                        rslt = pr;
                    }
                }
            }

            return rslt;
        }

        /// <summary>
        /// Unlike GetPricesForFarm, only the blend fertilizer ID is checked for empty. The farm ID
        /// comes from farm.FarmID, so a null farm throws NullReferenceException when the parameters
        /// are bound.
        /// </summary>
        public static List<ProductPrice> GetDefaultPrices(this BlendFertilizer blendFertilizer, IFarm farm)

        {
            List<ProductPrice> rslt = new List<ProductPrice>();
            if (blendFertilizer.BlendFertilizerID != Guid.Empty)
            {
                // Rows come back ordered by permission priority. Because
                // GetBestDefaultPriceForDate uses a strict <, equal prices resolve to the one from
                // the list that comes first in that order.
                string qry = "" +
                    "SELECT productprices.productpriceid "
                    + "FROM pricelistpermissions "
                    + "INNER JOIN pricelists on pricelists.pricelistid = pricelistpermissions.pricelistid "
                    + "INNER JOIN productprices ON pricelists.pricelistid = productprices.pricelistid "
                    + "WHERE (pricelistpermissions.deleted = 0) and (pricelistpermissions.active = 1) AND (pricelists.deleted=0) and (pricelists.active=1) AND (productprices.deleted=0) AND productprices.productid=@blendfertilizerid AND pricelistpermissions.partyid=@farmid AND pricelists.defaultpricelist=1 "
                    + "ORDER BY pricelistpermissions.priority";
                using (SQLiteConnection conn = new SQLiteConnection(blendFertilizer.DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        cmd.Parameters.AddWithValue("@blendfertilizerid", blendFertilizer.BlendFertilizerID);

                        using (DataTable dt = new DataTable())
                        {

                            using (SRSQLiteDataAdapter adapt = new SRSQLiteDataAdapter(cmd, blendFertilizer.TimingLogger))
                            {
                                adapt.Fill(dt);

                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            Guid prid = new Guid(dr["productpriceid"].ToString());
                                            ProductPrice pr = new ProductPrice(blendFertilizer.DBInfo);
                                            if (pr.Load(prid))
                                            {
                                                rslt.Add(pr);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            return rslt;
        }
        /// <summary>
        /// Spring maps to 15 May of Year and every other season to 15 September. A Year outside 1
        /// to 9999 makes the DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public static ProductPrice GetBestCurrentPriceForFarmAndSeason(this BlendFertilizer blendFertilizer, Guid FarmID, int Year, Season season)
        {
            DateTime PriceDate = new DateTime();

            if (season == Season.Spring)
            {
                PriceDate = new DateTime(Year, 5, 15);
            }
            else
            {
                PriceDate = new DateTime(Year, 9, 15);
            }
            return blendFertilizer.GetBestCurrentPriceForFarmAndDate(FarmID, PriceDate);
        }
    }


}
