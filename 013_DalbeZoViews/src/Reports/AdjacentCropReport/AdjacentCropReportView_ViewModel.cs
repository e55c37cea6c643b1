/*
 * Backs the adjacent crop report screen: a crop year picker, a farm picker, a choice between all
 * farms and one farm, and a crop filter. Load fills the year list and the farms available to the
 * device user, and SelectFarmCommand records one farm's name and ID. PrintCommand starts
 * background work that turns these choices into a list of farm IDs and a numeric year. That work
 * builds the report through the injected loader and hands it to the reports launcher, with
 * IsPrinting true while it runs.
 */
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.Reports.AdjacentCropReport
{
    [SRDITransient]
    public class AdjacentCropReportView_ViewModel : ViewModelBase
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly ILogger<AdjacentCropReportView_ViewModel> _logger;
        private readonly IClientDeviceUserRepository _clientDeviceUserRepository;
        private readonly AdjacentCropReportXMLLoader _adjacentCropReportXmlLoader;
        private readonly ReportsLauncher _reportsLauncher;

        public override Type WPFViewType()
        {
            return typeof(AdjacentCropReportView_View);
        }

        /// <summary>
        /// The year is held as text; the print step parses it and falls back to 0 when it is not a
        /// whole number.
        /// </summary>
        private string cropYear = "";
        public string CropYear
        {
            get { return this.cropYear; }
            set
            {
                this.cropYear = value;
                this.RaisePropertyChanged("CropYear");
            }
        }
        public BindingList<string> CropYears { get; set; } = new BindingList<string>();

        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Farms { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        private bool allFarms = true;
        public bool AllFarms
        {
            get { return this.allFarms; }
            set
            {
                this.allFarms = value;
                this.RaisePropertyChanged("AllFarms");
            }
        }
        private bool pickFarms = false;
        public bool PickFarms
        {
            get { return this.pickFarms; }
            set
            {
                this.pickFarms = value;
                this.RaisePropertyChanged("PickFarms");
            }
        }

        /// <summary>
        /// True while the background print work runs; it is reset in a finally block, so it clears
        /// on failure too.
        /// </summary>
        private bool isPrinting = false;
        public bool IsPrinting
        {
            get { return this.isPrinting; }
            set
            {
                this.isPrinting = value;
                this.RaisePropertyChanged("IsPrinting");
            }
        }

        private string cropFilter = "";
        public string CropFilter
        {
            get { return this.cropFilter; }
            set
            {
                this.cropFilter = value;
                this.RaisePropertyChanged("CropFilter");
            }
        }

        private string selectedFarmName = "";
        public string SelectedFarmName
        {
            get { return this.selectedFarmName; }
            set
            {
                this.selectedFarmName = value;
                this.RaisePropertyChanged("SelectedFarmName");
            }
        }
        /// <summary>
        /// ID of the farm picked through SelectFarmCommand; Guid.Empty means none has been picked
        /// yet.
        /// </summary>
        Guid selectedFarmID = Guid.Empty;

        public AdjacentCropReportView_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ILogger<AdjacentCropReportView_ViewModel> logger, IClientDeviceUserRepository clientDeviceUserRepository, AdjacentCropReportXMLLoader adjacentCropReportXMLLoader, ReportsLauncher reportsLauncher)
        {
            this.App = app;
            this._clientDeviceUser = clientDeviceUser;
            this._logger = logger;
            this._clientDeviceUserRepository = clientDeviceUserRepository;
            this._adjacentCropReportXmlLoader = adjacentCropReportXMLLoader;
            this._reportsLauncher = reportsLauncher;

            this.HeaderText = "Adjacent Crop Report";
        }

        /// <summary>
        /// Fills the year list before the farm list, then awaits the repository query for farms;
        /// the header gains the passed farm's name.
        /// </summary>
        public async Task Load(IFarm farm)
        {
            this.LoadTheDefaultCropYearsList();

            this.HeaderText = "Adjacent Crop Report-" + farm.FarmName;

            await this.GetFarms();
        }

        /// <summary>
        /// Builds eleven years counting down from next year: if the current year is Y, the list
        /// runs from Y+1 through Y-9. The current year is written to the field directly, so no
        /// change notification is raised for CropYear here.
        /// </summary>
        private void LoadTheDefaultCropYearsList()
        {
            this.cropYear = DateTime.Now.Year.ToString();
            this.CropYears.Clear();
            int orgDateYear = DateTime.Now.Year;
            for (var i = orgDateYear + 1; i > (orgDateYear - 10); i--)
            {
                this.CropYears.Add(i.ToString());
            }
        }
        private async Task GetFarms()
        {

            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(this.Farms);

            // Uses the same repository query and flags that PrintCommand uses for the all-farms
            // case, so the picker and an all-farms report cover the same farms.
            var localClientUserFarms = await this._clientDeviceUserRepository.Farms(this._clientDeviceUser, true, false, true);
            foreach (var fob in localClientUserFarms)
            {
                UnLinkedComboBoxTextAndIDViewModel newvm = new UnLinkedComboBoxTextAndIDViewModel(fob.FarmName, fob.FarmID);
                this.Farms.Add(newvm);
            }
        }

        /// <summary>
        /// Ignores anything but a picker entry; stores the display name for binding and the ID for
        /// printing.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> SelectFarmCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(
                        async (ViewModelBaseWPF viewModelBaseWPF) =>
                        {
                            if (viewModelBaseWPF is UnLinkedComboBoxTextAndIDViewModel)
                            {
                                UnLinkedComboBoxTextAndIDViewModel selectedFarm = viewModelBaseWPF as UnLinkedComboBoxTextAndIDViewModel;
                                this.SelectedFarmName = selectedFarm.Text;
                                this.selectedFarmID = selectedFarm.ID;
                            }
                        });
            }
        }

        /// <summary>
        /// The command returns as soon as the work is started on a separate Task on the default
        /// scheduler, so the report is built off the calling thread.
        /// </summary>
        public System.Windows.Input.ICommand PrintCommand
        {
            get
            {
                return new DelegateCommand(
                async () =>
                {
                    new Task(async () =>
                    {
                        try
                        {
                            this.IsPrinting = true;
                            var allLocalUserFarms = await this._clientDeviceUserRepository.Farms(this._clientDeviceUser, true, false, true);


                            List<Guid> selectedFarmIDs = new List<Guid>();
                            // With AllFarms set, every farm from the repository is included.
                            // Otherwise only the picked farm is included, and if none was picked
                            // the list is empty. PickFarms is not consulted.
                            if (this.allFarms)
                            {
                                foreach (var farm in allLocalUserFarms)
                                {
                                    selectedFarmIDs.Add(farm.FarmID);
                                }
                            }
                            else
                            {
                                if (selectedFarmID != Guid.Empty)
                                {
                                    try
                                    {
                                        selectedFarmIDs.Add(this.selectedFarmID);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }

                            // TryParse leaves 0 when the text is not a number, so an empty
                            // CropYear yields year 0.
                            var myCropYear = 0;
                            int.TryParse(this.cropYear, out myCropYear);

                            AdjacentCropReportXML myReport = this._adjacentCropReportXmlLoader.LoadReport(selectedFarmIDs, myCropYear, this.cropFilter, this._clientDeviceUser.Contact);

                            this._reportsLauncher.PrintAndLaunchPDF(myReport);
                        }
                        catch (Exception ex)
                        {
                            // Any failure while loading, building or launching the report is
                            // logged rather than rethrown, since no caller awaits this work.
                            this._logger.LogError(ex, "Adjacent crop report printing failed.");
                        }
                        finally
                        {
                            this.IsPrinting = false;
                        }
                    }
                    ).Start();
                });
            }
        }

        /// <summary>
        /// Clears the farm picker entries before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(this.Farms);
            base.Dispose();
        }
    }
}
