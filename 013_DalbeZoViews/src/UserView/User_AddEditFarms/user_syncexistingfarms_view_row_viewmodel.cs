/*
 * Holds one selectable row in the sync-existing-farms list: a farm's name, its selection and
 * archive flags, and whether it matches the current search. SetFarm fills the row. Refresh reloads
 * the farm and replays SetFarm with the same user and archive flag. Filter toggles IsVisible
 * through a loose text match, and CompareTo orders rows by farm name.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Helper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using System;

namespace DalbeZo.Views.UserView.User_AddEditFarms
{
    public class User_SyncExistingFarms_View_Row_ViewModel : ViewModelBase, IComparable<User_SyncExistingFarms_View_Row_ViewModel>
    {
        #region Variables

        private Farm_Desktop farm;
        private ClientDeviceUser clientDeviceUser;
        #endregion
        #region Interface
        /// <summary>
        /// The parent view model checks this identity for duplicates, so SetFarm must run before
        /// the row is added.
        /// </summary>
        public override Guid ID => FarmID;
        #endregion
        #region Properties

        public bool ArchiveForUser
        {
            get { return _archiveForUser; }
            set
            {
                _archiveForUser = value;
                RaisePropertyChanged(nameof(ArchiveForUser));
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }
        #endregion
        #region Variables
        string _farmName;
        bool _selected;
        bool _archiveForUser;


        /// <summary>
        /// Stays Guid.Empty until SetFarm copies the farm's ID.
        /// </summary>
        public Guid FarmID = Guid.Empty;
        bool _isVisible = true;
        #endregion
        #region Constructors
        public User_SyncExistingFarms_View_Row_ViewModel()
        {

        }
        #endregion
        #region Data Load/Refresh
        /// <summary>
        /// The farm must be non-null, because its ID and name are copied straight away.
        /// </summary>
        public void SetFarm(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, bool archiveForUser)
        {
            App = app;
            FarmID = farm.FarmID;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            FarmName = farm.FarmName;
            OnPropertyChanged("GrowerGroupName");
            OnPropertyChanged("FileSyncDirectoryName");
            ArchiveForUser = archiveForUser;
        }

        /// <summary>
        /// Reloads the stored farm and then re-applies it, keeping the current archive flag instead
        /// of reading it again.
        /// </summary>
        public override void Refresh()
        {
            farm?.Reload();
            SetFarm(App, clientDeviceUser, farm, _archiveForUser);
        }

        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged(nameof(FarmName));
            }
        }


        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                RaisePropertyChanged(nameof(Selected));
            }
        }
        #endregion

        #region Filtering
        /// <summary>
        /// Raises IsVisible only when the match result changes, so rows whose state is unchanged
        /// cause no binding updates.
        /// </summary>
        internal void Filter(string farmsSearchText)
        {
            var visible = StringSearch.LooseCompare(this._farmName, farmsSearchText);

            if (_isVisible == visible)
            {
                return;
            }

            IsVisible = visible;
        }
        #endregion

        #region Implements IComparable
        /// <summary>
        /// Orders rows by a culture-sensitive comparison of their farm names.
        /// </summary>
        public int CompareTo(User_SyncExistingFarms_View_Row_ViewModel other)
        {
            return this._farmName.CompareTo(other.FarmName);
        }
        #endregion
    }
}
