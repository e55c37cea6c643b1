/*
 * Extension methods that put price list queries and setup on PriceList and Company. The read
 * methods open their own SQLite connection, filter on the price list's ID and skip rows with
 * deleted set. They then build ProductPrice or PriceListDiscount objects, either straight from
 * each row or by loading each one by ID. AddNewMappingPriceList saves a new default Mapping price
 * list for a company and fills it through AddProductPrice and AddDiscount. MappingPriceList later
 * finds that list again by owner, type and default flag, and UserHasWriteAccess defers to the
 * owning farm or company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class PriceList_Manager
    {


        /// <summary>
        /// Returns fertilizer prices sorted by fertilizer name, ignoring case; each result is
        /// loaded again by its own ID.
        /// </summary>
        public static List<ProductPrice> FertilizerPrices(this PriceList priceList)
        {
            return priceList.ProductPrices("Fertilizer");
        }
        /// <summary>
        /// Works like FertilizerPrices but joins to blendfertilizers, so only prices whose product
        /// is a blend come back.
        /// </summary>
        public static List<ProductPrice> BlendFertilizerPrices(this PriceList priceList)
        {
            return priceList.BlendFertilizerProductPrices("Fertilizer");
        }

        /// <summary>
        /// Returns every non-deleted price in the Mapping category, such as those AddProductPrice
        /// creates. Each one is built directly from its row without a second query.
        /// </summary>
        public static List<ProductPrice> MappingPrices(this PriceList priceList)
        {
            var prodprices = new List<ProductPrice>();
            var sql = "SELECT * FROM productprices WHERE ((productprices.pricelistid=@pricelistid) and (productprices.deleted=0) and (productprices.productcategory='Mapping'));";

            using (var conn = new SQLiteConnection(priceList.DBInfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@pricelistid", priceList.PriceListID);

                    using (var dt = new DataTable())
                    using (var da = new SRSQLiteDataAdapter(cmd, priceList.TimingLogger))
                    {
                        da.Fill(dt);
                        if ((dt != null))
                        {
                            foreach (DataRow dr1 in dt.Rows)
                            {
                                var pp = new ProductPrice(priceList.DBInfo);
                                pp.LoadFromDataRow(dr1);
                                prodprices.Add(pp);
                            }
                        }
                    }
                }
                conn.Close();
            }
            return prodprices;
        }


        /// <summary>
        /// The inner join keeps only prices whose productid matches a fertilizer. The rows supply
        /// just the price ID, and each ProductPrice constructor then runs its own load, so n rows
        /// mean n further queries.
        /// </summary>
        private static List<ProductPrice> ProductPrices(this PriceList priceList, string ProductCategory)
        {
            var prodprices = new List<ProductPrice>();
            var sql = @"SELECT fertilizers.fertilizer, productprices.productpriceid FROM productprices INNER JOIN fertilizers on productprices.productid = fertilizers.fertilizerid WHERE ((productprices.pricelistid=@pricelistid) and (productprices.deleted=0)) ORDER BY fertilizers.fertilizer COLLATE NOCASE;";

            using (var conn = new SQLiteConnection(priceList.DBInfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@pricelistid", priceList.PriceListID);

                    using (var dt = new DataTable())
                    using (var da = new SRSQLiteDataAdapter(cmd, priceList.TimingLogger))
                    {
                        da.Fill(dt);
                        if ((dt != null))
                        {
                            foreach (DataRow dr1 in dt.Rows)
                            {
                                // The ID is parsed from the column's text form before the
                                // ProductPrice loads itself.
                                var ppID = new Guid(dr1["productpriceid"].ToString());
                                prodprices.Add(new ProductPrice(priceList.DBInfo, ppID));
                            }

                        }
                    }
                }
                conn.Close();
            }
            return prodprices;
        }

        /// <summary>
        /// Uses the same two-step pattern as ProductPrices, joined to blendfertilizers and ordered
        /// by the blend's name.
        /// </summary>
        private static List<ProductPrice> BlendFertilizerProductPrices(this PriceList priceList, string ProductCategory)
        {

            var prodprices = new List<ProductPrice>();

            var sql = @"SELECT blendfertilizers.fertilizer, productprices.productpriceid FROM productprices INNER JOIN blendfertilizers on productprices.productid = blendfertilizers.blendfertilizerid WHERE ((productprices.pricelistid=@pricelistid) and (productprices.deleted=0)) ORDER BY blendfertilizers.fertilizer COLLATE NOCASE;";

            using (var conn = new SQLiteConnection(priceList.DBInfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@pricelistid", priceList.PriceListID);

                    using (var dt = new DataTable())
                    using (var da = new SRSQLiteDataAdapter(cmd, priceList.TimingLogger))
                    {
                        da.Fill(dt);
                        if ((dt != null))
                        {
                            foreach (DataRow dr1 in dt.Rows)
                            {
                                var ppID = new Guid(dr1["productpriceid"].ToString());

                                prodprices.Add(new ProductPrice(priceList.DBInfo, ppID));
                            }
                        }
                    }
                }
                conn.Close();
            }
            return prodprices;
        }
        
        /// <summary>
        /// Builds a fertilizer price tied to this list, with price calculation on and both date
        /// modes set to Date. It is written only when Save is true; otherwise the caller must save
        /// it.
        /// </summary>
        public static ProductPrice NewFertilizerPrice(this PriceList priceList, Fertilizer fertilizer, Boolean Save)
        {
            var pp = new ProductPrice(priceList.DBInfo);
            pp.CalculatePrice = true;
            pp.DateFromSelectionMode = ProductPriceDateTypeEnum.Date;
            pp.DateToSelectionMode = ProductPriceDateTypeEnum.Date;
            pp.PriceListID = priceList.PriceListID;
            pp.ProductID = fertilizer.FertilizerID;
            pp.ProductCategory = "Fertilizer";
            if (Save) pp.Save();
            return pp;
        }

        /// <summary>
        /// Same as NewFertilizerPrice but for a blend. The category stays Fertilizer, so the two
        /// kinds are told apart only by which table ProductID matches.
        /// </summary>
        public static ProductPrice NewBlendFertilizerPrice(this PriceList priceList, BlendFertilizer blendFertilizer, Boolean Save)
        {
            var pp = new ProductPrice(priceList.DBInfo);
            pp.CalculatePrice = true;
            pp.DateFromSelectionMode = ProductPriceDateTypeEnum.Date;
            pp.DateToSelectionMode = ProductPriceDateTypeEnum.Date;
            pp.PriceListID = priceList.PriceListID;
            pp.ProductID = blendFertilizer.BlendFertilizerID;
            pp.ProductCategory = "Fertilizer";
            if (Save) pp.Save();
            return pp;
        }




        #region "CreateDefaultPriceList"

        #region "AddFarmPermission"


        /// <summary>
        /// Adds a farm to the relevant PriceListPermissions
        /// </summary>
        /// <param name="priceList">PriceList</param>
        /// <param name="farm">Farm_Desktop</param>
        /// <returns>PriceListPermission</returns>
        public static PriceListPermission AddFarmPermission(this PriceList priceList, Farm_Desktop farm)
        {
            // The permission is saved at once and ties this list to the farm.
            var pp = new PriceListPermission(priceList.DBInfo);
            
            
            pp.PriceListID = priceList.PriceListID;
            pp.Farm = farm;
            pp.Active = true;
            pp.Save();
            return pp;
        }
        #endregion
        
        #region "MappingPriceList"
        /// <summary>
        /// Returns the company's non-deleted Mapping price list flagged as default, or null when
        /// the company has no ID or no such row exists. The query matches ownerid alone, not
        /// ownertype. With several matches, the first row SQLite returns is used, since there is no
        /// ORDER BY.
        /// </summary>
        public static PriceList? MappingPriceList(this Company company)
        {
            PriceList? ppl_ret = null;

            var ppllist = new List<PriceListPermission>();

            var pplList = new List<Guid>();

            if (company.CompanyID != Guid.Empty)
            {
                var sql = "SELECT pricelists.* FROM pricelists  WHERE ownerid=@companyid and pricelists.deleted = 0 and pricelists.pricelisttype='Mapping' and defaultpricelist=1";

                lock (typeof(DatabaseLocker))
                {
                    using (var conn = new SQLiteConnection(company.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@companyid", company.CompanyID);

                            using (var dt = new DataTable())
                            using (var da = new SRSQLiteDataAdapter(cmd, company.TimingLogger))
                            {
                                da.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    var dr = dt.Rows[0];

                                    var pl = new PriceList(company.DBInfo);
                                    // LoadFromDataRow fills the object from the row already read,
                                    // so no second query is needed.
                                    pl.LoadFromDataRow(dr);

                                    ppl_ret = pl;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            return ppl_ret;

        }
        #endregion

        #region "AddNewMappingPriceList"
        /// <summary>
        /// Creates a default Mapping price list owned by the company, then adds 40 Mapping product
        /// prices in six groups (10, 10, 10, 7, 2 and 1) and eight acreage discounts.
        /// </summary>
        public static PriceList AddNewMappingPriceList(this Company company)
        {
            //add price list
            var pl = new PriceList(company.DBInfo);
            pl.Description = "Mapping Price List";
            pl.PriceListType = "Mapping";
            pl.Active = true;
            pl.Company = company;
            pl.DefaultPriceList = true;
            // The list starts with Guid.Empty, so this save gives it a new Guid. Every product
            // price and discount below copies that ID, which is why the save must come first.
            pl.Save();

            //add products
            String ProductGroup = "";
            // Every product is priced per acre except the single one in Other, which is priced per
            // each.
            String NewAcres = "$/ac";

            ProductGroup = "New Acres Regular Mapping";
            pl.AddProductPrice(ProductGroup, "FDC", NewAcres);
            pl.AddProductPrice(ProductGroup, "Zone Create", NewAcres);
            pl.AddProductPrice(ProductGroup, "GT", NewAcres);
            pl.AddProductPrice(ProductGroup, "Tech Fee", NewAcres);
            pl.AddProductPrice(ProductGroup, "Sampling", NewAcres);
            pl.AddProductPrice(ProductGroup, "Soil Test", NewAcres);
            pl.AddProductPrice(ProductGroup, "Fert Plan", NewAcres);
            pl.AddProductPrice(ProductGroup, "Rx", NewAcres);
            pl.AddProductPrice(ProductGroup, "FT 1", NewAcres);
            pl.AddProductPrice(ProductGroup, "FT 2", NewAcres);

            ProductGroup = "New Acres TEC";
            pl.AddProductPrice(ProductGroup, "FDC", NewAcres);
            pl.AddProductPrice(ProductGroup, "Zone Create", NewAcres);
            pl.AddProductPrice(ProductGroup, "GT", NewAcres);
            pl.AddProductPrice(ProductGroup, "Tech Fee", NewAcres);
            pl.AddProductPrice(ProductGroup, "Sampling", NewAcres);
            pl.AddProductPrice(ProductGroup, "Soil Test", NewAcres);
            pl.AddProductPrice(ProductGroup, "Fert Plan", NewAcres);
            pl.AddProductPrice(ProductGroup, "Rx", NewAcres);
            pl.AddProductPrice(ProductGroup, "FT 1", NewAcres);
            pl.AddProductPrice(ProductGroup, "FT 2", NewAcres);

            ProductGroup = "LORBEBEX";
            pl.AddProductPrice(ProductGroup, "FDC", NewAcres);
            pl.AddProductPrice(ProductGroup, "Zone Create", NewAcres);
            pl.AddProductPrice(ProductGroup, "GT", NewAcres);
            pl.AddProductPrice(ProductGroup, "Tech Fee", NewAcres);
            pl.AddProductPrice(ProductGroup, "Sampling", NewAcres);
            pl.AddProductPrice(ProductGroup, "Soil Test", NewAcres);
            pl.AddProductPrice(ProductGroup, "Fert Plan", NewAcres);
            pl.AddProductPrice(ProductGroup, "Rx", NewAcres);
            pl.AddProductPrice(ProductGroup, "FT 1", NewAcres);
            pl.AddProductPrice(ProductGroup, "FT 2", NewAcres);

            // This group has seven entries and leaves out FDC, Zone Create and GT.
            ProductGroup = "Re-Occuring Acres";
            pl.AddProductPrice(ProductGroup, "Sampling", NewAcres);
            pl.AddProductPrice(ProductGroup, "Soil Test", NewAcres);
            pl.AddProductPrice(ProductGroup, "Fert Plan", NewAcres);
            pl.AddProductPrice(ProductGroup, "Tech Fee", NewAcres);
            pl.AddProductPrice(ProductGroup, "Rx", NewAcres);
            pl.AddProductPrice(ProductGroup, "FT 1", NewAcres);
            pl.AddProductPrice(ProductGroup, "FT 2", NewAcres);

            ProductGroup = "Scouting Acres";
            pl.AddProductPrice(ProductGroup, "Spring", NewAcres);
            pl.AddProductPrice(ProductGroup, "Fall", NewAcres);

            ProductGroup = "Other";
            pl.AddProductPrice(ProductGroup, "Extra Rx", "$/each");

            //add Volume Discount groups
            String VolumeGroup = "Volume";
            // Four acreage bands with rising discounts. Neighbouring bands share a bound; for
            // example, 5000 is the maximum of the first band and the minimum of the second.
            pl.AddDiscount(VolumeGroup, 1000, 5000, 10);
            pl.AddDiscount(VolumeGroup, 5000, 10000, 15);
            pl.AddDiscount(VolumeGroup, 10000, 20000, 20);
            pl.AddDiscount(VolumeGroup, 20000, 1000000, 25);

            String LorbebexGroup = "LorbeBex";
            // LorbeBex uses the same ranges with a flat discount of 20 in each.
            pl.AddDiscount(LorbebexGroup, 1000, 5000, 20);
            pl.AddDiscount(LorbebexGroup, 5000, 10000, 20);
            pl.AddDiscount(LorbebexGroup, 10000, 20000, 20);
            pl.AddDiscount(LorbebexGroup, 20000, 1000000, 20);

            return pl;

        }

        /// <summary>
        /// Each price is saved at once as a Mapping item valid from DateTime.MinValue to
        /// DateTime.MaxValue, so it covers any date. The Mapping category is what lets
        /// MappingPrices find it.
        /// </summary>
        private static void AddProductPrice(this PriceList priceList, string productGroup, string description, string priceUnit)
        {
            var pp = new ProductPrice(priceList.DBInfo);
            pp.PriceListID = priceList.PriceListID;

            pp.ProductGroup = productGroup;
            pp.Description = description;
            pp.PriceUnit = priceUnit;
            pp.DateFrom = DateTime.MinValue;
            pp.DateTo = DateTime.MaxValue;
            pp.ProductCategory = "Mapping";

            pp.Save();
        }

        /// <summary>
        /// Saves one active discount row for the list, measured in acres and with an empty
        /// description.
        /// </summary>
        public static void AddDiscount(this PriceList priceList, String discountGroup, double rangeMin, double rangeMax, double discount)
        {
            var pdd = new PriceListDiscount(priceList.DBInfo);
            pdd.PriceListID = priceList.PriceListID;
            pdd.DiscountGroup = discountGroup;
            pdd.RangeMin = rangeMin;
            pdd.RangeMax = rangeMax;
            pdd.RangeUnits = "acres";
            pdd.Discount = discount;
            pdd.Active = true;
            pdd.Description = "";

            pdd.Save();
        }
        #endregion

        #region "GetPriceListDiscounts"

        /// <summary>
        /// Returns all non-deleted discounts of the list, each built from its own row, in whatever
        /// order SQLite returns them.
        /// </summary>
        public static List<PriceListDiscount> PriceListDiscounts(this PriceList priceList)
        {
            var discList = new List<PriceListDiscount>();
            var sql = "SELECT * FROM pricelistdiscounts WHERE (pricelistdiscounts.pricelistid=@pricelistid and (pricelistdiscounts.deleted=0));";


            using (var conn = new SQLiteConnection(priceList.DBInfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@pricelistid", priceList.PriceListID);

                    using (var dt = new DataTable())
                    using (var da = new SRSQLiteDataAdapter(cmd, priceList.TimingLogger))
                    {
                        da.Fill(dt);
                        if ((dt != null))
                        {
                            foreach (DataRow dr1 in dt.Rows)
                            {
                                var pdd = new PriceListDiscount(priceList.DBInfo);
                                pdd.LoadFromDataRow(dr1);
                                discList.Add(pdd);
                            }
                        }
                    }
                }
                conn.Close();
            }
            return discList;

        }
        #endregion

        #endregion "CreateDefaultPriceList"
        
        /// <summary>
        /// Asks the owning farm or company. Any other OwnerType, including an empty one, gives
        /// false.
        /// </summary>
        public static bool UserHasWriteAccess(this PriceList pricelist, Contact contact)
        {
            var ret = false;
            switch (pricelist.OwnerType)
            {
                case "Farm":
                    ret = pricelist.Farm.UserHasWriteAccess(contact);
                    break;

                case "Company":
                    ret = pricelist.Company.UserHasWriteAccess(contact);
                    break;
            }
            return ret;
        }

        
        
    }
}
