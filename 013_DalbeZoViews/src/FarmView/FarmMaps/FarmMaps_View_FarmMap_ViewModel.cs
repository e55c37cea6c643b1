/*
 * Wraps one farm map record for the farm map list. Load copies the map's date, notes and acreage
 * and resolves its image to a local file path. The acreage and notes setters write back to the
 * record and save at once. Selection and deletion go through the owning FarmMaps_View_ViewModel,
 * which keeps the list and the selected item, and CompareTo sorts maps newest first.
 */
using System;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.FarmView.FarmMaps
{
    public class FarmMaps_View_FarmMap_ViewModel : ViewModelBase, IComparable<FarmMaps_View_FarmMap_ViewModel>
    {
        /// <summary>
        /// Copied from the record in Load and stays Guid.Empty until then.
        /// </summary>
        public Guid FarmMapID = Guid.Empty;
        private CropRecordsClientDB.FarmMap _farmMap;
        private bool _selected = false;
        private string mapDate = "";
        private double _acresNominal = 0;
        private double _acresGps = 0;
        private string _mapPath = "";
        private string _notes = "";
        /// <summary>
        /// Owner whose FarmMaps list and selection this item's commands update.
        /// </summary>
        private FarmMaps_View_ViewModel _parent;

        public override Type WPFViewType()
        {
            return typeof(FarmMaps_View_FarmMap);
        }

        public FarmMaps_View_FarmMap_ViewModel(FarmMaps_View_ViewModel parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Raises a notification after each copied field; MapPath is assigned through its setter,
        /// which raises its own notification.
        /// </summary>
        public void Load(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.FarmMap farmMap)
        {
            App = app;
            FarmMapID = farmMap.FarmMapID;
            _farmMap = farmMap;
            RaisePropertyChanged("FarmMap");
            // Uses a three-letter month, a day without padding and a four-digit year.
            mapDate = farmMap.DateCreated.ToString("MMM d, yyyy");
            RaisePropertyChanged("MapDate");
            _notes = farmMap.FarmMapNotes;
            RaisePropertyChanged("Notes");
            _acresNominal = farmMap.AcresNominal;
            RaisePropertyChanged("AcresNominal");
            _acresGps = farmMap.AcresGPS;
            RaisePropertyChanged("AcresGPS");

            // Builds a file reference from the farm's database info and the map's file ID. The
            // local path is resolved only when that reference exists in the database; otherwise
            // MapPath is blank.
            CropRecordsClientDB.FileReference fileReference = new CropRecordsClientDB.FileReference(farm.DBInfo, farmMap.FileReferenceID);
            if (fileReference.ExistsInDatabase)
            {
                MapPath = CropRecordsClientDB.FileReference_Manager.GetLocalFilePath(fileReference);
            }
            else
            {
                MapPath = "";
            }
        }
        public CropRecordsClientDB.FarmMap FarmMap { get { return _farmMap; } }
        public bool Selected
        {
            get => _selected; set
            {
                _selected = value;
                RaisePropertyChanged("Selected");
            }
        }

        public string MapDate
        {
            get
            {
                return mapDate;
            }
            set
            {
                mapDate = value;
                RaisePropertyChanged("MapDate");
            }
        }

        /// <summary>
        /// Exposed as text for editing. Input that parses is saved at once even if it equals the
        /// old number. Input that does not parse leaves the field and record unchanged but still
        /// raises the notification, so bindings re-read the old number; for example, "40.5" saves
        /// 40.5 and "abc" saves nothing.
        /// </summary>
        public string AcresNominal
        {
            get
            {
                return _acresNominal.ToString();
            }
            set
            {
                double newAcres = 0;
                if (double.TryParse(value, out newAcres))
                {
                    _acresNominal = newAcres;
                    _farmMap.AcresNominal = newAcres;
                    _farmMap.Save();
                }
                RaisePropertyChanged("AcresNominal");
            }
        }

        /// <summary>
        /// Follows the same parse-then-save rule as AcresNominal, writing to the record's AcresGPS.
        /// </summary>
        public string AcresGPS
        {
            get
            {
                return _acresGps.ToString();
            }
            set
            {
                double newAcres = 0;
                if (double.TryParse(value, out newAcres))
                {
                    _acresGps = newAcres;
                    _farmMap.AcresGPS = _acresGps;
                    _farmMap.Save();
                }
                RaisePropertyChanged("AcresGPS");
            }
        }

        public string MapPath
        {
            get
            {
                return _mapPath;
            }
            set
            {
                _mapPath = value;
                RaisePropertyChanged("MapPath");
            }
        }

        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                RaisePropertyChanged("Notes");
                // Saves only when the text differs from the record's notes, without reloading the
                // record first.
                if (_farmMap.FarmMapNotes != _notes)
                {
                    _farmMap.FarmMapNotes = _notes;
                    _farmMap.Save();
                }
            }
        }

        /// <summary>
        /// Returns a new command on every read; running it asks the parent to make this the
        /// selected map.
        /// </summary>
        public System.Windows.Input.ICommand ReportSelectedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _parent.SelectFarmMapViewModel(this);
                });
            }
        }


        /// <summary>
        /// Acts only on a record that exists in the database. After a Yes answer it deletes the
        /// record, removes this item from the parent's list and clears the selection.
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (_farmMap.ExistsInDatabase)
                    {
                        if (System.Windows.MessageBox.Show("Are you sure you want to delete this farm map?", "Confirm Deletion?", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                        {
                            _farmMap.Delete();
                            _parent.FarmMaps.Remove(this);
                            _parent.SelectFarmMapViewModel(null);
                        }
                    }
                });
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Compares the other map's date with this one, the reverse of the usual order, so later
        /// maps sort first. For example, a map created later than another gets a negative result
        /// and is placed ahead of it.
        /// </summary>
        public int CompareTo(FarmMaps_View_FarmMap_ViewModel? other)
        {
            return other.FarmMap.DateCreated.CompareTo(this.FarmMap.DateCreated);
        }
    }
}
