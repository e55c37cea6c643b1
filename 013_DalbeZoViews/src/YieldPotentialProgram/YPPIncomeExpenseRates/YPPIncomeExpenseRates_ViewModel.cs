/*
 * Runs the income and expense rates screen for one farm and crop year. Load fills a list of the
 * current year and the four before it, reads the saved rates record for the selected year, and
 * builds the income, variable-rate and flat-rate section view models from that record's data. Each
 * section's DataChanged event calls Save, which gathers the current data from all sections into
 * the record and writes it. Changing SelectedCropYear reloads the record for the new year and
 * passes its data to the existing sections instead of rebuilding them. Save does nothing until
 * Load has supplied a non-null farm.
 */
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsServerDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    [SRDITransient]
    public class YPPIncomeExpenseRates_ViewModel : ViewModelBase
    {
        private Farm_Desktop? _farm;
        private string _farmName = "";
        private int _selectedCropYear = DateTime.Now.Year;
        /// <summary>
        /// Saved record for the current farm and year. It is null when none was loaded, and Save
        /// creates it on the first write.
        /// </summary>
        private YppIncomeExpenseRates? _currentRecord;

        // Child ViewModels for each section
        private YPPIncomeRatesSection_ViewModel? _incomeSection;
        private YPPVRExpenseRatesSection_ViewModel? _vrExpensesSection;
        private YPPFlatRateExpensesSection_ViewModel? _flatRateSection;

        public BindingList<int> CropYears { get; set; } = new BindingList<int>();

        public override Type WPFViewType()
        {
            return typeof(YPPIncomeExpenseRates_View);
        }

        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged(nameof(FarmName));
            }
        }

        public int SelectedCropYear
        {
            get { return _selectedCropYear; }
            set
            {
                // Only a real change reloads data, so assigning the year already selected does
                // nothing.
                if (_selectedCropYear != value)
                {
                    _selectedCropYear = value;
                    RaisePropertyChanged(nameof(SelectedCropYear));
                    OnCropYearChanged();
                }
            }
        }

        public YPPIncomeRatesSection_ViewModel? IncomeSection
        {
            get => _incomeSection;
            set
            {
                _incomeSection = value;
                RaisePropertyChanged(nameof(IncomeSection));
            }
        }

        public YPPVRExpenseRatesSection_ViewModel? VRExpensesSection
        {
            get => _vrExpensesSection;
            set
            {
                _vrExpensesSection = value;
                RaisePropertyChanged(nameof(VRExpensesSection));
            }
        }

        public YPPFlatRateExpensesSection_ViewModel? FlatRateSection
        {
            get => _flatRateSection;
            set
            {
                _flatRateSection = value;
                RaisePropertyChanged(nameof(FlatRateSection));
            }
        }

        public YPPIncomeExpenseRates_ViewModel()
        {
            HeaderText = "YA Income and Expense";
        }

        public void Load(Farm_Desktop farm)
        {
            _farm = farm;
            // A null farm still gets a placeholder name, but _farm stays null, so LoadSavedData
            // and Save both return early.
            FarmName = farm?.FarmName ?? "Sample Farm";
            HeaderText = $"YA Income and Expense - {FarmName}";

            CropYears.Clear();
            int currentYear = DateTime.Now.Year;
            // Years run newest first, from the current year down to four years earlier.
            for (int y = 0; y < 5; y++)
                CropYears.Add(currentYear - y);
            // The field is set directly so OnCropYearChanged does not run before the sections
            // exist. The raise still updates the bound selector.
            _selectedCropYear = currentYear;
            RaisePropertyChanged(nameof(SelectedCropYear));

            LoadSavedData();

            // When no record exists, empty rates data is used, so every section starts blank.
            var ratesData = _currentRecord?.GetRatesData() ?? new YppIncomeExpenseRatesData();

            IncomeSection = new YPPIncomeRatesSection_ViewModel();
            // Any edit in any section triggers a save of all three sections together.
            IncomeSection.DataChanged += Save;
            IncomeSection.Load(_farm, _selectedCropYear, ratesData.Income, ratesData.CropPriceByVarietySettings);

            VRExpensesSection = new YPPVRExpenseRatesSection_ViewModel();
            VRExpensesSection.DataChanged += Save;
            VRExpensesSection.Load(_farm, _selectedCropYear, ratesData.VariableRateExpenses);

            FlatRateSection = new YPPFlatRateExpensesSection_ViewModel();
            FlatRateSection.DataChanged += Save;
            FlatRateSection.Load(_farm, _selectedCropYear, ratesData.FlatRateExpenses);
        }

        private void LoadSavedData()
        {
            if (_farm == null) return;
            _currentRecord = YppIncomeExpenseRates.LoadByFarmAndCropYear(_farm.DBInfo, _farm.FarmID, _selectedCropYear);
        }

        private void OnCropYearChanged()
        {
            LoadSavedData();
            var ratesData = _currentRecord?.GetRatesData() ?? new YppIncomeExpenseRatesData();
            // The null-conditional calls cover a year change that happens before Load has created
            // the sections.
            IncomeSection?.OnCropYearChanged(_selectedCropYear, ratesData.Income, ratesData.CropPriceByVarietySettings);
            VRExpensesSection?.OnCropYearChanged(_selectedCropYear, ratesData.VariableRateExpenses);
            FlatRateSection?.OnCropYearChanged(_selectedCropYear, ratesData.FlatRateExpenses);
        }

        /// <summary>
        /// Creates the record for the farm and year if needed, replaces all four parts of its rates
        /// data with the sections' current values, stamps the audit fields and writes it. Missing
        /// sections contribute empty data.
        /// </summary>
        private void Save()
        {
            if (_farm == null) return;

            Guid userId = _farm.DBInfo.UserID;
            if (_currentRecord == null)
            {
                _currentRecord = new YppIncomeExpenseRates(_farm.DBInfo)
                {
                    FarmId = _farm.FarmID,
                    CropYear = _selectedCropYear
                };
            }

            // An existing record is reloaded before its rates data is taken and overwritten below.
            if (_currentRecord.ExistsInDatabase)
                _currentRecord.Reload();

            var ratesData = _currentRecord.GetRatesData();
            ratesData.Income = IncomeSection?.GetIncomeData() ?? new List<YppIncomeItem>();
            ratesData.VariableRateExpenses = VRExpensesSection?.GetVariableRateExpensesData() ?? new List<YppVariableRateExpenseItem>();
            ratesData.FlatRateExpenses = FlatRateSection?.GetFlatRateExpensesData() ?? new YppFlatRateExpenses();
            ratesData.CropPriceByVarietySettings = IncomeSection?.GetCropPriceSettings() ?? new Dictionary<string, bool>();
            _currentRecord.SetRatesData(ratesData);

            _currentRecord.Description = $"YPP Income/Expense Rates for {FarmName} - {_selectedCropYear}";
            // Timestamps are stored as UTC ticks.
            _currentRecord.UpdatedDate = DateTime.UtcNow.Ticks;
            _currentRecord.ModifiedByUserId = userId;

            // The created fields are set only for a record not yet in the database, and they reuse
            // the same tick value as UpdatedDate.
            if (!_currentRecord.ExistsInDatabase)
            {
                _currentRecord.CreatedDate = _currentRecord.UpdatedDate;
                _currentRecord.CreatedByUserId = userId;
            }

            _currentRecord.Save();
        }

        /// <summary>
        /// Save is unsubscribed from each section before that section is disposed, so disposal
        /// cannot trigger a write.
        /// </summary>
        public override void Dispose()
        {
            if (IncomeSection != null)
            {
                IncomeSection.DataChanged -= Save;
                IncomeSection.Dispose();
            }
            if (VRExpensesSection != null)
            {
                VRExpensesSection.DataChanged -= Save;
                VRExpensesSection.Dispose();
            }
            if (FlatRateSection != null)
            {
                FlatRateSection.DataChanged -= Save;
                FlatRateSection.Dispose();
            }
            CropYears.Clear();
            base.Dispose();
        }
    }
}
