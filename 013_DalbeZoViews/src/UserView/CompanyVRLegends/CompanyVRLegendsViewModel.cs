/*
 * Manages a company's variable-rate colour legends: a list view model and one row view model per
 * legend, each with a name, a zone count of up to ten and one colour per zone. SetCompany loads
 * every legend into rows, calling SetLegend on each, and sorts them by name. Edits to the name,
 * zone count or a zone colour all use the same sequence: reload the CompanyVRLegend, read its
 * LegendDataObject, change it, assign it back and Save, but only when the value differs. Adding a
 * legend only saves a record named "Custom"; rows are added and removed in response to Create and
 * Destroy notifications for the same company.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.UserView.CompanyVRLegends
{
    /// <summary>
    /// Rows sort by LegendName through CompareTo, which BindingListHelper.Sort uses in the parent.
    /// SetLegend must run before any setter, since the setters dereference companyVRLegend.
    /// </summary>
    public class CompanyVRLegendsView_Row_ViewModel : ViewModelBase, IComparable<CompanyVRLegendsView_Row_ViewModel>
    {
        /// <summary>
        /// Exposed through the ID override; stays Guid.Empty until SetLegend.
        /// </summary>
        Guid companyVRLegendID = Guid.Empty;
        string legendName = "";
        /// <summary>
        /// Zone colours as strings returned by GetZoneColor, converted to WPF colours only when the
        /// ZoneColorN getters are read.
        /// </summary>
        string zoneColor1 = "";
        string zoneColor2 = "";
        string zoneColor3 = "";
        string zoneColor4 = "";
        string zoneColor5 = "";
        string zoneColor6 = "";
        string zoneColor7 = "";
        string zoneColor8 = "";
        string zoneColor9 = "";
        string zoneColor10 = "";
        /// <summary>
        /// numZones and its display text "N Zone" are kept in step; both default to ten zones until
        /// SetLegend reads the stored count.
        /// </summary>
        int numZones = 10;
        string numberOfZones = "10 Zone";
        Company company;
        ClientDeviceUser clientDeviceUser;
        DBInfo dbinfo;
        CompanyVRLegend companyVRLegend;

        /// <summary>
        /// Zone 1 has no flag, so it is always visible; zones 2 to 10 are hidden by
        /// RefreshZonesHidden.
        /// </summary>
        bool zone2Hidden = false;
        bool zone3Hidden = false;
        bool zone4Hidden = false;
        bool zone5Hidden = false;
        bool zone6Hidden = false;
        bool zone7Hidden = false;
        bool zone8Hidden = false;
        bool zone9Hidden = false;
        bool zone10Hidden = false;

        public CompanyVRLegendsView_Row_ViewModel()
        {
        }

        public override Guid ID
        {
            get
            {
                return companyVRLegendID;
            }
        }

        public string LegendName
        {
            get { return legendName; }
            set
            {
                legendName = value;
                if (!legendName.StartsWith("Standard")) // Don't save name changes to standard legends
                {
                    // Reloading before the comparison means the check and the save work against
                    // the latest stored data rather than a stale copy. The name check applies to
                    // the new value, so renaming a custom legend to "Standard 2" is not saved.
                    companyVRLegend.Reload();
                    VariableRateLegend_Data_V1 dataObj = companyVRLegend.LegendDataObject;
                    if (dataObj.LegendName != legendName)
                    {
                        dataObj.LegendName = legendName;
                        // The changed data object is assigned back before Save, the same
                        // read-modify-write used for the zone count and colours.
                        companyVRLegend.LegendDataObject = dataObj;
                        companyVRLegend.Save();
                    }
                }
            }
        }
        public System.Windows.Media.Color ZoneColor1
        {
            // Converted on every read; the RaisePropertyChanged calls for ZoneColorN make bindings
            // re-read these getters.
            get { return CRWPFColors.WPFColor(zoneColor1); }
        }
        public System.Windows.Media.Color ZoneColor2
        {
            get { return CRWPFColors.WPFColor(zoneColor2); }
        }
        public System.Windows.Media.Color ZoneColor3
        {
            get { return CRWPFColors.WPFColor(zoneColor3); }
        }
        public System.Windows.Media.Color ZoneColor4
        {
            get { return CRWPFColors.WPFColor(zoneColor4); }
        }
        public System.Windows.Media.Color ZoneColor5
        {
            get { return CRWPFColors.WPFColor(zoneColor5); }
        }
        public System.Windows.Media.Color ZoneColor6
        {
            get { return CRWPFColors.WPFColor(zoneColor6);}
        }
        public System.Windows.Media.Color ZoneColor7
        {
            get { return CRWPFColors.WPFColor(zoneColor7); }
        }
        public System.Windows.Media.Color ZoneColor8
        {
            get { return CRWPFColors.WPFColor(zoneColor8);}
        }
        public System.Windows.Media.Color ZoneColor9
        {
            get { return CRWPFColors.WPFColor(zoneColor9); } 
        }
        public System.Windows.Media.Color ZoneColor10
        {
            get { return CRWPFColors.WPFColor(zoneColor10); }
        }
        public string NumberOfZones
        {
            get { return numberOfZones; }
            set
            {
                numberOfZones = value;
                RaisePropertyChanged("NumberOfZones");

                // Takes the first run of digits in the text: "6 Zone" gives 6 and "10 Zone" gives
                // 10. Text with no digits makes Match.Value empty, and int.Parse then throws a
                // FormatException.
                int selectedCount = int.Parse(Regex.Match(numberOfZones, @"\d+").Value);
                numZones = selectedCount;

                companyVRLegend.Reload();
                VariableRateLegend_Data_V1 dataObj = companyVRLegend.LegendDataObject;
                if (dataObj.NumberOfZones != numZones)
                {
                    dataObj.NumberOfZones = numZones;
                    companyVRLegend.LegendDataObject = dataObj;
                    companyVRLegend.Save();
                }

                // Runs after the save, so the visibility flags follow the newly selected count
                // even when nothing needed saving.
                RefreshZonesHidden();
            }
        }

        /// <summary>
        /// Fields are written directly and notifications raised by hand so that loading does not
        /// run the LegendName and NumberOfZones setters, which would reload and possibly save. App
        /// is set here because GetNewColor uses App to show the colour picker.
        /// </summary>
        public void SetLegend(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, CompanyVRLegend companyVRLegend)
        {
            this.App = app;
            this.dbinfo = company.DBInfo;
            this.company = company;
            this.clientDeviceUser = clientDeviceUser;
            this.companyVRLegend = companyVRLegend;
            companyVRLegendID = companyVRLegend.CompanyVRLegendID;

            VariableRateLegend_Data_V1 dataObj = companyVRLegend.LegendDataObject;

            legendName = dataObj.LegendName;
            RaisePropertyChanged("LegendName");

            // numZones must be set before RefreshZonesHidden; for example, a stored count of 5
            // shows as "5 Zone" and hides zones 6 to 10.
            numZones = dataObj.GetNumberOfZones();
            numberOfZones = string.Format("{0} Zone", dataObj.GetNumberOfZones());
            RaisePropertyChanged("NumberOfZones");
            RefreshZonesHidden();

            // Stored zone indexes start at 0, so index 0 is zone 1 and index 9 is zone 10.
            zoneColor1 = dataObj.GetZoneColor(0);
            zoneColor2 = dataObj.GetZoneColor(1);
            zoneColor3 = dataObj.GetZoneColor(2);
            zoneColor4 = dataObj.GetZoneColor(3);
            zoneColor5 = dataObj.GetZoneColor(4);
            zoneColor6 = dataObj.GetZoneColor(5);
            zoneColor7 = dataObj.GetZoneColor(6);
            zoneColor8 = dataObj.GetZoneColor(7);
            zoneColor9 = dataObj.GetZoneColor(8);
            zoneColor10 = dataObj.GetZoneColor(9);

            RaisePropertyChanged("ZoneColor1");
            RaisePropertyChanged("ZoneColor2");
            RaisePropertyChanged("ZoneColor3");
            RaisePropertyChanged("ZoneColor4");
            RaisePropertyChanged("ZoneColor5");
            RaisePropertyChanged("ZoneColor6");
            RaisePropertyChanged("ZoneColor7");
            RaisePropertyChanged("ZoneColor8");
            RaisePropertyChanged("ZoneColor9");
            RaisePropertyChanged("ZoneColor10");
        }

        void RefreshZonesHidden()
        {
            // Zone N is hidden when the count is below N; with 4 zones, zones 2 to 4 are shown and
            // 5 to 10 are hidden.
            Zone2Hidden = numZones < 2;
            Zone3Hidden = numZones < 3;
            Zone4Hidden = numZones < 4;
            Zone5Hidden = numZones < 5;
            Zone6Hidden = numZones < 6;
            Zone7Hidden = numZones < 7;
            Zone8Hidden = numZones < 8;
            Zone9Hidden = numZones < 9;
            Zone10Hidden = numZones < 10;
        }

        #region Zones
        private ICommand zoneColor1Command;
        public ICommand ZoneColor1Command
        {
            get
            {
                // Each zone command follows this pattern: it is created once and cached, and its
                // action stores the picker's result and notifies the matching ZoneColorN property.
                return zoneColor1Command ?? (zoneColor1Command = new DelegateCommand(ZoneColor1Action));
            }
        }
        public void ZoneColor1Action()
        {
            // Zone index 0 corresponds to zone 1; each following action passes its zone number
            // minus one.
            zoneColor1 = GetNewColor(zoneColor1, 0);
            RaisePropertyChanged("ZoneColor1");
        }

        private ICommand zoneColor2Command;
        public ICommand ZoneColor2Command
        {
            get
            {
                return zoneColor2Command ?? (zoneColor2Command = new DelegateCommand(ZoneColor2Action));
            }
        }
        public void ZoneColor2Action()
        {
            zoneColor2 = GetNewColor(zoneColor2, 1);
            RaisePropertyChanged("ZoneColor2");
        }

        private ICommand zoneColor3Command;
        public ICommand ZoneColor3Command
        {
            get
            {
                return zoneColor3Command ?? (zoneColor3Command = new DelegateCommand(ZoneColor3Action));
            }
        }
        public void ZoneColor3Action()
        {
            zoneColor3 = GetNewColor(zoneColor3, 2);
            RaisePropertyChanged("ZoneColor3");
        }

        private ICommand zoneColor4Command;
        public ICommand ZoneColor4Command
        {
            get
            {
                return zoneColor4Command ?? (zoneColor4Command = new DelegateCommand(ZoneColor4Action));
            }
        }
        public void ZoneColor4Action()
        {
            zoneColor4 = GetNewColor(zoneColor4, 3);
            RaisePropertyChanged("ZoneColor4");
        }

        private ICommand zoneColor5Command;
        public ICommand ZoneColor5Command
        {
            get
            {
                return zoneColor5Command ?? (zoneColor5Command = new DelegateCommand(ZoneColor5Action));
            }
        }
        public void ZoneColor5Action()
        {
            zoneColor5 = GetNewColor(zoneColor5, 4);
            RaisePropertyChanged("ZoneColor5");
        }

        private ICommand zoneColor6Command;
        public ICommand ZoneColor6Command
        {
            get
            {
                return zoneColor6Command ?? (zoneColor6Command = new DelegateCommand(ZoneColor6Action));
            }
        }
        public void ZoneColor6Action()
        {
            zoneColor6 = GetNewColor(zoneColor6, 5);
            RaisePropertyChanged("ZoneColor6");
        }

        private ICommand zoneColor7Command;
        public ICommand ZoneColor7Command
        {
            get
            {
                return zoneColor7Command ?? (zoneColor7Command = new DelegateCommand(ZoneColor7Action));
            }
        }
        public void ZoneColor7Action()
        {
            zoneColor7 = GetNewColor(zoneColor7, 6);
            RaisePropertyChanged("ZoneColor7");
        }

        private ICommand zoneColor8Command;
        public ICommand ZoneColor8Command
        {
            get
            {
                return zoneColor8Command ?? (zoneColor8Command = new DelegateCommand(ZoneColor8Action));
            }
        }
        public void ZoneColor8Action()
        {
            zoneColor8 = GetNewColor(zoneColor8, 7);
            RaisePropertyChanged("ZoneColor8");
        }

        private ICommand zoneColor9Command;
        public ICommand ZoneColor9Command
        {
            get
            {
                return zoneColor9Command ?? (zoneColor9Command = new DelegateCommand(ZoneColor9Action));
            }
        }
        public void ZoneColor9Action()
        {
            zoneColor9 = GetNewColor(zoneColor9, 8);
            RaisePropertyChanged("ZoneColor9");
        }

        private ICommand zoneColor10Command;
        public ICommand ZoneColor10Command
        {
            get
            {
                return zoneColor10Command ?? (zoneColor10Command = new DelegateCommand(ZoneColor10Action));
            }
        }
        public void ZoneColor10Action()
        {
            zoneColor10 = GetNewColor(zoneColor10, 9);
            RaisePropertyChanged("ZoneColor10");
        }

        /// <summary>
        /// Shows the picker opened on the current colour, reloads the record and saves only if the
        /// stored colour at this index differs. The picker's result is returned either way, so the
        /// field always takes whatever the picker returned.
        /// </summary>
        string GetNewColor(string selectedColor, int zone)
        {
            string newColor = App.Display_ColorPicker(selectedColor);
            companyVRLegend.Reload();
            VariableRateLegend_Data_V1 dataObj = companyVRLegend.LegendDataObject;
            if (dataObj.GetZoneColor(zone) != newColor)
            {
                dataObj.SetZoneColor(zone, newColor);
                companyVRLegend.LegendDataObject = dataObj;
                companyVRLegend.Save();
            }
            return newColor;
        }
        #endregion
        #region Zone Visability
        public bool Zone2Hidden
        {
            // Each visibility setter raises a change notification on every assignment, even when
            // the value is unchanged; RefreshZonesHidden assigns all nine each time.
            get { return zone2Hidden; }
            set
            {
                zone2Hidden = value;
                RaisePropertyChanged("Zone2Hidden");
            }
        }
        public bool Zone3Hidden
        {
            get { return zone3Hidden; }
            set
            {
                zone3Hidden = value;
                RaisePropertyChanged("Zone3Hidden");
            }
        }
        public bool Zone4Hidden
        {
            get { return zone4Hidden; }
            set
            {
                zone4Hidden = value;
                RaisePropertyChanged("Zone4Hidden");
            }
        }
        public bool Zone5Hidden
        {
            get { return zone5Hidden; }
            set
            {
                zone5Hidden = value;
                RaisePropertyChanged("Zone5Hidden");
            }
        }
        public bool Zone6Hidden
        {
            get { return zone6Hidden; }
            set
            {
                zone6Hidden = value;
                RaisePropertyChanged("Zone6Hidden");
            }
        }
        public bool Zone7Hidden
        {
            get { return zone7Hidden; }
            set
            {
                zone7Hidden = value;
                RaisePropertyChanged("Zone7Hidden");
            }
        }
        public bool Zone8Hidden
        {
            get { return zone8Hidden; }
            set
            {
                zone8Hidden = value;
                RaisePropertyChanged("Zone8Hidden");
            }
        }
        public bool Zone9Hidden
        {
            get { return zone9Hidden; }
            set
            {
                zone9Hidden = value;
                RaisePropertyChanged("Zone9Hidden");
            }
        }
        public bool Zone10Hidden
        {
            get { return zone10Hidden; }
            set
            {
                zone10Hidden = value;
                RaisePropertyChanged("Zone10Hidden");
            }
        }
        #endregion

        #region Delete
        ICommand deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteAction));
            }
        }
        public void DeleteAction()
        {
            // On Yes only the record is deleted; the parent removes this row when the matching
            // Destroy event reaches On_CompanyVRLegend_Event.
            if (MessageBox.Show("Are you sure you want to delete this Legend?", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                companyVRLegend.Delete();
            }
        }
        #endregion

        public override void Dispose()
        {
            // Adds nothing beyond the base disposal.
            base.Dispose();
        }

        public int CompareTo(CompanyVRLegendsView_Row_ViewModel other)
        {
            // Uses string.CompareTo, which orders names by the current culture.
            return LegendName.CompareTo(other.LegendName);
        }
    }
    /// <summary>
    /// Lists a company's legends as sorted rows and keeps them in step with create and destroy
    /// notifications. SetCompany must be called before any events are handled or a legend is added.
    /// </summary>
    [SRDITransient]
    public class CompanyVRLegendsView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// hor is passed into every row's SetLegend, and hos supplies the UserDBInfo used to create
        /// and load legend records.
        /// </summary>
        ClientDeviceUser hor;
        CRDataContext hos;

        Company company;

        string companyName;

        #region // Properties
        public string CompanyName
        {
            // Read-only for bindings; SetCompany fills it and raises the change notification
            // itself.
            get { return companyName; }
        }
        public BindingList<CompanyVRLegendsView_Row_ViewModel> Legends
        {
            get; set;
        }
        #endregion

        public CompanyVRLegendsView_ViewModel(ClientDeviceUser clientDeviceUser, CRDataContext dataContext)
        {
            hor = clientDeviceUser;
            hos = dataContext;

            companyName = "";
            Legends = new BindingList<CompanyVRLegendsView_Row_ViewModel>();
        }


        public override Type WPFViewType()
        {
            return typeof(CompanyVRLegendsView);
        }

        public void SetCompany(CropRecordsApp app, Company company)
        {
            // App is set before GetLegends, because each row receives App through SetLegend.
            this.App = app;

            this.company = company;
            companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");

            // The header reads, for example, "VR Legends-North" for a company named North.
            HeaderText = string.Format("VR Legends-{0}", company.CompanyName);

            GetLegends();
        }
        void GetLegends()
        {
            // The list is cleared before rebuilding; each row gets TabbedView before SetLegend,
            // and the finished list is sorted by legend name.
            ViewModelBase_Manager.ClearBindingList(Legends);
            foreach (CompanyVRLegend legend in Company_Manager.CompanyVRLegends(company))
            {
                CompanyVRLegendsView_Row_ViewModel newModel = new CompanyVRLegendsView_Row_ViewModel();
                newModel.TabbedView = TabbedView;
                newModel.SetLegend(App, hor, company, legend);

                Legends.Add(newModel);
            }
            BindingListHelper.Sort(Legends);
        }

        #region // Adding Legend
        private ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddAction));
            }
        }

        public void AddAction()
        {
            // The new record is saved with the name "Custom" but no row is added here; the row
            // appears only through the Create branch of On_CompanyVRLegend_Event.
            CompanyVRLegend newLegend = new CompanyVRLegend(hos.UserDBInfo);
            newLegend.CompanyID = company.CompanyID;
            VariableRateLegend_Data_V1 dataObj = newLegend.LegendDataObject;
            dataObj.LegendName = "Custom";
            newLegend.LegendDataObject = dataObj;
            newLegend.Save();
        }
        #endregion

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents check stops the handler from being added twice;
            // WeakEventManager keeps the notification source from holding this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanyVRLegend_EventArgs>.AddHandler(App.crNotificationSource,
                    "CompanyVRLegend_Event", On_CompanyVRLegend_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanyVRLegend_EventArgs>.RemoveHandler(App.crNotificationSource,
                    "CompanyVRLegend_Event", On_CompanyVRLegend_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_CompanyVRLegend_Event(Object Source, CompanyVRLegend_EventArgs args)
        {
            // Events for other companies are ignored, and Update events change nothing in the
            // list.
            if (args.CompanyID == company.CompanyID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Update) return;

                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The record is loaded by the event's ID and its row is appended at the end
                    // without re-sorting, so a new legend stays last until GetLegends runs again.
                    CompanyVRLegend cb = new CompanyVRLegend(hos.UserDBInfo, args.CompanyVRLegendID);
                    CompanyVRLegendsView_Row_ViewModel rvm = new CompanyVRLegendsView_Row_ViewModel();
                    rvm.SetLegend(App, hor, company, cb);

                    rvm.TabbedView = TabbedView;
                    Legends.Add(rvm);
                }

                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // Removes every row whose ID matches the destroyed legend's ID.
                    ViewModelBase_Manager.RemoveMatchingItems(Legends, args.CompanyVRLegendID);

                }
            }

        }
        #region // Refresh Child Tabbed Views
        public override void RefreshChildTabbedViews()
        {
            // Pushes this view model's current TabbedView down to every existing row, matching
            // what GetLegends and the Create branch set on new rows.
            foreach (var item in Legends)
            {
                item.TabbedView = TabbedView;
            }

        }
        #endregion

        #region // Disposal
        #region // Dispose
        override public void Dispose()
        {
            // Empties the legend rows before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(Legends);

            base.Dispose();
        }
        #endregion
        #endregion
    }
}
