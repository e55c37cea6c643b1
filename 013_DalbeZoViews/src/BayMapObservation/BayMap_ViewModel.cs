/*
 * Exposes one bay map record for display. SetBayMap stores the record and its DBInfo, then Reload
 * copies the creator name, a formatted date, the notes and the three zone image paths into
 * bindable properties. No setter here writes back to the record; the only change it makes is
 * through Delete.
 */
using CropRecordsClientDB;
using CropRecordsPCL.GIS;
using System;
using System.Windows;

namespace DalbeZo.Views.BayMapObservation
{
    public class BayMap_ViewModel : ViewModelBase
    {
        private string createdBy;
        public string CreatedBy
        {
            get { return createdBy; }
            set
            {
                createdBy = value;
                OnPropertyChanged(nameof(CreatedBy));
            }
        }
        private string dateInfo;
        public string DateInfo
        {
            get { return dateInfo; }
            set
            {
                dateInfo = value;
                OnPropertyChanged(nameof(DateInfo));
            }
        }
        DateTime myDateTime;
        private string _Zone1ImagePath;
        public string Zone1ImagePath
        {
            get { return _Zone1ImagePath; }
            set
            {
                _Zone1ImagePath = value;
                OnPropertyChanged(nameof(Zone1ImagePath));
            }
        }

        private string _Zone2ImagePath;
        public string Zone2ImagePath
        {
            get { return _Zone2ImagePath; }
            set
            {
                _Zone2ImagePath = value;
                OnPropertyChanged(nameof(Zone2ImagePath));
            }
        }

        private string _Zone3ImagePath;
        public string Zone3ImagePath
        {
            get { return _Zone3ImagePath; }
            set
            {
                _Zone3ImagePath = value;
                OnPropertyChanged(nameof(Zone3ImagePath));
            }
        }

        private string _Notes = "";
        public string Notes
        {
            get { return _Notes; }
            set
            {
                _Notes = value;
                OnPropertyChanged(nameof(Notes));
            }
        }
        public BayMap_ViewModel()
        {
        }
        DBInfo dbinfo;
        public BayMap bayMap;
        /// <summary>
        /// Must run before Reload or Delete, because both read bayMap and LoadBayMapData needs
        /// dbinfo.
        /// </summary>
        public void SetBayMap(CropRecordsApp app, BayMap bayMap)
        {
            this.bayMap = bayMap;
            this.App = app;
            this.dbinfo = this.bayMap.DBInfo;
            Reload();
        }

        public void Reload()
        {
            long ticks = bayMap.DateCreatedTicks;
            // The ticks are used as stored, without conversion from UTC to local time. The date is
            // formatted as a three-letter month, a two-digit day and a four-digit year.
            DateTime dt = new DateTime(ticks);
            myDateTime = dt;
            DateInfo = dt.ToString("MMM dd yyyy");
            CreatedBy = bayMap.FarmContact.Contact.FullName;
            this.Notes = bayMap.Notes;
            LoadBayMapData();
        }
        private void LoadBayMapData()
        {
            string file = FileReference_Manager.GetLocalFilePath(
                new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = bayMap.FileReferenceID1 });

            // An empty local path becomes null, so each zone path is either a resolved file path
            // or null.
            this.Zone1ImagePath = file == "" ? null : file;


            string file2 = FileReference_Manager.GetLocalFilePath(
                   new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = bayMap.FileReferenceID2 });

            this.Zone2ImagePath = file2 == "" ? null : file2;

            string file3 = FileReference_Manager.GetLocalFilePath(
                   new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = bayMap.FileReferenceID3 });

            this.Zone3ImagePath = file3 == "" ? null : file3;
            this.Notes = bayMap.Notes;
        }
        /// <summary>
        /// Asks for confirmation first. It returns true only after a Yes answer and the record's
        /// Delete call, and false otherwise.
        /// </summary>
        internal bool Delete()
        {
            MessageBoxResult result = System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
            {
                if (result == MessageBoxResult.Yes)
                {
                    this.bayMap.Delete();

                    return true;

                }
            }

            return false;
        }
    }
}
