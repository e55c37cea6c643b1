/*
 * Looks up a fertilizer's prices for a farm in the local SQLite database and picks the one to
 * charge. Two queries join permissions, price lists and product prices. One keeps the farm's own
 * non-default lists, and the other keeps its default lists in priority order; each returned ID is
 * loaded into a ProductPrice. The farm-and-date pick takes the cheapest farm price whose range
 * covers the date, and uses the default lists only when no farm price covers it. The season
 * variants reduce a year to one sample day, and PricePerUnit adds the fall year shift and a unit
 * label.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class Fertilizer_Manager
	{
		/// <summary>
		/// Returns an empty list without touching the database when either the farm ID or the
		/// fertilizer ID is Guid.Empty.
		/// </summary>
		public static List<ProductPrice> GetPricesForFarm(this Fertilizer fertilizer, Guid FarmID)
		{
			List<ProductPrice> productPricesToBeUsed = new List<ProductPrice>();

			if (FarmID != Guid.Empty && fertilizer.FertilizerID != Guid.Empty)
			{
				// Only live, active permissions for this farm on live, active non-default lists
				// count. The query has no ORDER BY, so row order is unspecified.
				string sql = "SELECT productprices.productpriceid FROM pricelistpermissions " +
							"INNER JOIN pricelists ON pricelistpermissions.pricelistid = pricelists.pricelistid " +
							"INNER JOIN productprices ON pricelists.pricelistid = productprices.pricelistid " +
							"WHERE (pricelistpermissions.deleted = 0) AND (pricelistpermissions.active=1) AND (pricelistpermissions.partyid=@farmid) AND (pricelists.deleted=0) AND (pricelists.active=1) AND (pricelists.defaultpricelist=0) AND (productprices.deleted=0) AND (productprices.productid=@fertilizerid) ";

				using (var cnn = new SQLiteConnection(fertilizer.DBInfo.ConnectionString))
				{
					cnn.Open();
					using (DataTable dt = new DataTable())
					{
						using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn)) 
                        {
							cmd.Parameters.AddWithValue("@farmid", FarmID);
							cmd.Parameters.AddWithValue("@fertilizerid", fertilizer.FertilizerID);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, fertilizer.TimingLogger))
							{
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
								{
									foreach (DataRow dr in dt.Rows)
									{
										// new Guid(string) throws on text that is not a GUID, and
										// nothing here catches it, so one malformed row ends the
										// whole call.
										Guid productPriceID = new Guid(dr["productpriceid"].ToString());
										ProductPrice productPrice = new ProductPrice(fertilizer.DBInfo);
										// A price whose Load returns false is dropped without
										// notice, so the list can be shorter than the row count.
										bool loaded = productPrice.Load(productPriceID);
										if (loaded)
										{
											productPricesToBeUsed.Add(productPrice);
										}
									}
								}
							}
						}
					}
					cnn.Close();
				}
			}
			return productPricesToBeUsed;
		}

		/// <summary>
		/// Date bounds are inclusive at both ends. Example: farm prices 12.5 and 11.0 that both
		/// cover PriceDate give 11.0; if neither covers it, the default lists decide.
		/// </summary>
		public static ProductPrice GetBestCurrentPriceForFarmAndDate(this Fertilizer fertilizer, Guid FarmID, DateTime PriceDate)
		{
			// Built here but read only by the default fallback below.
			Farm_Desktop farm = new Farm_Desktop(fertilizer.DBInfo, FarmID);
			List<ProductPrice> prices = fertilizer.GetPricesForFarm(FarmID);
			ProductPrice bestPrice = new ProductPrice(fertilizer.DBInfo);

			//first get one for this farm
			bool farmPricelistFound = false;
			// Starting bound: a price must be under 1,000,000 to be chosen, and because the test
			// is strict, the first of equal lowest prices wins.
			double lowestPriceGallons = 1000000;
			foreach (ProductPrice thisPrice in prices)
			{
				//is this within the date
				if ((thisPrice.DateFrom <= PriceDate) && (thisPrice.DateTo >= PriceDate))
				{
					//see if this is lower
					if (thisPrice.Price < lowestPriceGallons)
					{
						lowestPriceGallons = thisPrice.Price;
						bestPrice = thisPrice;
					}
					// Set for any in-range farm price, even one not chosen, so the default lists
					// are skipped once any farm price covers the date.
					farmPricelistFound = true;
				}
			}
			
			if (!farmPricelistFound)
			{
				bestPrice = fertilizer.GetBestDefaultPriceForDate(PriceDate, farm);
			}

			return bestPrice;
		}

		/// <summary>
		/// Spring samples 15 May of Year and every other season samples 15 September. Any nonzero
		/// Year outside 1 to 9999 makes the DateTime constructor throw.
		/// </summary>
		public static ProductPrice GetBestCurrentPriceForFarmAndSeason(this Fertilizer fertilizer, Guid FarmID, int Year, CropRecordsPCL.Models.Season season)
		{
			//if no year is selected then it needs to return an empty 0 pricelist
			if (Year == 0)
			{
				return new ProductPrice(fertilizer.DBInfo);
			}

			DateTime sampleDate = new DateTime();
			if (season == CropRecordsPCL.Models.Season.Spring)
			{
				sampleDate = new DateTime(Year, 5, 15);
			}
			else
			{
				sampleDate = new DateTime(Year, 9, 15);
			}

			return fertilizer.GetBestCurrentPriceForFarmAndDate(FarmID, sampleDate);
		}

		public static CropRecordsPCL.PricePerQuantity PricePerUnit(this Fertilizer fertilizer, int CropYear, string applicationPeriod, Guid farmID)
		{
			CropRecordsPCL.PricePerQuantity pqp = new CropRecordsPCL.PricePerQuantity();
			// These starting values hold only until the lookup. pp.Price always replaces the 10,
			// while "lb" remains only when PriceUnit matches none of the cases below.
			pqp.Price = 10;
			pqp.UnitPer = "lb";

			//fall is special
			if (string.Compare(applicationPeriod, "Fall") == 0)
			{
				// Fall work is priced from the year before: crop year N is sampled at 15 September
				// of N-1. A crop year of 1 becomes 0, which returns the empty ProductPrice from
				// the season method.
				CropYear--;
			}

			//use spring
			CropRecordsPCL.Models.Season season = CropRecordsPCL.Models.Season.Spring;
			// Any period other than "Fall" or "Spring", null included, is priced as spring.
			if (applicationPeriod == "Fall")
			{
				season = CropRecordsPCL.Models.Season.Fall;
			}
			else if (applicationPeriod == "Spring")
			{
				season = CropRecordsPCL.Models.Season.Spring;
			}
			ProductPrice pp = fertilizer.GetBestCurrentPriceForFarmAndSeason(farmID, CropYear, season);

			// Taken from the fertilizer itself, independent of which price was chosen.
			pqp.LbsPerImperialGallon = CropRecordsPCL.Models.FertilizerPropertiesExtensions.LbsPerImperialGallon(fertilizer);
			pqp.Price = pp.Price;
			// Strips the "$/" prefix from the known unit texts; any other text leaves UnitPer at
			// "lb".
			switch (pp.PriceUnit)
			{
				case "$/lb":
					pqp.UnitPer = "lb";
					break;
				case "$/gal IMP":
					pqp.UnitPer = "gal IMP";
					break;
				case "$/gal US":
					pqp.UnitPer = "gal US";
					break;
				case "$/tonne":
					pqp.UnitPer = "tonne";
					break;
			}

			return pqp;
		}

		/// <summary>
		/// Same inclusive-date, lowest-price scan as the farm pick, with no further fallback. When
		/// nothing covers the date, the freshly built ProductPrice is returned.
		/// </summary>
		public static ProductPrice GetBestDefaultPriceForDate(this Fertilizer fertilizer, DateTime PriceDate, CropRecordsPCL.Models.IFarm farm)
		{
			List<ProductPrice> prices = fertilizer.GetDefaultPrices(farm);
			ProductPrice bestPrice = new ProductPrice(fertilizer.DBInfo);

			double lowestPriceGallons = 1000000;
			foreach (ProductPrice thisPrice in prices)
			{
				//is this within the date
				if ((thisPrice.DateFrom <= PriceDate) && (thisPrice.DateTo >= PriceDate))
				{
					//see if this is lower
					if ((thisPrice.Price < lowestPriceGallons))
					{
						lowestPriceGallons = thisPrice.Price;
						bestPrice = thisPrice;
					}
				}
			}

			return bestPrice;
		}

		/// <summary>
		/// Uses the same 15 May / 15 September sampling as the farm season method, but Year 0 gets
		/// no special case and so throws from the DateTime constructor.
		/// </summary>
		public static ProductPrice GetBestDefaultPriceForSeason(this Fertilizer fertilizer, int Year, CropRecordsPCL.Models.Season season, Farm_Desktop farm)
		{
			DateTime sampleDate = new DateTime();
			if (season == CropRecordsPCL.Models.Season.Spring)
			{
				sampleDate = new DateTime(Year, 5, 15);
			}
			else
			{
				sampleDate = new DateTime(Year, 9, 15);
			}

			return fertilizer.GetBestDefaultPriceForDate(sampleDate, farm);  
		}

		/// <summary>
		/// Checks only the fertilizer ID; the farm's ID goes into the query as it is.
		/// </summary>
		public static List<ProductPrice> GetDefaultPrices(this Fertilizer fertilizer, CropRecordsPCL.Models.IFarm farm)
		{
			List<ProductPrice> productPricesToBeUsed = new List<ProductPrice>();

			if (fertilizer.FertilizerID != Guid.Empty)
			{
				// Ascending priority matters only for ties. The best-default scan keeps the first
				// of equal prices, so the smallest priority value wins.
				string sql = "SELECT productprices.productpriceid FROM pricelistpermissions INNER JOIN pricelists on pricelists.pricelistid = pricelistpermissions.pricelistid INNER JOIN productprices ON pricelists.pricelistid = productprices.pricelistid WHERE (pricelistpermissions.deleted = 0) and (pricelistpermissions.active = 1) AND (pricelists.deleted=0) and (pricelists.active=1) AND (productprices.deleted=0) AND productprices.productid=@fertilizerid AND pricelistpermissions.partyid=@farmid AND pricelists.defaultpricelist=1 ORDER BY pricelistpermissions.priority";

				using (var cnn = new SQLiteConnection(fertilizer.DBInfo.ConnectionString))
				{
					cnn.Open();
					using (DataTable dt = new DataTable())
					{
						using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
						{
							cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
							cmd.Parameters.AddWithValue("@fertilizerid", fertilizer.FertilizerID);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, fertilizer.TimingLogger))
							{
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
								{
									foreach (DataRow dr in dt.Rows)
									{
										// Rows are parsed and loaded as in GetPricesForFarm: a
										// malformed ID throws and a failed Load is skipped.
										Guid productPriceID = new Guid(dr["productpriceid"].ToString());
										ProductPrice productPrice = new ProductPrice(fertilizer.DBInfo);
										bool loaded = productPrice.Load(productPriceID);
										if (loaded)
										{
											productPricesToBeUsed.Add(productPrice);
										}
									}
								}
							}
						}
					}
					cnn.Close();
				}
			}
			return productPricesToBeUsed;
		}
	}
}
