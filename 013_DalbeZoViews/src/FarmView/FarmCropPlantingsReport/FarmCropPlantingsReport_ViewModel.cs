/*
 * Lets the user pick a crop year and print a crop plantings report for one farm, with or without
 * field ownership. SetFarm must be called first: it stores the farm, sets the header and year, and
 * fills CropYears with the years the farm has plantings in. Choosing an entry through
 * ChooseCropYearCommand copies its text into CropYear. CropPlantingReportCommand then loads the
 * report for the stored farm and year on a background task and hands it to the reports launcher
 * for PDF output. IsPrinting is true while that task runs, and Dispose empties the year list.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsPCL;

namespace DalbeZo.Views.FarmView.FarmCropPlantingsReport
{
    [SRDITransient]
    public class FarmCropPlantingsReport_ViewModel : ViewModelBase
    {
        CropPlantingWithOwnershipReportLoader _cropPlantingWithOwnershipReportLoader;
        CropPlantingReportLoader _cropPlantingReportLoader;
        ReportsLauncher _reportsLauncher;
        ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Stays null until SetFarm runs, and GetCropYears checks it before reading years.
        /// </summary>
        Farm_Desktop? farm;

        public override System.Type WPFViewType() {
            return typeof(FarmCropPlantingsReport_View);
        }

        public FarmCropPlantingsReport_ViewModel(CropPlantingWithOwnershipReportLoader cropPlantingWithOwnershipReportLoader, CropPlantingReportLoader cropPlantingReportLoader, ReportsLauncher reportsLauncher, ClientDeviceUser clientDeviceUser) {
            _cropPlantingWithOwnershipReportLoader = cropPlantingWithOwnershipReportLoader;
            _cropPlantingReportLoader = cropPlantingReportLoader;
            _reportsLauncher = reportsLauncher;
            _clientDeviceUser = clientDeviceUser;
            // Defaults to the current UTC year until SetFarm supplies one.
            CropYears = new BindingList<UnLinkedComboBoxTextViewModel>();
            farmName = "";
            cropYear = DateTime.UtcNow.Year;
        }

        public BindingList<UnLinkedComboBoxTextViewModel> CropYears { get; set; }

        private string farmName;
        public string FarmName {
            get { return farmName; }
            set {
                farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        /// <summary>
        /// Stored as a number for the report loaders and shown as text for binding through
        /// CropYear.
        /// </summary>
        int cropYear;
        /// <summary>
        /// Text that does not parse leaves the stored year unchanged, for example "x" or an empty
        /// string. The change notice is still raised so the bound control shows the kept value
        /// again.
        /// </summary>
        public string CropYear {
            get { return cropYear.ToString(); }
            set {
                int year = 0;
                if(Int32.TryParse(value, out year)) {
                    cropYear = year;
                }
                RaisePropertyChanged("CropYear");
            }
        }

        bool includeFieldOwnership;
        public bool IncludeFieldOwnership {
            get { return this.includeFieldOwnership; }
            set {
                this.includeFieldOwnership = value;
                RaisePropertyChanged("IncludeFieldOwnership");
            }
        }

        /// <summary>
        /// LoadingData stays true until the year list has been rebuilt. The field cropYear is
        /// assigned directly, so the CropYear notice is raised by hand.
        /// </summary>
        public void SetFarm(CropRecordsApp app, Farm_Desktop farm, int cropYear) {
            this.LoadingData = true;

            this.App = app;
            this.farm = farm;
            this.FarmName = farm.FarmName;
            this.HeaderText = "Crops-" + farm.FarmName;
            this.cropYear = cropYear;
            RaisePropertyChanged("CropYear");

            // Rebuilding the list goes back onto the UI thread because CropYears is bound to the
            // view. If RunOnUIThread throws, the catch ends the task quietly and LoadingData is
            // not reset.
            Task.Run(() => {
                try {
                    RunOnUIThread(() => {
                        GetCropYears();
                        this.LoadingData = false;
                    });
                }
                catch(Exception) {
                }
            });
        }

        /// <summary>
        /// Empties the list before refilling it, so calling SetFarm again leaves no years from the
        /// previous farm. With no farm set, the list simply stays empty.
        /// </summary>
        void GetCropYears() {
            ViewModelBase_Manager.ClearBindingList(CropYears);
            if(this.farm != null) {
                var years = Farm_Manager.CropYearsPlanted(this.farm);
                foreach(var year in years) {
                    CropYears.Add(new UnLinkedComboBoxTextViewModel(year.ToString()));
                }
            }
        }

        /// <summary>
        /// Each read of this property builds a new command. Arguments that are not
        /// UnLinkedComboBoxTextViewModel are ignored.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseCropYearCommand {
            get {
                return new RelayCommand<ViewModelBaseWPF>(async (ViewModelBaseWPF viewModelBase) => {
                    if(viewModelBase is UnLinkedComboBoxTextViewModel) {
                        UnLinkedComboBoxTextViewModel model = (viewModelBase as UnLinkedComboBoxTextViewModel);
                        // Goes through the CropYear setter, so the parse rule and change notice
                        // above apply.
                        this.CropYear = model.Text;
                    }
                });
            }
        }

        bool isPrinting = false;
        public bool IsPrinting { get { return isPrinting; } set { isPrinting = value; RaisePropertyChanged("IsPrinting"); } }

        /// <summary>
        /// The report is built on a started Task, so loading and launching the PDF do not block the
        /// UI thread.
        /// </summary>
        public ICommand CropPlantingReportCommand {
            get {
                return new DelegateCommand(async () => {
                    Task task = new Task(() => {
                        try {
                            IsPrinting = true;

                            // The loaders take a list of farms, and this report always passes the
                            // single stored farm.
                            List<CropRecordsPCL.Models.IFarm> farms = new List<CropRecordsPCL.Models.IFarm>();
                            farms.Add(this.farm);

                            // The ownership loader is called without the device user, while the
                            // plain report loader receives it.
                            if (this.IncludeFieldOwnership) {
                                CropPlantingWithOwnershipReportXML cropPlantingWithOwnershipReportXML = _cropPlantingWithOwnershipReportLoader.LoadReport(farms, this.cropYear);
                                _reportsLauncher.PrintAndLaunchPDF(cropPlantingWithOwnershipReportXML);
                            } else {
                                CropPlantingReportXML cropPlantingReportXML = _cropPlantingReportLoader.LoadReport(farms, this.cropYear, _clientDeviceUser);
                                _reportsLauncher.PrintAndLaunchPDF(cropPlantingReportXML);
                            }
                        }
                        finally {
                            // Runs even when loading or launching throws, so the printing flag
                            // cannot stay set.
                            IsPrinting = false;
                        }
                    });
                    task.Start();
                });
            }
        }




        #region IDisposable Support
        public override void Dispose() {
            // Clears the year rows before the base class disposes.
            ViewModelBase_Manager.ClearBindingList(CropYears);
            base.Dispose();
        }
        #endregion
    }
}
