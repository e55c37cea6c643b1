/*
 * Drives the farm map tab. Load fills the farm name, the acreage unit heading, the crop year
 * choices and the list of map items for the farm. Commands add a map from an image file, copy the
 * selected map's image reference into a new record, and print the selected map as a PDF report on
 * a background task. Each map item is built with this object as its parent, and
 * SelectFarmMapViewModel flags one item and mirrors it in SelectedFarmMapViewModel. Load must run
 * before the commands, since they use the farm it stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using System.Windows.Input;
using System.IO;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.FarmView.FarmMaps
{
    [SRDITransient]
    public class FarmMaps_View_ViewModel : ViewModelBase
    {

        /// <summary>
        /// Used only by PrintReportCommand, together with the two fields below.
        /// </summary>
        private readonly ReportsLauncher _reportsLauncher;
        private readonly ReportsHelper _reportsHelper;
        private readonly FarmMapReportLoader _farmMapReportLoader;

        /// <summary>
        /// Supplied by the constructor; its database info is used when AddFarmMapCommand creates a
        /// record.
        /// </summary>
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private CropRecordsClientDB.Farm_Desktop farm;

        private string _farmName = "";
        private string _cropYear = "";
        private string _acresUnitHeading = "Acres";

        /// <summary>
        /// A plain list, so changes raise no collection notifications.
        /// </summary>
        public List<string> CropYears { get; set; } = new List<string>();
        public BindingList<FarmMaps_View_FarmMap_ViewModel> FarmMaps { get; set; } = new BindingList<FarmMaps_View_FarmMap_ViewModel>();

        public override Type WPFViewType()
        {
            return typeof(FarmMaps_View);
        }

        public string FarmName
        {
            get
            {
                return _farmName;
            }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        public string CropYear
        {
            get
            {
                return _cropYear;
            }
            set
            {
                _cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }

        public string AcresUnitHeading
        {
            get
            {
                return _acresUnitHeading;
            }
            set
            {
                _acresUnitHeading = value;
                RaisePropertyChanged("AcresUnitHeading");
            }
        }

        private FarmMaps_View_FarmMap_ViewModel selectedFarmMapViewModel;
        public FarmMaps_View_FarmMap_ViewModel SelectedFarmMapViewModel
        {
            get
            {
                return selectedFarmMapViewModel;
            }
            set
            {
                selectedFarmMapViewModel = value;
                RaisePropertyChanged("SelectedFarmMapViewModel");
            }
        }

        public FarmMaps_View_ViewModel(ReportsLauncher reportsLauncher,
                                            ReportsHelper reportsHelper,
                                            FarmMapReportLoader farmMapReportLoader,
                                            CropRecordsClientDB.ClientDeviceUser clientDeviceUser
                                            )
        {
            _reportsLauncher = reportsLauncher;
            _reportsHelper = reportsHelper;
            _farmMapReportLoader = farmMapReportLoader;

            _clientDeviceUser = clientDeviceUser;
            HeaderText = "Farm Map Report";
        }


        public void Load(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm)
        {
            App = app;
            this.farm = farm;

            // Derives the heading text from the farm's acreage unit through AcresConverter.
            AcresUnitHeading = AcresConverter.AcresUnitHeading(farm.AcresUnit);

            _farmName = farm.FarmName;
            RaisePropertyChanged("FarmName");

            // Depends on App and farm, which are assigned just above.
            LoadFarmMaps();

            _cropYear = DateTime.Now.Year.ToString();
            CropYears.Clear();
            int currentYear = DateTime.Now.Year;
            // If the current year is Y, this runs from Y+1 down to Y-9, giving eleven entries with
            // the newest first.
            for (int year = currentYear + 1; year > currentYear - 10; year--)
            {
                CropYears.Add(year.ToString());
            }
        }

        /// <summary>
        /// Clears the selection before emptying the list. It then adds one item per map in the
        /// order Farm_Manager.FarmMaps returns them, without sorting, and selects the first item
        /// when there is one.
        /// </summary>
        private void LoadFarmMaps()
        {
            SelectedFarmMapViewModel = null;
            ViewModelBase_Manager.ClearBindingList<FarmMaps_View_FarmMap_ViewModel>(FarmMaps);
            if (farm != null)
            {
                foreach (var farmMap in CropRecordsClientDB.Farm_Manager.FarmMaps(farm))
                {
                    FarmMaps_View_FarmMap_ViewModel farmMapViewModel = new FarmMaps_View_FarmMap_ViewModel(this);
                    farmMapViewModel.Load(App, _clientDeviceUser, farm, farmMap);

                    FarmMaps.Add(farmMapViewModel);
                }

                if (FarmMaps.Count > 0)
                {
                    SelectFarmMapViewModel(FarmMaps[0]);
                }
            }
        }

        public ICommand AddFarmMapCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Lists image types first and offers an all-files option.
                    var openFileDialog = new Microsoft.Win32.OpenFileDialog
                    {
                        Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png|All Files(*.*)|*.*",
                        FileName = ""
                    };

                    bool? result = openFileDialog.ShowDialog();
                    var fileTry = openFileDialog.FileName;

                    // A cancelled dialog does nothing. A chosen path that no longer exists
                    // produces a message instead of a record.
                    if (result == true)
                    {
                        if (File.Exists(fileTry))
                        {
                            // Saves the new record with the farm ID before SetImage attaches the
                            // chosen file to it; the item is then loaded from that record.
                            var ratink = new CropRecordsClientDB.FarmMap(_clientDeviceUser.dbinfo);
                            ratink.FarmID = farm.FarmID;
                            ratink.Save();

                            CropRecordsClientDB.FarmMap_Manager.SetImage(ratink, fileTry);

                            FarmMaps_View_FarmMap_ViewModel farmMapViewModel = new FarmMaps_View_FarmMap_ViewModel(this);
                            farmMapViewModel.Load(App, _clientDeviceUser, farm, ratink);

                            FarmMaps.Add(farmMapViewModel);
                            // Re-sorts with the items' CompareTo so the new map takes its
                            // newest-first position.
                            BindingListHelper.Sort(FarmMaps);

                            SelectFarmMapViewModel(farmMapViewModel);
                        }
                        else
                        {
                            // Shows a Windows Forms message box owned by App.MainForm.
                            System.Windows.Forms.MessageBox.Show(App.MainForm, "Could Not Find File: " + fileTry);
                        }
                    }
                });
            }
        }

        public ICommand CopyAsNewCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (selectedFarmMapViewModel != null)
                    {
                        CropRecordsClientDB.FarmMap oldFarmMap = selectedFarmMapViewModel.FarmMap;
                        // Copies only maps that have a file reference. The new record shares the
                        // same FileReferenceID rather than a copy of the image file.
                        if (oldFarmMap.FileReferenceID != Guid.Empty)
                        {
                            CropRecordsClientDB.FarmMap farmMap = new CropRecordsClientDB.FarmMap(farm.DBInfo);
                            farmMap.FileReferenceID = oldFarmMap.FileReferenceID;
                            farmMap.FarmID = farm.FarmID;
                            farmMap.Save();

                            FarmMaps_View_FarmMap_ViewModel farmMapViewModel = new FarmMaps_View_FarmMap_ViewModel(this);
                            farmMapViewModel.Load(App, _clientDeviceUser, farm, farmMap);

                            FarmMaps.Add(farmMapViewModel);
                            BindingListHelper.Sort(FarmMaps);

                            SelectFarmMapViewModel(farmMapViewModel);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Passing null clears the selection, so no item stays flagged. Passing an item sets its
        /// flag first, then clears the flag on every other item in FarmMaps by reference
        /// comparison.
        /// </summary>
        public void SelectFarmMapViewModel(FarmMaps_View_FarmMap_ViewModel? farmMapViewModel)
        {
            if (farmMapViewModel != null)
            {
                farmMapViewModel.Selected = true;
            }
            SelectedFarmMapViewModel = farmMapViewModel;
            foreach (var fmvm in this.FarmMaps)
            {
                if (fmvm != farmMapViewModel)
                {
                    fmvm.Selected = false;
                }
            }
        }

        private bool _isPrinting = false;
        public bool IsPrinting
        {
            get { return _isPrinting; }
            set
            {
                _isPrinting = value;
                RaisePropertyChanged("IsPrinting");
            }
        }

        public System.Windows.Input.ICommand PrintReportCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Builds and launches the report on a started Task, off the calling thread.
                    // IsPrinting is set at the start and reset in finally, even if loading or
                    // printing throws. With no selected map the task only toggles IsPrinting.
                    new System.Threading.Tasks.Task(() =>
                       {
                           try
                           {
                               IsPrinting = true;
                               if (SelectedFarmMapViewModel != null)
                               {
                                   CropRecordsClientDB.FarmMap farmMap = SelectedFarmMapViewModel.FarmMap;
                                   // The loader builds the report data from the map using the
                                   // helper, and PrintAndLaunchPDF receives the result.
                                   FarmMapReportXML farmMapOUT = _farmMapReportLoader.LoadReport(farmMap, _reportsHelper);
                                   _reportsLauncher.PrintAndLaunchPDF(farmMapOUT);
                               }
                           }
                           finally
                           {
                               IsPrinting = false;
                           }
                       }).Start();
                });
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
