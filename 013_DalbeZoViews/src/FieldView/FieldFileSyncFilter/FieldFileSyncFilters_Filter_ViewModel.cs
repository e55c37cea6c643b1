/*
 * Turns one file-sync filter record into display strings and values for a single row in a field's
 * filter list. The constructor takes no arguments, and the row is filled by SetFileSyncFileFilter.
 * That method stores the related user, farm, field, topic, file and filter references and sets
 * every bindable property from them. Farm and field IDs are resolved to labels: the match-any ID
 * becomes an 'Any …' label, an empty ID becomes an empty string, and any other ID shows the name
 * of the farm or field object passed in.
 */
using DalbeZo.Views.MainWPF;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using System;
using System.ComponentModel;

namespace DalbeZo.Views.FieldView.FieldFileSyncFilter
{
    public class FieldFileSyncFilters_Filter_ViewModel : ViewModelBase
    {
        /// <summary>
        /// References from the last SetFileSyncFileFilter call, kept alongside the derived display
        /// values.
        /// </summary>
        private IFileSyncTopic fileSyncTopic;
        private IFileSyncFile fileSyncFile;
        private IFarm farm;
        private IField _field;
        private IClientDeviceUser clientDeviceUser;
        private IFileSyncFileFilter fileSyncFileFilter;

        private string companyName = "";

        public string CompanyName
        {
            get => companyName;
            set
            {
                companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        private string farmName = "";

        public string FarmName
        {
            get => farmName;
            set
            {
                farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        private string fieldName = "";

        public string FieldName
        {
            get => fieldName;
            set
            {
                fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        private string fileName = "";

        public string FileName
        {
            get => fileName;
            set
            {
                fileName = value;
                RaisePropertyChanged("FileName");
            }
        }

        private string filterType = "";

        public string FilterType
        {
            get => filterType;
            set
            {
                filterType = value;
                RaisePropertyChanged("FilterType");
            }
        }

        private string filter = "";

        public string Filter
        {
            get => filter;
            set
            {
                filter = value;
                RaisePropertyChanged("Filter");
            }
        }


        /// <summary>
        /// Copied straight from the filter record; it stays 0 until SetFileSyncFileFilter runs.
        /// </summary>
        private long filterPriority = 0;

        public long FilterPriority
        {
            get => filterPriority;
            set
            {
                filterPriority = value;
                RaisePropertyChanged("FilterPriority");
            }
        }

        private string description = "";

        public string Description
        {
            get => description;
            set
            {
                description = value;
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Mirrors the record's Enabled flag; it starts false, so an unfilled row shows as
        /// disabled.
        /// </summary>
        private bool filterEnabled = false;

        public bool FilterEnabled
        {
            get => filterEnabled;
            set
            {
                filterEnabled = value;
                RaisePropertyChanged("FilterEnabled");
            }
        }

        public FieldFileSyncFilters_Filter_ViewModel()
        {
        }

        /// <summary>
        /// fileSyncFile and fileSyncFileFilter must not be null. farm and field are read only when
        /// the matching ID is neither the match-any value nor Guid.Empty, so either may be null
        /// when its ID is one of those two.
        /// </summary>
        public void SetFileSyncFileFilter(IClientDeviceUser clientDeviceUser, IFarm farm, IField field, IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile, IFileSyncFileFilter fileSyncFileFilter)
        {
            this.fileSyncTopic = fileSyncTopic;
            this.fileSyncFile = fileSyncFile;
            this.fileSyncFileFilter = fileSyncFileFilter;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            this._field = field;

            FileName = fileSyncFile.FileName;
            CompanyName = fileSyncFileFilter.CompanyID == FileSyncConstants.MatchAnyGuid ? "Any Company" : fileSyncFileFilter.CompanyID == Guid.Empty ? "" : "";
            // Example: a FarmID equal to FileSyncConstants.MatchAnyGuid gives 'Any Farm', and
            // Guid.Empty gives ''. Any other ID gives farm.FarmName, taken from the argument
            // rather than looked up by that ID.
            FarmName = fileSyncFileFilter.FarmID == FileSyncConstants.MatchAnyGuid ? "Any Farm" : fileSyncFileFilter.FarmID == Guid.Empty ? "" : farm.FarmName;
            FieldName = fileSyncFileFilter.FieldID == FileSyncConstants.MatchAnyGuid ? "Any Field" : fileSyncFileFilter.FieldID == Guid.Empty ? "" : field.FieldName;
            FilterType = fileSyncFileFilter.FilterType;
            Filter = fileSyncFileFilter.Filter;
            FilterPriority = fileSyncFileFilter.FilterPriority;
            Description = fileSyncFileFilter.Description;
            FilterEnabled = fileSyncFileFilter.Enabled;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
