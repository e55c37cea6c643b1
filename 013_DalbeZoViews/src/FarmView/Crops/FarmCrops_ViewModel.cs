/*
 * Drives a farm's crop list for one crop year. It builds a row view model for each crop planting
 * summary, totals the acreage, fills the list of years that have plantings, and offers commands to
 * open editing tabs, switch year and print planting reports. Most members read the farm stored by
 * SetFarm, and the planting event handler dereferences it directly, so SetFarm should come first.
 * Changing CropYear reloads the rows immediately. Once subscribed, field, planting and variety
 * notifications refresh or remove matching rows in place, and RefreshAcresTotals recomputes the
 * totals from the rows already held rather than with a new query.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB;
using System.Threading.Tasks;
using DalbeZo.Views.MainWPF.TabbedView;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Win32;
using CropRecordsWPF;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsPCL.Reports;


namespace DalbeZo.Views.FarmView.Crops
{
    [SRDITransient]
    public class FarmCrops_ViewModel : ViewModelBase
    {
        private readonly FarmCropPlantingsOverViewTabNavigator _farmCropPlantingsOverViewTabNavigator;
        public override Type WPFViewType() { return typeof(FarmCrops_View); }
        private string farmName = "";
        /// <summary>
        /// Defaults to the current UTC year until SetFarm supplies one.
        /// </summary>
        private int cropYear = DateTime.UtcNow.Year;
        /// <summary>
        /// Totals are held as already formatted text for binding.
        /// </summary>
        private string totalAcres = "";
        private string totalAcresGPS = "";
        private CropRecordsClientDB.Farm_Desktop farm;

        /// <summary>
        /// Bound row collection: LoadCrops replaces its contents, and the event handlers update or
        /// remove items in place.
        /// </summary>
        public BindingList<FarmCrops_Crop_ViewModel> Crops { get; set; } = new BindingList<FarmCrops_Crop_ViewModel>();
        public BindingList<UnLinkedComboBoxTextViewModel> CropYears { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();

        private ClientDeviceUser _clientDeviceUser;
        private readonly FarmField_View_WPF_TabNavigator _farmFieldViewWPFTabNavigator;
        private readonly CropPlantingWithOwnershipReportLoader _cropPlantingWithOwnershipReportLoader;
        private readonly CropPlantingReportLoader _cropPlantingReportLoader;
        private readonly ReportsLauncher _reportsLauncher;

        public string FarmName
        {
            get
            {
                return farmName;
            }
            set
            {
                farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        public string CropYear
        {
            get
            {
                return this.cropYear.ToString();
            }
            // A non-numeric value keeps the previous year but still notifies and reloads; "2021"
            // reloads for 2021, while "abc" reloads the current year again.
            set
            {
                int n = 0;
                if (int.TryParse(value, out n))
                {
                    this.cropYear = n;
                }
                RaisePropertyChanged("CropYear");
                LoadCrops();
            }
        }

        public string TotalAcres
        {
            get
            {
                return totalAcres;
            }
            set
            {
                totalAcres = value;
                RaisePropertyChanged("TotalAcres");
            }
        }

        public string TotalAcresGPS
        {
            get
            {
                return totalAcresGPS;
            }
            set
            {
                totalAcresGPS = value;
                RaisePropertyChanged("TotalAcresGPS");
            }
        }

        public FarmCrops_ViewModel(
            CropRecordsApp app, 
            ClientDeviceUser clientDeviceUser, 
            CropPlantingWithOwnershipReportLoader cropPlantingWithOwnershipReportLoader,
            CropPlantingReportLoader cropPlantingReportLoader,
            ReportsLauncher reportsLauncher,
            FarmField_View_WPF_TabNavigator farmFieldViewWPFTabNavigator,
            FarmCropPlantingsOverViewTabNavigator farmCropPlantingsOverViewTabNavigator)
        {
            this._farmCropPlantingsOverViewTabNavigator = farmCropPlantingsOverViewTabNavigator;
            this.App = app;
            this._clientDeviceUser = clientDeviceUser;
            this._cropPlantingWithOwnershipReportLoader = cropPlantingWithOwnershipReportLoader;
            this._cropPlantingReportLoader = cropPlantingReportLoader;
            this._reportsLauncher = reportsLauncher;
            this._farmFieldViewWPFTabNavigator = farmFieldViewWPFTabNavigator;
        }

        /// <summary>
        /// Binds the view model to a farm and year, then loads rows and year choices with
        /// LoadingData set to true until both finish.
        /// </summary>
        public void SetFarm(CropRecordsClientDB.Farm_Desktop farm, int cropYear)
        {
            this.LoadingData = true;
            this.farm = farm;
            FarmName = farm.FarmName;
            this.HeaderText = "Crops-" + farm.FarmName;

            // Writes the field instead of the CropYear property so the setter's immediate
            // LoadCrops does not run here; the load happens in the task below.
            this.cropYear = cropYear;
            RaisePropertyChanged("CropYear");

            // The task marshals straight back to the UI thread because LoadCrops and GetCropYears
            // modify bound collections; LoadingData is cleared only after both calls return.
            Task.Run(() =>
            {
                try
                {
                    RunOnUIThread(() =>
                    {
                        LoadCrops();
                        GetCropYears();
                        LoadingData = false;
                    });
                }
                catch (Exception e)
                {
                }
            });
        }

        /// <summary>
        /// Rebuilds all rows for the stored farm and year. Acres are summed over every planting,
        /// but GPS acres only once per field. Example: field A with plantings of 40 and 60 acres
        /// (GPS 100.5) plus field B with 30 acres (GPS 31.25) gives TotalAcres "130" and
        /// TotalAcresGPS "131.75".
        /// </summary>
        private void LoadCrops()
        {
            ViewModelBase_Manager.ClearBindingList<FarmCrops_Crop_ViewModel>(Crops);

            var cropPlantingSummaries = Farm_Manager.GetCropPlantingSummariesForCropYear(this.farm, this.cropYear);
            double totalAcresGPS = 0;
            double totalAcres = 0;

            // Tracks fields already counted, so several plantings on one field do not add its GPS
            // acreage more than once.
            List<Guid> FieldIDs = new List<Guid>();
            foreach (CropPlanting_Summary cps in cropPlantingSummaries)
            {
                FarmCrops_Crop_ViewModel crop = new FarmCrops_Crop_ViewModel();
                crop.SetCropPlantingSummary(App, this.farm.DBInfo, cps, this.cropYear);
                this.Crops.Add(crop);

                double dbl = 0;
                // Unparsable acre text adds 0 to the total.
                double.TryParse(cps.Acres, out dbl);
                totalAcres = totalAcres + dbl;

                if (!FieldIDs.Contains(cps.FieldID))
                {
                    FieldIDs.Add(cps.FieldID);
                    double dbl2 = 0;
                    double.TryParse(cps.AcresGPS, out dbl2);
                    totalAcresGPS = totalAcresGPS + dbl2;
                }
            }

            // "F0" rounds to a whole number, e.g. 129.6 shows as "130".
            this.TotalAcres = totalAcres.ToString("F0");
            this.TotalAcresGPS = totalAcresGPS.ToString("0.##");
        }

        /// <summary>
        /// Same totalling rule as LoadCrops, but it reads the numeric fields of the rows already in
        /// the list. The totals therefore reflect rows just refreshed or removed by the event
        /// handlers without querying again.
        /// </summary>
        private void RefreshAcresTotals()
        {
            double totalAcresGPS = 0;
            double totalAcres = 0;
            List<Guid> FieldIDs = new List<Guid>();

            foreach (FarmCrops_Crop_ViewModel crop in this.Crops)
            {
                totalAcres = totalAcres + crop.acres;

                if (!FieldIDs.Contains(crop.FieldID))
                {
                    FieldIDs.Add(crop.FieldID);
                    totalAcresGPS = totalAcresGPS + crop.acresGPS;
                }
            }

            this.TotalAcres = totalAcres.ToString("F0");
            this.TotalAcresGPS = totalAcresGPS.ToString("0.##");
        }

        /// <summary>
        /// Refills the year choices from the years the farm has plantings in; with no farm set, the
        /// list is left empty.
        /// </summary>
        private void GetCropYears()
        {
            ViewModelBase_Manager.ClearBindingList(CropYears);
            if (this.farm != null)
            {
                var cropYearsPlanted = Farm_Manager.CropYearsPlanted(this.farm);
                foreach (int cropYear in cropYearsPlanted)
                {
                    CropYears.Add(new UnLinkedComboBoxTextViewModel(cropYear.ToString()));
                }
            }
        }

        /// <summary>
        /// Each read of the property returns a new command object; this one opens the farm's
        /// field-editing tab in the current TabbedView.
        /// </summary>
        public ICommand EditFieldsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await _farmFieldViewWPFTabNavigator.ShowEditFarmFieldsDocument(this.TabbedView, this.farm);
                });
            }
        }

        public ICommand EditCropsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Passes the year currently shown, so the editing tab opens on the same crop
                    // year.
                    _farmCropPlantingsOverViewTabNavigator.DisplayEditFarmCropPlantings(this.TabbedView, farm, cropYear);
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseCropYearCommand
        {
            get
            {
                // Only UnLinkedComboBoxTextViewModel items are acted on; any other parameter is
                // ignored. Assigning CropYear reloads the rows.
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel item = (viewModelBase as UnLinkedComboBoxTextViewModel);
                        this.CropYear = item.Text;
                    }
                });
            }
        }

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard keeps handlers from being registered twice. Weak
            // registration keeps the shared notification source from holding this view model
            // alive, and the string names must match the event names on CREventSource.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Field_EventArgs>.AddHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.AddHandler(App.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
                WeakEventManager<CREventSource, CropPlantingVariety_EventArgs>.AddHandler(App.crNotificationSource, "CropPlantingVariety_Event", On_CropPlantingVariety_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Removes the same three handlers only if they were registered.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Field_EventArgs>.RemoveHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
                WeakEventManager<CREventSource, CropPlantingVariety_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlantingVariety_Event", On_CropPlantingVariety_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Only updates are handled; rows are matched by FieldID rather than ID, because one field
        /// can have several planting rows. There is no farm check, so updates to a field on another
        /// farm match no rows here.
        /// </summary>
        public void On_Field_Event(object Source, Field_EventArgs args)
        {
            switch (args.EventTypeVerb)
            {
                case CREventTypeVerb.Create:
                    break;
                case CREventTypeVerb.Update:
                    ViewModelBase_Manager.RefreshMatchingItems<FarmCrops_Crop_ViewModel>(this.Crops, args.FieldID, "FieldID");
                    RefreshAcresTotals();
                    break;
                case CREventTypeVerb.Destroy:
                    break;
            }
        }

        public void On_CropPlanting_Event(object Source, CropPlanting_EventArgs args)
        {
            // Events for other farms are ignored. Create does nothing, so new plantings appear
            // only after a reload, for example when the year changes.
            if (this.farm.FarmID == args.FarmID)
            {
                switch (args.EventTypeVerb)
                {
                    case CREventTypeVerb.Create:
                        break;
                    case CREventTypeVerb.Update:
                        ViewModelBase_Manager.RefreshMatchingItems<FarmCrops_Crop_ViewModel>(this.Crops, args.CropPlantingID);
                        RefreshAcresTotals();
                        break;
                    case CREventTypeVerb.Destroy:
                        // Removes the deleted planting's row and then recomputes the totals from
                        // the remaining rows.
                        ViewModelBase_Manager.RemoveMatchingItems<FarmCrops_Crop_ViewModel>(this.Crops, args.CropPlantingID);
                        RefreshAcresTotals();
                        break;
                }
            }
        }

        /// <summary>
        /// Every verb refreshes the planting's row, because its crop text is built from the planted
        /// varieties; totals are left as they are, since only the crop text changes.
        /// </summary>
        public void On_CropPlantingVariety_Event(object Source, CropPlantingVariety_EventArgs args)
        {
            switch (args.EventTypeVerb)
            {
                case CREventTypeVerb.Create:
                    ViewModelBase_Manager.RefreshMatchingItems<FarmCrops_Crop_ViewModel>(this.Crops, args.CropPlantingID);
                    break;
                case CREventTypeVerb.Update:
                    ViewModelBase_Manager.RefreshMatchingItems<FarmCrops_Crop_ViewModel>(this.Crops, args.CropPlantingID);
                    break;
                case CREventTypeVerb.Destroy:
                    ViewModelBase_Manager.RefreshMatchingItems<FarmCrops_Crop_ViewModel>(this.Crops, args.CropPlantingID);
                    break;
            }
        }

        public ICommand CropPlantingReportCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The report loaders take a list of farms, so this view's single farm is
                    // wrapped in one.
                    List<IFarm> farms = new List<IFarm>();
                    farms.Add(this.farm);

                    var report = _cropPlantingReportLoader.LoadReport(farms, cropYear, _clientDeviceUser);
                    _reportsLauncher.PrintAndLaunchPDF(report);


                });
            }
        }

        public ICommand CropPlantingReportWithOwnerShipCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    List<IFarm> farms = new List<IFarm>();
                    farms.Add(this.farm);

                    // The ownership report is loaded without the client device user, unlike the
                    // plain planting report.
                    var report = _cropPlantingWithOwnershipReportLoader.LoadReport(farms, cropYear);
                    _reportsLauncher.PrintAndLaunchPDF(report);

                });
            }
        }

        public override void Dispose()
        {
            // Clears both bound lists before the base disposal.
            ViewModelBase_Manager.ClearBindingList<FarmCrops_Crop_ViewModel>(Crops);
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextViewModel>(CropYears);

            base.Dispose();
        }

    }
}
