/*
 * Lets the user pick which field map a weed observation uses; the control's code-behind only loads
 * its XAML. SetWeedObservation reads every map of the observation's field and groups maps that
 * share a file reference into one FieldMapSummary. It turns each summary into a
 * WeedObservation_MapPicker_Map_ViewModel in Maps, with a local path, combined map types and a
 * short date list. ShowMapPopupCommand toggles a preview of a given path. SelectFieldMapCommand
 * stores the chosen file reference ID on the weed observation, saves it and closes the window.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    public partial class WeedObservation_MapPicker_Control : UserControl
    {
        public WeedObservation_MapPicker_Control()
        {
            InitializeComponent();
        }
    }

    public class WeedObservation_MapPicker_Map_ViewModel : ViewModelBase
    {
        private DBInfo _dbinfo;
        private System.Guid _FileReferenceID = System.Guid.Empty; 
		public System.Guid FileReferenceID
		{ 
            get { return _FileReferenceID; }
            set { SetProperty(ref _FileReferenceID, value, () => FileReferenceID); }
        }

        private string _MapPath = "";
		public string MapPath
		{ 
            get { return _MapPath; }
            set { SetProperty(ref _MapPath, value, () => MapPath); }
        }

        private string _MapTypes = "";
		public string MapTypes
		{ 
            get { return _MapTypes; }
            set { SetProperty(ref _MapTypes, value, () => MapTypes); }
        }


        private string _MapDates = "";
		public string MapDates
		{ 
            get { return _MapDates; }
            set { SetProperty(ref _MapDates, value, () => MapDates); }
        }

		public WeedObservation_MapPicker_Map_ViewModel()
		{
		}
        /// <summary>
        /// Only copies values in; the picker view model computes them from a FieldMapSummary.
        /// </summary>
        public void SetMap(DBInfo dbinfo, string mapPath, string mapTypes, string mapDates, System.Guid fileReferenceID)
        {
            _dbinfo = dbinfo;
            MapDates = mapDates;
            MapTypes = mapTypes;
            MapPath = mapPath;
            FileReferenceID = fileReferenceID;
        }
    }
    public class WeedObservation_MapPicker_ViewModel : ViewModelBase
    {
        private DBInfo _dbinfo;
        private CropRecordsClientDB.CropPlanting cropPlanting;


        private string _FieldName = "";
		public string FieldName
		{ 
            get { return _FieldName; }
            set { SetProperty(ref _FieldName, value, () => FieldName); }
        }

		public System.Collections.ObjectModel.ObservableCollection<WeedObservation_MapPicker_Map_ViewModel> Maps  { get; set; }


        private CropRecordsClientDB.WeedObservation _WeedObservation;

        private string _MapPath = "";
		public string MapPath
		{ 
            get { return _MapPath; }
            set { SetProperty(ref _MapPath, value, () => MapPath); }
        }

        private bool _ShowMapPopup = false;
		public bool ShowMapPopup
		{ 
            get { return _ShowMapPopup; }
            set { SetProperty(ref _ShowMapPopup, value, () => ShowMapPopup); }
        }


        private CropRecordsWPF.RelayCommand<string> _ShowMapPopupCommand;
        public RelayCommand<string> ShowMapPopupCommand
        {
            get
            {
                return _ShowMapPopupCommand ?? (_ShowMapPopupCommand = new RelayCommand<string>(ToggleShowMapPopup));
            }
        }
        
        private async System.Threading.Tasks.Task ToggleShowMapPopup(string mapPath)
        {
            // The path is set before the toggle, so opening the popup shows the requested map; a
            // call that closes the popup also replaces MapPath.
            MapPath = mapPath;
            ShowMapPopup = !ShowMapPopup;
        }

        private CropRecordsWPF.RelayCommand<System.Guid> _SelectFieldMapCommand;
        public RelayCommand<System.Guid> SelectFieldMapCommand
        {
            get
            {
                return _SelectFieldMapCommand ?? (_SelectFieldMapCommand = new RelayCommand<System.Guid>(SelectFieldMapAction));
            }
        }
        
        private async System.Threading.Tasks.Task SelectFieldMapAction(System.Guid fileReferenceID)
        {
            // The chosen ID is saved to the weed observation right away, before the window closes.
            _WeedObservation.FieldMapFileReferenceID = fileReferenceID;
            _WeedObservation.Save();
            this.CloseParentWindow();
        }
       
        /// <summary>
        /// Builds up one row's display values from every map that shares a file reference; MapCount
        /// counts the maps fed in so far.
        /// </summary>
        private class FieldMapSummary : ViewModelBase
        {
            public int MapCount = 0;
            private DBInfo _dbinfo;

            public System.Guid FileReferenceID = System.Guid.Empty;
            public string MapType = "";
            public string MapDates = "";
            public string MapPath = "";

            public FieldMapSummary(DBInfo dbinfo)
            {
                _dbinfo = dbinfo;
            }

            public void SetFieldOrWODMap(CropRecordsPCL.Models.FieldOrWODMap map)
            {
                // Only the first map decides the ID and path; MapPath stays empty when that file
                // reference is not found in the database.
                if (MapCount == 0)
                {
                    FileReferenceID = map.MapFileReferenceID;
                    var fileReference = new CropRecordsClientDB.FileReference(_dbinfo, FileReferenceID);

                    if (fileReference.ExistsInDatabase)
                    {
                        MapPath = CropRecordsClientDB.FileReference_Manager.GetLocalFilePath(fileReference);
                    }
                }

                // Dates are listed for the first four maps (counts 0 to 3), the fifth appends an
                // ellipsis, and later ones add nothing; e.g. six maps give four comma-separated
                // dates followed directly by "...".
                if (MapCount <= 3)
                {
                    if (MapDates != "") MapDates += ", ";
                    // Each date is converted to local time before formatting.
                    MapDates += map.MapDate.ToLocalTime().ToString("MMM d, yyyy");
                }
                if (MapCount == 4)
                {
                    MapDates += "...";
                }

                // A type is appended only when its text does not already occur in the combined
                // string, so repeated types appear once.
                if (MapType.Contains(map.MapType) == false)
                {
                    if (MapType != "") MapType += ", ";
                    MapType += map.MapType;
                }

                MapCount++;
            }
        }

        public WeedObservation_MapPicker_ViewModel()
        {
            Maps = new System.Collections.ObjectModel.ObservableCollection<WeedObservation_MapPicker_Map_ViewModel>();

        }

        public void SetWeedObservation(CropRecordsApp app, CropRecordsClientDB.WeedObservation weedObservation)
        {
            _dbinfo = weedObservation.DBInfo;
            App = app;
            _WeedObservation = weedObservation;
            cropPlanting = weedObservation.CropPlanting;
            var field = cropPlanting.Field;

            this.FieldName = field.FieldName;

            var allMaps = CropRecordsClientDB.FieldManager.GetAllMaps(field);

            var summaries = new List<FieldMapSummary>();
            foreach (var map in allMaps)
            {
                FieldMapSummary summary = null;
                // A linear search finds an existing summary, and summaries keep the order in which
                // each file reference first appears in allMaps.
                if (summaries.Any(t=>t.FileReferenceID == map.MapFileReferenceID))
                {
                    summary = summaries.First(t => t.FileReferenceID == map.MapFileReferenceID);
                    
                }
                else
                {
                    summary = new FieldMapSummary(_dbinfo);
                    summaries.Add(summary);
                }
                summary.SetFieldOrWODMap(map);
            }
           
            foreach (var summary in summaries)
            {
                var vm = new WeedObservation_MapPicker_Map_ViewModel();
                vm.SetMap(_dbinfo, summary.MapPath, summary.MapType, summary.MapDates, summary.FileReferenceID);
                this.Maps.Add(vm);
                // Disposed only after its values have been copied into the row view model.
                summary.Dispose();
            }
        }

        public override void Dispose()
        {
            // Each row is removed from Maps before it is disposed, so the collection never holds a
            // disposed row.
            while (this.Maps.Count > 0)
            {
                var vm = this.Maps[0];
                this.Maps.RemoveAt(0);
                vm.Dispose();
            }

            base.Dispose();
        }
    }
}
