/*
 * Lists the sync filters attached to one file in a field, as a collection of row view models. Load
 * records the farm, field, topic and file, then sets the names, path, header text and NotTracked
 * flag. It then calls GetRevisions, which clears Filters and, for a tracked file, fetches the
 * filters from the repository on a worker thread. One row per filter is then added back on the
 * calling thread. For a file with no sync record, the list stays empty and the header uses the
 * name from the supplied path.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Threading.Tasks;
using DalbeZo.Views.FieldView.FieldFiles;

namespace DalbeZo.Views.FieldView.FieldFileSyncFilter
{
    [SRDITransient]
    public class FieldFileSyncFilters_View_ViewModel : ViewModelBase
    {
        private IClientDeviceUser _clientDeviceUser;

        private readonly IFileSyncFileFilterRepository _fileSyncFileFilterRepository;
       
        private IFarm _farm;
        private IField _field;
        private IFileSyncTopic _fileSyncTopic;
        private IFileSyncFile _fileSyncFile;

        /// <summary>
        /// Names the WPF control type paired with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(FieldFileSyncFilters_View);
        }

        public BindingList<FieldFileSyncFilters_Filter_ViewModel> Filters { get; set; } = new();

        private string _fieldName = "";

        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                // Reads _field, so assigning FieldName before Load throws a
                // NullReferenceException; the header shows the stored field's name, not the value
                // just assigned.
                UpdateHeaderText(_field.FieldName);
                RaisePropertyChanged("FieldName");
            }
        }

        private string _farmName = "";

        public string FarmName
        {
            get => _farmName;
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        private string _filePath = "";

        public string FilePath
        {
            get => _filePath;
            set
            {
                _filePath = value;
                RaisePropertyChanged("FilePath");
            }
        }

        private bool _notTracked = false;

        public bool NotTracked
        {
            get => _notTracked;
            set
            {
                _notTracked = value;
                RaisePropertyChanged("NotTracked");
            }
        }

        public FieldFileSyncFilters_View_ViewModel(CropRecordsApp app,
            IClientDeviceUser clientDeviceUser,
            IFileSyncFileFilterRepository fileSyncFileFilterRepository)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _fileSyncFileFilterRepository = fileSyncFileFilterRepository;
        }

        public void Load(IFarm farm, IField field, IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile, string filepath)
        {
            _farm = farm;
            _field = field;
            _fileSyncTopic = fileSyncTopic;
            _fileSyncFile = fileSyncFile;

            // Backing fields are set directly, with manual notifications, so the FieldName setter
            // cannot overwrite the header, which is set from the file name below.
            _fieldName = field.FieldName;
            RaisePropertyChanged("FieldName");
            _farmName = farm.FarmName;
            RaisePropertyChanged("FarmName");
            if (fileSyncFile != null)
            {
                FilePath = fileSyncFile.FilePath.ToString();
                UpdateHeaderText(fileSyncFile.FileName);
            }
            else
            {
                // Untracked file: a filepath of C:\Data\map.shp gives FilePath 'C:\Data\map.shp'
                // and the header 'Filters - map.shp'.
                FilePath = filepath;
                UpdateHeaderText(Path.GetFileName(filepath));
            }

            NotTracked = fileSyncFile == null;

            GetRevisions();
        }

        private void UpdateHeaderText(string fileName)
        {
            HeaderText = $"Filters - {fileName}";
        }

        private void GetRevisions()
        {
            ViewModelBase_Manager.ClearBindingList<FieldFileSyncFilters_Filter_ViewModel>(Filters);
            if(_fileSyncFile != null)
            {
                List<IFileSyncFileFilter>? fileSyncFileFilters = null;

                // The repository call runs off the calling thread; its result is handed over
                // through the captured local, which the continuation reads only after this task
                // has finished.
                Task.Run(async () =>
                {
                    if(_fileSyncFile != null)
                    { 
                      var fileSyncFileFilter = await _fileSyncFileFilterRepository.GetFiltersForFileSyncFile(_fileSyncFile).ConfigureAwait(false);
                      fileSyncFileFilters = fileSyncFileFilter;
                    }
                }
                ).ContinueWith(t =>
                {
                    // The continuation runs even if the fetch faulted; the list is then still null
                    // and no rows are added.
                    if (fileSyncFileFilters != null)
                    {
                        foreach (var filter in fileSyncFileFilters)
                        {
                            var viewmodel = new FieldFileSyncFilters_Filter_ViewModel();
                            viewmodel.SetFileSyncFileFilter(_clientDeviceUser, _farm, _field, _fileSyncTopic, _fileSyncFile, filter);
                            // Rows are added on the synchronization context captured when
                            // GetRevisions ran, because Filters is bound to the UI. GetRevisions
                            // therefore needs a current synchronization context, or
                            // FromCurrentSynchronizationContext throws InvalidOperationException.
                            Filters.Add(viewmodel);

                        }
                    }

                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        public override void Dispose()
        {
            // Empties Filters through the shared manager before base disposal, as GetRevisions
            // does before each reload.
            ViewModelBase_Manager.ClearBindingList<FieldFileSyncFilters_Filter_ViewModel>(Filters);
            base.Dispose();
        }
    }
}
