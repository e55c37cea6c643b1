/*
 * Row model for one variable-rate expense product. Name, price and unit raise change
 * notifications. Category, id, CanDelete and DeleteCommand are plain properties filled by whoever
 * builds the row.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public class VRExpenseItem : NotifyBase
    {
        string _productName;
        double _pricePerUnit;
        string _unit;

        public string ProductCategory { get; set; } = string.Empty;

        public Guid ProductId { get; set; } = Guid.Empty;

        public bool CanDelete { get; set; }

        public ICommand DeleteCommand { get; set; }

        public string ProductName
        {
            get => _productName;
            set => SetProperty(ref _productName, value);
        }

        public double PricePerUnit
        {
            get => _pricePerUnit;
            set => SetProperty(ref _pricePerUnit, value);
        }

        public string Unit
        {
            get => _unit;
            set => SetProperty(ref _unit, value);
        }

        /// <summary>Unit list for the product category.</summary>
        public List<string> UnitOptions => CropRecordsPCL.SwatConstants.YPPUnits.GetVRExpenseUnits(ProductCategory);
    }
}
