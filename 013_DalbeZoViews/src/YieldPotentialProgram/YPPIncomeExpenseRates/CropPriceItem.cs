/*
 * Row model for one crop's price in a price grid. Name, price per unit and unit raise change
 * notifications through SetProperty so bound cells update, while IsGroupRow, CropVarietyId and
 * CropGroupName are plain properties that raise none.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public class CropPriceItem : NotifyBase
    {
        string _cropName;
        double _pricePerUnit;
        string _unit;

        public bool IsGroupRow { get; set; }

        public Guid CropVarietyId { get; set; } = Guid.Empty;

        public string CropGroupName { get; set; } = string.Empty;

        public string CropName
        {
            get => _cropName;
            set => SetProperty(ref _cropName, value);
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

        /// <summary>
        /// Reads the income unit list from the shared constants on every get instead of storing it
        /// on each row.
        /// </summary>
        public List<string> UnitOptions => CropRecordsPCL.SwatConstants.YPPUnits.IncomeUnits;
    }
}
