/*
 * Holds the state of the seed rate calculator screen for one farm and one crop year. A caller
 * constructs it with the app and report services, then calls SetApp with the farm and a selected
 * year. SetApp sets the header and runs LoadData, which fills the year choices and calls
 * LoadDataForCropYear. LoadDataForCropYear rebuilds the Crops list and the SeedRateViewModels rows
 * from Farm_Manager for the year in _cropYear, and setting CropYear reruns it. The add and print
 * commands read _farm1 and _cropYear, so SetApp must run before them.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.SeedRateCalculatorView
{
    [CropRecordsPCL.SRDITransient]
    public class SeedRateCalculator_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept as text and parsed with int.Parse wherever a number is needed, so it must hold a
        /// whole number before loading, adding or printing.
        /// </summary>
        string _cropYear = "";
        private ClientDeviceUser _clientDeviceUser;
        private readonly FarmSeedRateCalculatorReportXmlLoader _farmSeedRateCalculatorReportXmlLoader;
        private readonly ReportsLauncher _reportsLauncher;
        /// <summary>
        /// Set only by SetApp; every load, add and print works on this farm.
        /// </summary>
        private Farm_Desktop _farm1;

        public override Type WPFViewType()
        {
           return typeof(SeedRateCalculator);
        }
        public string CropYear
        {
            get => _cropYear;
            // Every set reloads crops and seed rates, even when the value is unchanged; the setter
            // raises no property change itself.
            set
            {
                _cropYear = value;
                LoadDataForCropYear();
            }
        }

        /// <summary>
        /// Plain list refilled in place by LoadData, so adding to it raises no collection change.
        /// </summary>
        public List<string> CropYears { get; set; } = new List<string>();
        public BindingList<SeedRate_ViewModel> SeedRateViewModels { get; set; } = new BindingList<SeedRate_ViewModel>();
        public BindingList<CropVarietyListItem> Crops { get; set; } = new BindingList<CropVarietyListItem>();

        public SeedRateCalculator_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FarmSeedRateCalculatorReportXmlLoader farmSeedRateCalculatorReportXmlLoader, ReportsLauncher reportsLauncher)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _farmSeedRateCalculatorReportXmlLoader = farmSeedRateCalculatorReportXmlLoader;
            _reportsLauncher = reportsLauncher;
        }

        public void SetApp(Farm_Desktop farm1, int cropYearSelected)
        {
            _farm1 = farm1;
            base.HeaderText = "SeedRates-" + farm1.FarmName;
            LoadData(cropYearSelected);
        }

        /// <summary>
        /// A year of 0 means none was chosen and falls back to the current year.
        /// </summary>
        public void LoadData(int cropYearSelected)
        {
            if (cropYearSelected == 0)
            {
                _cropYear = DateTime.Now.Year.ToString();
            }
            else
            {
                _cropYear = cropYearSelected.ToString();
            }

            CropYears.Clear();
            var year = DateTime.Now.Year;
            // Counts down from next year to nine years back, giving eleven entries; with a current
            // year Y the list runs Y+1, Y, ..., Y-9.
            for (int i = year + 1; i > year - 10; i--)
            {
                CropYears.Add(i.ToString());
            }
            // _cropYear was written through its field rather than through CropYear, so the data
            // loads once here and not twice.
            LoadDataForCropYear();
        }

        private void LoadDataForCropYear()
        {
            // With no App, nothing is cleared or loaded and both lists keep their old rows.
            if (App != null)
            {
                SeedRateViewModels.Clear();
                int cropyr = int.Parse(_cropYear);

                this.Crops.Clear();
                var cropVarietyList = Farm_Manager.GetCropPlantingsVarietiesByCropYear(_farm1, cropyr);
                var cropAndVarietyList = new List<CropVarietyListItem>();
                foreach (CropVariety cropVariety in cropVarietyList)
                {
                    CropVarietyListItem cropVarietyListItem = new CropVarietyListItem();
                    cropVarietyListItem.CropVarietyID = cropVariety.CropVarietyID;
                    cropVarietyListItem.CropAndVariety = cropVariety.CropAndVarietyString;
                    cropAndVarietyList.Add(cropVarietyListItem);
                }
                // Sorted by CropVarietyListItem.CompareTo in a temporary list and then copied, so
                // the bound list receives the items already in order.
                cropAndVarietyList.Sort();
                foreach(CropVarietyListItem cropVarietyListItem in cropAndVarietyList)
                {
                    this.Crops.Add(cropVarietyListItem);
                }

                List<SeedRate_ViewModel> seedRatesList = new List<SeedRate_ViewModel>();
                foreach (FarmSeedRateCalc farmseedrate in Farm_Manager.SeedRates(_farm1, cropyr))
                {

                    SeedRate_ViewModel seedrateviewmodel = new SeedRate_ViewModel(farmseedrate, this);
                    seedRatesList.Add(seedrateviewmodel);
                }
                // Rows are ordered by SeedRate_ViewModel's own comparison before they reach the
                // bound list.
                seedRatesList.Sort();
                foreach (SeedRate_ViewModel seedRateViewModel in seedRatesList)
                {
                    SeedRateViewModels.Add(seedRateViewModel);
                }
            }
        }

        #region Commands


        #region Ok Command
        private ICommand? okCommand;
        public ICommand OkCommand => okCommand ??= new CropRecordsWPF.DelegateCommand(OkButtonCommand);
        private void OkButtonCommand()
        {

        }
        #endregion Ok Command

        #region Add Command
        private ICommand? addCommand;
        public ICommand AddCommand => addCommand ??= new CropRecordsWPF.DelegateCommand(AddButtonCommand);
        private void AddButtonCommand()
        {
            // The new record is saved for this farm and year before its row is built, then
            // appended at the end without re-sorting.
            FarmSeedRateCalc farmseedrate = new FarmSeedRateCalc(_farm1.DBInfo);
            farmseedrate.FarmID = _farm1.FarmID;
            farmseedrate.CropYear = int.Parse(_cropYear);
            farmseedrate.Save();
            SeedRate_ViewModel seedrateviewmodel = new SeedRate_ViewModel(farmseedrate, this);
            SeedRateViewModels.Add(seedrateviewmodel);
        }
        #endregion Add Command

        #region Print Command
        private ICommand? printCommand;
        public ICommand PrintCommand => printCommand ??= new CropRecordsWPF.DelegateCommand(PrintAction);
        private void PrintAction()
        {
            // The report loader takes a list of farms, so the single farm is wrapped in one.
            List<IFarm> farms = new List<IFarm>();
            farms.Add(_farm1);
            int croptyear = int.Parse(_cropYear);
            FarmSeedRateCalculatorReportXML report = _farmSeedRateCalculatorReportXmlLoader.LoadReport(_clientDeviceUser, farms, croptyear);
            _reportsLauncher.PrintAndLaunchPDF(report);
        }

        #endregion Print Command

        #region Delete Command
        private RelayCommand<SeedRate_ViewModel>? deleteRowCommand;
        public RelayCommand<SeedRate_ViewModel> DeleteRowCommand => deleteRowCommand ??= new RelayCommand<SeedRate_ViewModel>(DeleteRow);

        /// <summary>
        /// A null row is ignored; otherwise the row is deleted through its view model and removed
        /// from the grid only after the user answers Yes.
        /// </summary>
        private async Task DeleteRow(SeedRate_ViewModel? seedRateViewModel)
        {
            if (seedRateViewModel != null)
            {
                if (MessageBox.Show("Are you sure you want to delete this row?", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    seedRateViewModel.Delete();
                    SeedRateViewModels.Remove(seedRateViewModel);
                }
            }
        }

        #endregion Delete Command

        #region Edit Crop Command
        private RelayCommand<SeedRate_ViewModel>? editCropCommand;
        public RelayCommand<SeedRate_ViewModel> EditCropCommand => editCropCommand ??= new RelayCommand<SeedRate_ViewModel>(EditCrop);

        private async Task EditCrop(SeedRate_ViewModel? seedRateViewModel)
        {
        }

       #endregion Edit Crop Command


        #endregion
    }

    /// <summary>
    /// One entry in the crop and variety list; the constructor gives an empty Guid, empty text and
    /// black text colour.
    /// </summary>
    public class CropVarietyListItem : IComparable<CropVarietyListItem>
    {
        public Guid CropVarietyID { get; set; }
        public string? CropAndVariety { get; set; }

        public string? TextColor { get; set; }
        public CropVarietyListItem()
        {
            CropVarietyID = Guid.Empty;
            CropAndVariety = "";
            TextColor = "Black";
        }

        /// <summary>
        /// Orders by CropAndVariety with string.CompareTo, which is culture-aware; a null on the
        /// other side sorts before this one, and a null on this side throws.
        /// </summary>
        public int CompareTo(CropVarietyListItem item2)
        {
            return this.CropAndVariety.CompareTo(item2.CropAndVariety);
        }
    }
}
