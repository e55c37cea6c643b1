/*
 * Data classes for yield-program rates. YppIncomeExpenseRatesData groups income prices per crop
 * variety, variable-rate expense prices per product, flat-rate expenses per crop plus one
 * whole-farm price, prescription price selections keyed by Guid, and flags keyed by string.
 * YppIncomeExpenseRatesDto carries a farm id, a crop year, a description and the rates as one
 * string, together with creator and modifier ids and long timestamps. Every collection and string
 * starts non-null and every Guid starts as Guid.Empty, so new objects can be used without null
 * checks.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
   public class YppIncomeExpenseRatesData
   {
      public List<YppIncomeItem> Income { get; set; } = new List<YppIncomeItem>();
      public List<YppVariableRateExpenseItem> VariableRateExpenses { get; set; } = new List<YppVariableRateExpenseItem>();
      public YppFlatRateExpenses FlatRateExpenses { get; set; } = new YppFlatRateExpenses();
      /// <summary>
      /// Keyed by Guid; Dictionary throws if Add is given a key that is already present, while the
      /// indexer replaces the entry.
      /// </summary>
      public Dictionary<Guid, YppPrescriptionPriceSelection> PrescriptionPriceSelections { get; set; } = new Dictionary<Guid, YppPrescriptionPriceSelection>();
      public Dictionary<string, bool> CropPriceByVarietySettings { get; set; } = new Dictionary<string, bool>();

      public YppIncomeExpenseRatesData()
      {
      }
   }

   public class YppPrescriptionPriceSelection
   {
      /// <summary>
      /// Defaults to true, so a new selection counts as active until it is set false.
      /// </summary>
      public bool PriceAssociationActive { get; set; } = true;
      public List<Guid> LayerExpenseProductIds { get; set; } = new List<Guid>();

      public YppPrescriptionPriceSelection()
      {
      }
   }

   public class YppIncomeItem
   {
      public Guid CropVarietyId { get; set; } = Guid.Empty;
      public string CropName { get; set; } = string.Empty;
      public string CropGroupName { get; set; } = string.Empty;
      /// <summary>
      /// Price has no initializer and starts at 0 until set; the same holds for the other double
      /// fields.
      /// </summary>
      public double Price { get; set; }
      public string Unit { get; set; } = string.Empty;

      public YppIncomeItem()
      {
      }
   }

   public class YppVariableRateExpenseItem
   {
      public string ProductCategory { get; set; } = string.Empty;
      public Guid ProductId { get; set; } = Guid.Empty;
      public string ProductName { get; set; } = string.Empty;
      public double Price { get; set; }
      public string Unit { get; set; } = string.Empty;

      public YppVariableRateExpenseItem()
      {
      }
   }

   public class YppFlatRateExpenses
   {
      public List<YppFlatRateCropExpenseItem> CropExpenses { get; set; } = new List<YppFlatRateCropExpenseItem>();
      /// <summary>
      /// One price and unit for the whole farm, held apart from the per-crop list above.
      /// </summary>
      public double WholeFarmPrice { get; set; }
      public string WholeFarmUnit { get; set; } = string.Empty;

      public YppFlatRateExpenses()
      {
      }
   }

   public class YppFlatRateCropExpenseItem
   {
      public Guid CropVarietyId { get; set; } = Guid.Empty;
      public string CropName { get; set; } = string.Empty;
      /// <summary>
      /// Each crop entry keeps chemical and other costs as two separate prices.
      /// </summary>
      public double ChemicalPrice { get; set; }
      public double OtherPrice { get; set; }

      public YppFlatRateCropExpenseItem()
      {
      }
   }

   public class YppIncomeExpenseRatesDto : IYppIncomeExpenseRatesProperties
   {
      public Guid YppIncomeExpenseRatesId { get; set; } = Guid.Empty;
      public Guid FarmId { get; set; } = Guid.Empty;
      public string Description { get; set; } = string.Empty;
      public int CropYear { get; set; }
      public string YppIncomeExpenseRatesJson { get; set; } = string.Empty;
      public Guid CreatedByUserId { get; set; } = Guid.Empty;
      public long CreatedDate { get; set; }
      public Guid ModifiedByUserId { get; set; } = Guid.Empty;
      public long UpdatedDate { get; set; }

      public YppIncomeExpenseRatesDto()
      {
      }
   }
}
