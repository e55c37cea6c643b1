/*
 * Shows one stored SwatMap without editing it. SetSwatMap keeps the record and its database info,
 * then Reload copies the creation date as text, the creator, the notes and the local paths of the
 * three zone images into notifying properties. None of the setters write back to the record; the
 * only change this class can make is Delete, after the user confirms.
 */
using CropRecordsClientDB;
using System;


namespace DalbeZo.Views.SwatMapObservation
{
    public class SwatMap_ViewModel : ViewModelBase
    {
        private DateTime myDateTime;
        private DBInfo dbinfo;
        /// <summary>
        /// The record is null until SetSwatMap runs, and Reload, LoadSwatMap3DData and Delete all
        /// dereference it, so SetSwatMap must be called first.
        /// </summary>
        public SwatMap swatMap;

        public SwatMap_ViewModel()
        {
        }

        private string _createdBy;

        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                _createdBy = value;
                RaisePropertyChanged("CreatedBy");
            }
        }


        private string _dateInfo;

        public string DateInfo
        {
            get { return _dateInfo; }
            set
            {
                _dateInfo = value;
                RaisePropertyChanged("DateInfo");
            }
        }

        private string _Zone1ImagePath;

        public string Zone1ImagePath
        {
            get { return _Zone1ImagePath; }
            set
            {
                _Zone1ImagePath = value;
                RaisePropertyChanged("Zone1ImagePath");
            }
        }

        private string _Zone2ImagePath;

        public string Zone2ImagePath
        {
            get { return _Zone2ImagePath; }
            set
            {
                _Zone2ImagePath = value;
                RaisePropertyChanged("Zone2ImagePath");
            }
        }

        private string _Zone3ImagePath;

        public string Zone3ImagePath
        {
            get { return _Zone3ImagePath; }
            set
            {
                _Zone3ImagePath = value;
                RaisePropertyChanged("Zone3ImagePath");
            }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; RaisePropertyChanged("Notes"); }
        }
        private string _notes = "";

        public void SetSwatMap(CropRecordsApp app, SwatMap swatMap)
        {
            this.swatMap = swatMap;
            App = app;
            // The record's own DBInfo is kept for the file reference lookups, so paths resolve
            // against the database that record came from.
            dbinfo = swatMap.DBInfo;
            Reload();
        }

        public void Reload()
        {
            var rawTicks = swatMap.DateCreatedTicks;
            // The ticks are wrapped without a DateTimeKind or any time zone conversion. They are
            // formatted as a three-letter month, a two-digit day and a four-digit year.
            myDateTime = new DateTime(rawTicks);
            DateInfo = myDateTime.ToString("MMM dd yyyy");

            // The creator's name is read through FarmContact.Contact, so the record must have both
            // loaded.
            CreatedBy = swatMap.FarmContact.Contact.FullName;
            Notes = swatMap.Notes;
            LoadSwatMap3DData();
        }

        private void LoadSwatMap3DData()
        {
            // Each lookup FileReference carries only the zone's ID and the DBInfo captured in
            // SetSwatMap.
            var fr1 = new FileReference(dbinfo) { FileReferenceID = swatMap.FileReferenceID1 };
            var zone1 = FileReference_Manager.GetLocalFilePath(fr1);
            // An empty resolved path becomes null, so a zone with no local file exposes null
            // rather than an empty string to the view.
            Zone1ImagePath = zone1 == "" ? null : zone1;

            var fr2 = new FileReference(dbinfo) { FileReferenceID = swatMap.FileReferenceID2 };
            var zone2 = FileReference_Manager.GetLocalFilePath(fr2);
            Zone2ImagePath = zone2 == "" ? null : zone2;

            var fr3 = new FileReference(dbinfo) { FileReferenceID = swatMap.FileReferenceID3 };
            var zone3 = FileReference_Manager.GetLocalFilePath(fr3);
            Zone3ImagePath = zone3 == "" ? null : zone3;

            Notes = swatMap.Notes;

        }
        internal bool Delete()
        {
            // Asks for confirmation first. On Yes the record's own Delete runs and true is
            // returned; on No nothing is removed and false is returned.
            string messageBoxText = "Are you sure you want to delete!!!"; ;
            string caption = "Confirmation";
            if (System.Windows.MessageBox.Show(messageBoxText, caption, System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                swatMap.Delete();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
