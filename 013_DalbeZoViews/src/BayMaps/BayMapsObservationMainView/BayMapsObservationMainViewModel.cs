/*
 * Lists the bay maps of one field and shows the selected map's captions, creation date, author,
 * three zone image paths and notes through bound properties. It can also open an editor tab to add
 * or edit a map. SetApp must run first: it stores the app, database info, farm, field and crop
 * planting that every later method uses, then fills BayMapList. SelectBayMap copies one map's data
 * into the bound properties and marks the matching row. While subscribed, On_BayMap_Event keeps
 * the list and the details in step with bay map events for the same field.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using DalbeZo.Views.BayMaps.BayMapObservationMainView;

namespace DalbeZo.Views.BayMaps.BayMapsObservationMainView {
    [SRDITransient]
    public class BayMapsObservationMainViewModel : ViewModelBase {

        /// <summary>
        /// Used by AddCommand and EditCommand to open the editor view as a tab inside TabbedView.
        /// </summary>
        private readonly BayMapObservationEditorView_Tab_Navigator _bayMapObservationEditorViewTabNavigator;

        /// <summary>
        /// Names the view type through the BayMapObservationMainView namespace, which is spelled
        /// differently from this class's own BayMapsObservationMainView namespace.
        /// </summary>
        public override Type WPFViewType() {
            return typeof(BayMapObservationMainView.BayMapsObservationMainView);
        }

        /// <summary>
        /// These context fields stay unset until SetApp runs, except clientDeviceUser, which the
        /// constructor stores. The commands, SelectBayMap and the event handler all read them.
        /// </summary>
        private ClientDeviceUser clientDeviceUser;
        private CropPlanting cropPlanting;
        private Farm_Desktop farm;
        private Field _field;
        private DBInfo dbinfo;

        /// <summary>
        /// Holds the map whose details are shown. It is null before the first selection and after
        /// the selected map is destroyed.
        /// </summary>
        private BayMap selectedBayMap;
        public BayMap SelectedBayMap {
            get => selectedBayMap;
            set {
                selectedBayMap = value;
                RaisePropertyChanged(nameof(SelectedBayMap));
            }
        }
        private Guid _CropPlantingID = Guid.Empty;

        /// <summary>
        /// Mirrors SelectedBayMap's ID, or Guid.Empty when nothing is selected. Rows are marked
        /// Selected by comparing against it, and Destroy events are matched against it.
        /// </summary>
        private Guid selectedBayMapID = Guid.Empty;
        public BindingList<BayMapListViewModel> BayMapList { get; set; }
            = new BindingList<BayMapListViewModel>();

        /// <summary>
        /// Only stores its dependencies; no data is loaded until SetApp.
        /// </summary>
        public BayMapsObservationMainViewModel(BayMapObservationEditorView_Tab_Navigator bayMapObservationEditorViewTabNavigator,
            ClientDeviceUser clientDeviceUser) {
            this._bayMapObservationEditorViewTabNavigator = bayMapObservationEditorViewTabNavigator;
            this.clientDeviceUser = clientDeviceUser;
        }

        private string createdBy;
        public string CreatedBy {
            get {
                return createdBy;
            }
            set {
                createdBy = value;
                OnPropertyChanged("CreatedBy");
            }
        }

        private string dateInfo;
        public string DateInfo {
            get {
                return dateInfo;
            }
            set {
                dateInfo = value;
                OnPropertyChanged("DateInfo");
            }
        }

        private string mapcaption1;
        public string MapCaption1 {
            get {
                return mapcaption1;
            }
            set {
                mapcaption1 = value;
                OnPropertyChanged("MapCaption1");
            }
        }



        private string _Zone1ImagePath = "";
        public string Zone1ImagePath {
            get {
                return _Zone1ImagePath;
            }
            set {
                _Zone1ImagePath = value;
                OnPropertyChanged("Zone1ImagePath");
            }
        }

        private string mapcaption2;
        public string MapCaption2 {
            get {
                return mapcaption2;
            }
            set {
                mapcaption2 = value;
                OnPropertyChanged("MapCaption2");
            }
        }

        private string _Zone2ImagePath = "";
        public string Zone2ImagePath {
            get {
                return _Zone2ImagePath;
            }
            set {
                _Zone2ImagePath = value;
                OnPropertyChanged("Zone2ImagePath");
            }
        }

        private string mapcaption3;
        public string MapCaption3 {
            get {
                return mapcaption3;
            }
            set {
                mapcaption3 = value;
                OnPropertyChanged("MapCaption3");
            }
        }

        private string _Zone3ImagePath = "";
        public string Zone3ImagePath {
            get {
                return _Zone3ImagePath;
            }
            set {
                _Zone3ImagePath = value;
                OnPropertyChanged("Zone3ImagePath");
            }
        }

        private string _Notes = "";
        public string Notes {
            get {
                return _Notes;
            }
            set {
                _Notes = value;
                OnPropertyChanged("Notes");
            }
        }

        /// <summary>
        /// App and dbinfo are assigned before LoadBayMapList because each list row is built with
        /// App. HeaderText reads _field.FieldName, so field must not be null.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm, Field field, CropPlanting cropPlanting) {
            App = app;
            dbinfo = clientDeviceUser.dbinfo;
            this.farm = farm;
            _field = field;
            this.cropPlanting = cropPlanting;
            HeaderText = $"BayMaps {_field.FieldName}";
            LoadBayMapList(farm, _field);
        }

        /// <summary>
        /// Rebuilds the list from scratch. When the field has no maps, SelectBayMap is not called,
        /// so the detail properties keep whatever the previous selection set.
        /// </summary>
        public void LoadBayMapList(Farm_Desktop farm, Field field) {
            ViewModelBase_Manager.ClearBindingList(BayMapList);
            var bayMaps = BayMaps_Manager.BayMapLists(field, false);
            foreach (var item in bayMaps) {
                BayMapListViewModel viewModel = new BayMapListViewModel();
                viewModel.SetBayMap(App, clientDeviceUser, farm, item);
                BayMapList.Add(viewModel);
            }
            if (BayMapList.Count > 0) {
                SelectBayMap(BayMapList[0]?.BayMap);
            }
        }

        /// <summary>
        /// Saves a new map linked to the current crop planting and to the current user's farm
        /// contact before opening it in the editor. FieldID comes from cropPlanting rather than
        /// _field. Each read of this property builds a new command.
        /// </summary>
        public ICommand AddCommand => new DelegateCommand(async () => {
            var newBayMap = new BayMap(dbinfo);
            newBayMap.CropPlantingID = cropPlanting.CropPlantingID;
            FarmContact farmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
            newBayMap.FarmContactID = farmContact.FarmContactID;
            newBayMap.FieldID = cropPlanting.FieldID;
            newBayMap.MapCaption1 = "UAV NDVI Aug 2016";
            newBayMap.MapCaption2 = "4 Average Years 30 meter Satellite Merged ";
            newBayMap.MapCaption3 = "Bay Maps Yield Protential";
            newBayMap.Complete = true;
            newBayMap.Save();

            // Without a TabbedView the new map is still saved, but no editor opens.
            if (TabbedView != null) {
                _bayMapObservationEditorViewTabNavigator.BayMapObservationEditorView_Screen(TabbedView, farm, _field, cropPlanting, newBayMap);
            }
        });

        /// <summary>
        /// Opens whatever is currently selected, which may be null if the list was empty.
        /// </summary>
        public ICommand EditCommand => new DelegateCommand(async () => {
            if (TabbedView != null) {
                _bayMapObservationEditorViewTabNavigator.BayMapObservationEditorView_Screen(TabbedView, farm, _field, cropPlanting, selectedBayMap);
            }
        });


        public void RefreshChildViewModel(BayMap bayMap, DBInfo dbinfo) {

        }

        public ICommand DeleteCommand => new DelegateCommand(async () => {


        });

        /// <summary>
        /// The three ShowZoneNImagePopup flags only store a value and raise a change notification.
        /// </summary>
        private bool showZone1ImagePopup;
        public bool ShowZone1ImagePopup {
            get => showZone1ImagePopup;
            set {
                showZone1ImagePopup = value;
                RaisePropertyChanged(nameof(ShowZone1ImagePopup));
            }
        }

        public ICommand ShowZone1ImagePopupCommand => new DelegateCommand(async () => {

        });

        private bool showZone2ImagePopup;
        public bool ShowZone2ImagePopup {
            get => showZone2ImagePopup;
            set {
                showZone2ImagePopup = value;
                RaisePropertyChanged(nameof(ShowZone2ImagePopup));
            }
        }

        public ICommand ShowZone2ImagePopupCommand => new DelegateCommand(async () => {

        });


        private bool showZone3ImagePopup;
        public bool ShowZone3ImagePopup {
            get => showZone3ImagePopup;
            set {
                showZone3ImagePopup = value;
                RaisePropertyChanged(nameof(ShowZone3ImagePopup));
            }
        }

        public ICommand ShowZone3ImagePopupCommand => new DelegateCommand(async () => {

        });


        /// <summary>
        /// Receives the clicked row's view model and selects its map.
        /// </summary>
        public RelayCommand<BayMapListViewModel> SelectBayMapCommand => new RelayCommand<BayMapListViewModel>(async viewModel => {
            SelectBayMap(viewModel.BayMap);
        });

        /// <summary>
        /// Passing null resets the view: the ID becomes Guid.Empty, captions, notes, author and
        /// date become "", and the image lookups use Guid.Empty.
        /// </summary>
        private void SelectBayMap(BayMap bayMap) {
            SelectedBayMap = bayMap;
            selectedBayMapID = (bayMap?.BayMapID ?? Guid.Empty);

            foreach (var item in BayMapList) {
                // Marks exactly the rows whose bayMapID equals the selected ID. After a reset to
                // Guid.Empty, rows are only marked if their own ID is Guid.Empty.
                item.Selected = (item.bayMapID == selectedBayMapID);
            }
            this.MapCaption1 = bayMap?.MapCaption1 ?? "";
            // DateCreatedTicks is read as UTC ticks and converted to the farm's local time. It is
            // then formatted as a three-letter month, a two-digit day and a four-digit year. Zero
            // ticks, or no map, yields "".
            long ticks = bayMap?.DateCreatedTicks ?? 0;
            this.DateInfo = (ticks > 0) ?  (new DateTime(ticks, DateTimeKind.Utc))
                .ToFarmLocalTime(farm).ToString("MMM dd yyyy") : "";
            this.CreatedBy = bayMap?.FarmContact?.Contact?.FullName ?? "";
            // Each zone path is looked up through a FileReference that carries only the map's
            // matching file reference ID. The result is assigned as returned.
            string fileName = FileReference_Manager.GetLocalFilePath(new FileReference(dbinfo) {
                FileReferenceID = bayMap?.FileReferenceID1 ?? Guid.Empty,
            });

            Zone1ImagePath = fileName;

            fileName = FileReference_Manager.GetLocalFilePath(new FileReference(dbinfo) {
                FileReferenceID = bayMap?.FileReferenceID2 ?? Guid.Empty
            });

            Zone2ImagePath = fileName;

            fileName = FileReference_Manager.GetLocalFilePath(new FileReference(dbinfo) {
                FileReferenceID = bayMap?.FileReferenceID3 ?? Guid.Empty
            });

            Zone3ImagePath = fileName;

            this.MapCaption2 = bayMap?.MapCaption2 ?? "";
            this.MapCaption3 = bayMap?.MapCaption3 ?? "";
            this.Notes = bayMap?.Notes ?? "";
        }


        /// <summary>
        /// The SubscribedToEvents check prevents a second registration. WeakEventManager holds the
        /// handler weakly, so the subscription alone does not keep this view model alive. Requires
        /// App from SetApp.
        /// </summary>
        public override void SubscribeEvents() {
            if (!SubscribedToEvents) {
                WeakEventManager<CREventSource, BayMap_EventArgs>.AddHandler(App.crNotificationSource, "BayMap_Event", On_BayMap_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Only removes the handler if the flag says it was added, so it is harmless to call twice.
        /// </summary>
        public override void UnsubscribeEvents() {
            if (SubscribedToEvents) {
                WeakEventManager<CREventSource, BayMap_EventArgs>.RemoveHandler(App.crNotificationSource, "BayMap_Event", On_BayMap_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Events for other fields are ignored. Create loads the map by ID, appends a row and
        /// re-sorts, without changing the selection. Update reloads the selected map if it matches
        /// and re-applies it so the details refresh, then refreshes the matching rows. Destroy
        /// clears the details first if the selected map is gone, then removes its rows.
        /// </summary>
        public void On_BayMap_Event(Object Source, BayMap_EventArgs args) {
            if (args.FieldID == _field.FieldID) {
                if (args.EventTypeVerb == CREventTypeVerb.Create) {
                    BayMap bayMap = new BayMap(dbinfo, args.BayMapID);
                    BayMapListViewModel viewModel = new BayMapListViewModel();
                    viewModel.SetBayMap(App, clientDeviceUser, farm, bayMap);
                    BayMapList.Add(viewModel);
                    CropRecordsWPF.Helper.BindingListHelper.Sort(BayMapList);
                } else if(args.EventTypeVerb == CREventTypeVerb.Update){
                    // Reload happens before SelectBayMap so the bound properties pick up the
                    // stored values.
                    if (selectedBayMap != null && selectedBayMap.BayMapID == args.BayMapID ) {
                        selectedBayMap.Reload();
                        SelectBayMap(selectedBayMap);
                    }
                    ViewModelBase_Manager.RefreshMatchingItems(BayMapList, args.BayMapID);
                } else if (args.EventTypeVerb == CREventTypeVerb.Destroy) {
                    // Comparing selectedBayMapID, not a reloaded object, avoids touching a map
                    // that may no longer load.
                    if (selectedBayMap != null && selectedBayMapID == args.BayMapID) {
                        SelectBayMap(null);
                    }
                    ViewModelBase_Manager.RemoveMatchingItems(BayMapList, args.BayMapID);
                }
            }
        }
    }
}
