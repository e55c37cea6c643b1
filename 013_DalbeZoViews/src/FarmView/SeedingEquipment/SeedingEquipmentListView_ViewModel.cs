/*
 * Backs the seeding-equipment screen for one farm. It holds a list of row models, one per air
 * seeder, and commands to save every row, open a popup for adding equipment and print a report.
 * SetApp has to come first, because it stores the app and farm that loading, adding and printing
 * all read. Rows are rebuilt from the farm's air seeders on each load, and an equipment Destroy
 * event removes the matching rows without a reload. Events are subscribed through a weak event
 * manager, and Dispose clears the row list.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    [SRDITransient]
    public class SeedingEquipmentListView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// This report launcher comes from the constructor and is used only by the print command.
        /// </summary>
        private ReportsLauncher gcn;
        private readonly FarmEquipmentVRReportXMLLoader _farmEquipmentVrReportXmlLoader;
        public SeedingEquipmentListView_ViewModel(FarmEquipmentVRReportXMLLoader farmEquipmentVrReportXmlLoader, ReportsLauncher reportsLauncher)
        {
            gcn = reportsLauncher;
            _farmEquipmentVrReportXmlLoader = farmEquipmentVrReportXmlLoader;
            SeedingEquipmentItemlists = new BindingList<SeedingEquipmentListView_Equipment_ViewModel>();
            farmName = "";
        }
        public override Type WPFViewType()
        {
            return typeof(SeedingEquipmentListView);
        }

        private Farm_Desktop farm1;
        public SeedingEquipmentListView parentWindow;

        public BindingList<SeedingEquipmentListView_Equipment_ViewModel> SeedingEquipmentItemlists { get; set; }
        private bool addnewrecordvisible;
        public bool AddNewRecordVisible
        {
            get
            {
                return addnewrecordvisible;
            }
            set
            {
                addnewrecordvisible = value;
                OnPropertyChanged("AddNewRecordVisible");

            }
        }
        private string farmName;
        public string FarmName
        {
            get
            {
                return farmName;
            }
            set
            {
                farmName = value;
                OnPropertyChanged("FarmName");
            }
        }
        /// <summary>
        /// The header is "Seeding Equipment-" plus the farm name, so a farm named "North" gives
        /// "Seeding Equipment-North". The method then hides the add-new area and loads the rows.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm1)
        {
            App = app;
            this.farm1 = farm1;
            HeaderText = string.Format("Seeding Equipment-{0}", farm1.FarmName);

            FarmName = farm1.FarmName;
            AddNewRecordVisible = false;
            LoadData();
        }
        /// <summary>
        /// The list is cleared before refilling so that repeated loads do not duplicate rows. Each
        /// row receives the app and farm through SetEquipment before it is added to the bound list.
        /// </summary>
        public void LoadData()
        {
            SeedingEquipmentItemlists.Clear();
            DBInfo dbinfo = App.NavigationState.dbinfo;
            var airseeders = CropRecordsClientDB.Farm_Manager.AirSeeders(farm1);
            foreach (var airseeder in airseeders)
            {
                SeedingEquipmentListView_Equipment_ViewModel t = new SeedingEquipmentListView_Equipment_ViewModel();
                t.SetEquipment(App, airseeder, farm1);
                SeedingEquipmentItemlists.Add(t);
            }
        }
        #region OK Command

        /// <summary>
        /// The command is created on the first read, and that same instance is returned every time
        /// after.
        /// </summary>
        private ICommand okCommand;
        public ICommand OkCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new DelegateCommand(OkButtonCommand);
                }
                return okCommand;
            }
        }

        void OkButtonCommand()
        {
            SaveChanges();
        }

        /// <summary>
        /// Rows are saved one by one in list order, so if one row's save throws, the rows after it
        /// are not saved.
        /// </summary>
        private void SaveChanges()
        {
            DBInfo dbinfo = App.NavigationState.dbinfo;
            foreach (var seedingEquipmentListViewEquipmentViewModel in SeedingEquipmentItemlists)
            {
                seedingEquipmentListViewEquipmentViewModel.SaveChanges();
            }
        }
        #endregion OK Command

        #region Add Command

        private ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                {
                    addCommand = new DelegateCommand(AddButtonCommand);
                }
                return addCommand;
            }
        }

        /// <summary>
        /// Gives the popup model the app, the farm and this list model, then shows the popup as a
        /// window that cannot be resized, titled "Add New Seeding Equipment".
        /// </summary>
        void AddButtonCommand()
        {
            PopupWindowViewModel pwv = new PopupWindowViewModel();
            pwv.SetEquipment(this.App, farm1, this);
            PopupWindowView view = new PopupWindowView();
            this.App.DisplayWPFWindow(null, "Add New Seeding Equipment", System.Windows.ResizeMode.NoResize, view, pwv);
        }
        #endregion Add Command

        #region Print Command

        private ICommand printCommand;
        public ICommand PrintCommand
        {
            get
            {
                if (printCommand == null)
                {
                    printCommand = new DelegateCommand(PrintButtonPressed);
                }
                return printCommand;
            }
        }

        /// <summary>
        /// Builds the report for the current farm and the app's selected client device user, then
        /// hands it to the launcher to print.
        /// </summary>
        void PrintButtonPressed()
        {
            ClientDeviceUser cdu = App.Data.SelectedClientDeviceUser;
            FarmEquipmentVRReportXML chr = _farmEquipmentVrReportXmlLoader.LoadReport(farm1, cdu);
            gcn.PrintAndLaunchPDF(chr);
        }
        #endregion Print Command

        /// <summary>
        /// The SubscribedToEvents check stops a repeated call from adding a second handler, and the
        /// base call runs in either case.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Equipment_EventArgs>.AddHandler(App.crNotificationSource, "Equipment_Event", On_Equipment_Event);
            }
            base.SubscribeEvents();
        }
        /// <summary>
        /// The handler is removed only while the flag shows a subscription, which mirrors
        /// SubscribeEvents.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Equipment_EventArgs>.RemoveHandler(App.crNotificationSource, "Equipment_Event", On_Equipment_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Only Destroy events are acted on, and every other verb is ignored.
        /// </summary>
        public void On_Equipment_Event(object Source, CropRecordsClientDB.Equipment_EventArgs args)
        {
            if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
            {
                // Matching rows are copied with ToList first, because removing items from the list
                // while enumerating it directly would break the enumeration.
                foreach (var t in SeedingEquipmentItemlists.Where(t => t.EquipmentID == args.EquipmentID).ToList())
                {
                    SeedingEquipmentItemlists.Remove(t);
                }
            }
        }
        /// <summary>
        /// The row list is cleared through the shared helper before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(SeedingEquipmentItemlists);
            base.Dispose();
        }
    }
}
