using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
	//The variable rate prescription builder has a number of fertilizer
	//rate limits (maximum rates) that can be set. Each limit is
	//a number between 0% and 100%. Depending on the limit parameters, 
	//the maximum rate allowed is scaled by the percentage set in the 
	//parameter.
	//
	//This class includes a json object for storing those limits
	//and a number of tables with the json data that can be displayed in a list form
	//or as a single edit
	public class FertilizerLimitChart
	{
		/// <summary>
		/// Builds six fixed tables and one crop-type table, all reading and writing through the
		/// same FertilizerLimitTable. The column labels are the keys stored in the JSON, so
		/// renaming one orphans values saved under the old label.
		/// </summary>
		public FertilizerLimitChart(FertilizerLimitTable fertilizerLimitTable, List<string> cropTypes)
		{
			FertilizerLimitTable = fertilizerLimitTable;

			Products = new BindingList<string>();
			Tables = new BindingList<FertilizerLimitChartTable>();

			AggressivenessTable = new FertilizerLimitChartTable(fertilizerLimitTable, "Aggressiveness",
				new List<string> {"Very Low", "Low", "Medium", "High", "Very High"}.ToList());
			Tables.Add(AggressivenessTable);

			SoilMoistureTable = new FertilizerLimitChartTable(fertilizerLimitTable, "Soil Moisture",
				new List<string> {"Very Dry", "Dry", "Average", "Wet", "Very Wet"}.ToList());
			Tables.Add(SoilMoistureTable);

			RowSpacingTable = new FertilizerLimitChartTable(fertilizerLimitTable, "Row Spacing",
				new List<string> {"7.5", "10", "12", "14"}.ToList());
			Tables.Add(RowSpacingTable);

			OpenerTypeTable = new FertilizerLimitChartTable(fertilizerLimitTable, "Opener Type",
				new List<string> {"Knife", "Paired Row", "Spread/Spoon", "Disk", "Side Band"}.ToList());
			Tables.Add(OpenerTypeTable);

			OpenerWidthTable = new FertilizerLimitChartTable(fertilizerLimitTable, "Opener Width",
				new List<string> {"0.5", "0.75", "1", "1.5", "2", "3", "4"}.ToList());
			Tables.Add(OpenerWidthTable);

			PlacementTable = new FertilizerLimitChartTable(fertilizerLimitTable, "Placement",
				new List<string> {"Seed Placed", "Double Shoot", "MRB", "Side Banded"}.ToList());
			Tables.Add(PlacementTable);

			//This table has a user defined size and the crop types
			MaxAllowedRateTable = new FertilizerLimitChartTable(fertilizerLimitTable, "Max Allowed Rate", cropTypes);
			Tables.Add(MaxAllowedRateTable);
		}

		public BindingList<string> Products { get; set; }
		public BindingList<FertilizerLimitChartTable> Tables { get; set; }

		public FertilizerLimitTable FertilizerLimitTable { get; }


		public FertilizerLimitChartTable AggressivenessTable { get; }
		public FertilizerLimitChartTable SoilMoistureTable { get; }
		public FertilizerLimitChartTable RowSpacingTable { get; }
		public FertilizerLimitChartTable OpenerTypeTable { get; }
		public FertilizerLimitChartTable OpenerWidthTable { get; }
		public FertilizerLimitChartTable PlacementTable { get; }
		public FertilizerLimitChartTable MaxAllowedRateTable { get; }
	}


	/// <summary>
	/// A view over one table type. It holds no values of its own; every read and write goes to the
	/// shared FertilizerLimitTable under TableName.
	/// </summary>
	public class FertilizerLimitChartTable
	{

		public string TableName { get; set; } = "";

		public List<string> Columns { get; set; }

		public FertilizerLimitChartTable(FertilizerLimitTable fertilizerLimitTable, string tableName, List<string> columns)
		{
			this.fertilizerLimitTable = fertilizerLimitTable;
			TableName = tableName;
			Columns = columns;
		}

		private readonly FertilizerLimitTable fertilizerLimitTable;

		/// <summary>
		/// Any column name is accepted here, and unknown ones read as 1.0 (100%).
		/// </summary>
		public double this[string col]
		{
			get
			{
				return fertilizerLimitTable.GetPercentage(TableName, col);
			}
			set
			{
				fertilizerLimitTable.SetPercentage(TableName,col,value);
			}
		}

		/// <summary>
		/// Returns null for a column not in Columns, unlike the indexer.
		/// </summary>
		public double? ValueAt(string col)
		{
			double? pct = null;
			if (Columns.Contains(col))
				pct = this[col];
			return pct;
		}
	}

	//FLT -> Fertilizer Limit Table
	public class FertilizerLimitTable
	{

		public FertilizerLimitTable()
		{
			flt = new FLT();
		}

		/// <summary>
		/// Malformed, empty or null-producing JSON yields an empty table, so every percentage reads
		/// as 100%. The parse error is discarded.
		/// </summary>
		public FertilizerLimitTable(string jsonData)
		{
			try
			{
				flt = JsonConvert.DeserializeObject<FLT>(jsonData);
				if (flt == null)
				{
					flt = new FLT();
				}
			}
			catch{
				flt = new FLT();
			}
		}

		private readonly FLT flt = new FLT();

		/// <summary>
		/// Sorting by table type then column keeps the stored JSON stable, whatever order the edits
		/// were made in.
		/// </summary>
		public string ToJson()
		{
			flt.items.Sort();

			return JsonConvert.SerializeObject(flt);
		}

		/// <summary>
		/// The list is a public readonly field, and Newtonsoft serializes fields, giving JSON of
		/// the form {"items":[...]}.
		/// </summary>
		private class FLT
		{
			public readonly List<FLT_Item> items = new List<FLT_Item>();
		}

		/// <summary>
		/// Only values other than 1 are stored. Setting 1 deletes an existing entry, so the JSON
		/// keeps just the overrides.
		/// </summary>
		public void SetPercentage(string tableType, string col, double pct)
		{
			if (flt.items.Any(t => t.TT == tableType && t.Col == col))
			{
				var item = flt.items.First(t => t.TT == tableType && t.Col == col);
				if (item.Pct != pct)
				{
					if (pct == 1)
					{
						//If it's 100%, then we don't need to store it
						flt.items.Remove(item);
						return;
					}
					else
					{
						//Col already exists, so great
						//update it
						item.Pct = pct;

						//This means we don't have to add a new item
						return;
					}
				}

				//Same value, nothing changed
				return;
			}
			else
			{
				if (pct == 1)
				{
					//If it's 100%, then we don't need to store it

					//Nothing changed
					return;
				}
			}


			//By this line, this means we are adding a new item:
			//If the column already exists, then we've returned at this point
			//That means, the col doesn't exist and the value isn't 100% -> so store a new value
			var item2 = new FLT_Item(tableType, col, pct);
			flt.items.Add(item2);
		}

		/// <summary>
		/// The ordinal rules of string.CompareTo are culture-sensitive, so the sort order can
		/// differ between locales.
		/// </summary>
		private class FLT_Item : IComparable<FLT_Item>
		{

			/// <summary>
			/// TT and Col are getter-only, so Newtonsoft has to restore them through the
			/// constructor, whose parameter names match the properties.
			/// </summary>
			public string TT { get; }
			public string Col { get; }
			public double Pct { get; set; }

			public FLT_Item(string tt, string col, double pct)
			{
				TT = tt;
				Col = col;
				Pct = pct;
			}

			public int CompareTo(FLT_Item item2)
			{
				int rt = TT.CompareTo(item2.TT);
				if (rt != 0)
					return rt;
				return Col.CompareTo(item2.Col);
			}
		}

		/// <summary>
		/// A pair that was never stored, or that was reset to 1, returns 1.0, meaning no reduction.
		/// </summary>
		public double GetPercentage(string tableType, string param)
		{
			if (flt.items.Any(t => t.Col == param && t.TT == tableType))
			{
				//Col already exists, so great

				//Return the value
				return flt.items.First(t => t.Col == param && t.TT == tableType).Pct;
			}
			else
			{
				//Nothing has been set (yet)
				//Default to 100p%
				return 1;
			}
		}
	}
}
