/*
 * Shows the sync topics of one field and, for the topic the user chooses, the directories and
 * files at the top of its folder. Load blocks until the sync client's setup finishes and sets the
 * farm and field names and the header. GetTopics then fills Topics from the repository off-thread
 * and adds the rows on the calling thread. ChooseTopicCommand assigns SelectedTopic, whose setter
 * rebuilds FilesAndDirectoriesList through GetFileSyncTopicFiles: tracked top-level entries from
 * the repository plus untracked files found on disk, directories first. PathButtonCommand opens
 * the selected topic's folder in Windows Explorer.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.FieldView.FieldFiles
{
    /// <summary>
    /// Get the list of files from directories associated with the topic:
    ///
    /// Files to be displayed to the user.
    /// </summary>
    [SRDITransient]
    public class FieldFiles_View_ViewModel : ViewModelBase
    {
        private Farm_Desktop _farm;
        private Field _field;
        private IFileSyncTopicRepository _fileSyncTopicRepository;
        private CRFileSyncClient _fileSyncClient;
        private readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType()
        {
            return typeof(FieldFiles_View);
        }

        private string _fieldName = "";

        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                // Uses _field, so assigning FieldName before Load throws a NullReferenceException;
                // the header always shows the stored field's name.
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

        public BindingList<FieldFiles_View_FileSyncTopic_ViewModel> Topics { get; set; } = new();

        private FieldFiles_View_FileSyncTopic_ViewModel _selectedTopic;

        /// <summary>
        /// Every assignment, even of the same topic, rebuilds the file list synchronously on the
        /// setter's thread.
        /// </summary>
        private FieldFiles_View_FileSyncTopic_ViewModel SelectedTopic
        {
            get => _selectedTopic;
            set
            {
                _selectedTopic = value;
                RaisePropertyChanged("SelectedTopic");
                GetFileSyncTopicFiles();
            }
        }

        private string _selectedTopicDescription = "";

        public string SelectedTopicDescription
        {
            get => _selectedTopicDescription;
            set
            {
                _selectedTopicDescription = value;
                RaisePropertyChanged("SelectedTopicDescription");
            }
        }

        private string _selectedTopicPath = "";

        public string SelectedTopicPath
        {
            get => _selectedTopicPath;
            set
            {
                _selectedTopicPath = value;
                RaisePropertyChanged("SelectedTopicPath");
            }
        }

        public BindingList<ViewModelBase> FilesAndDirectoriesList { get; set; } = new();

        public FieldFiles_View_ViewModel(CropRecordsApp app, CRFileSyncClient fileSyncClient,
            IFileSyncTopicRepository fileSyncTopicRepository, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            App = app;

            _fileSyncClient = fileSyncClient;
            _fileSyncTopicRepository = fileSyncTopicRepository;
        }

        public void Load(Farm_Desktop farm, Field field)
        {
            _farm = farm;
            _field = field;
            // Blocks the calling thread until the client's Setup task completes, so the client is
            // set up before it is handed to any file or directory view model.
            _fileSyncClient.Setup(null).GetAwaiter().GetResult();
            UpdateHeaderText(field.FieldName);
            _fieldName = field.FieldName;
            RaisePropertyChanged("FieldName");
            _farmName = farm.FarmName;
            RaisePropertyChanged("FarmName");
            GetTopics();
        }

        private void UpdateHeaderText(string fieldName)
        {
            HeaderText = $"Files - {fieldName}";
        }

        private void GetTopics()
        {
            ViewModelBase_Manager.ClearBindingList<FieldFiles_View_FileSyncTopic_ViewModel>(Topics);

            List<IFileSyncTopic>? topics = null;

            // Topics come from the repository on a worker thread and are added in a continuation
            // on the context captured here, so Load needs a current synchronization context. If
            // the fetch faults, topics stays null and no rows are added.
            Task.Run(async () =>
            {
                topics = await _fileSyncTopicRepository.FileSyncTopics(_farm, _field).ConfigureAwait(false);
            }
            ).ContinueWith(t =>
            {
                if (topics != null)
                {
                    foreach (var topic in topics)
                    {
                        var viewmodel = new FieldFiles_View_FileSyncTopic_ViewModel();
                        viewmodel.SetTopic(topic);
                        Topics.Add(viewmodel);
                    }
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private RelayCommand<ViewModelBaseWPF> chooseTopicCommand;

        public RelayCommand<ViewModelBaseWPF> ChooseTopicCommand
        {
            get
            {
                // Created once, on first access, and reused afterwards.
                return chooseTopicCommand ??= new RelayCommand<ViewModelBaseWPF>(ChooseTopicAction);
            }
        }

        private async Task ChooseTopicAction(ViewModelBaseWPF topicviewmodel)
        {
            // A null argument or any other view model type is ignored, leaving the current
            // selection and file list unchanged.
            if (topicviewmodel != null)
            {
              if(topicviewmodel is FieldFiles_View_FileSyncTopic_ViewModel)
                {
                    FieldFiles_View_FileSyncTopic_ViewModel viewModel = (FieldFiles_View_FileSyncTopic_ViewModel)topicviewmodel;
                    SelectedTopic = viewModel;
                }
            }
        }

        private void GetFileSyncTopicFiles()
        {
            // With no topic selected, the description and path are cleared and the list is left
            // empty.
            SelectedTopicDescription = _selectedTopic?.TopicDescription ?? "";

            ViewModelBase_Manager.ClearBindingList<ViewModelBase>(FilesAndDirectoriesList);

            try
            {
                if (_selectedTopic != null)
                {
                    var topic = _selectedTopic.FileSyncTopic;

                    SelectedTopicPath = topic.FolderPath.ToString() ?? "";
                    // Blocks until the repository returns the topic's file records.
                    var files = _fileSyncTopicRepository.GetFileSyncFiles(topic, false).GetAwaiter().GetResult();

                    // Keeps entries whose relative path has no backslash, i.e. the topic folder's
                    // direct children: 'Maps' and 'a.txt' stay, while 'Maps\b.shp' is dropped.
                    // Ordering true before false puts directories first, then entries are ordered
                    // by relative path.
                    var folderList = files.Where(t => !t.RelativePath.ToString().Contains("\\"))
                    .OrderByDescending(t => t.IsDirectory).ThenBy(t => t.RelativePath.ToString()).ToList();

                    // List of Directory View Models
                    List<FieldFiles_Directory_ViewModel> directories = new List<FieldFiles_Directory_ViewModel>();

                    List<FieldFiles_File_ViewModel> fileViewModels = new List<FieldFiles_File_ViewModel>();

                    foreach (IFileSyncFile fileSyncFile in folderList)
                    {
                        if (fileSyncFile.IsDirectory)
                        {
                            // Every record whose Folder starts with this directory's full path, at
                            // any depth, is passed to the directory view model.
                            var subFolders = files.Where(t => t.Folder.ToString()
                           .StartsWith(fileSyncFile.FilePath.ToString())).ToList();

                            // Child view models are resolved from the service provider and given
                            // this view's TabbedView before being filled.
                            var viewModel = _serviceProvider.GetRequiredService<FieldFiles_Directory_ViewModel>();
                            viewModel.TabbedView = TabbedView;
                            viewModel.SetFileSyncFile(_fileSyncClient, _farm, _field, topic, fileSyncFile, subFolders);
                            directories.Add(viewModel);
                        }
                        else
                        {
                            var viewModel = _serviceProvider.GetRequiredService<FieldFiles_File_ViewModel>();
                            viewModel.TabbedView = TabbedView;
                            viewModel.SetFileSyncFile(_fileSyncClient, _farm, _field, topic, fileSyncFile);
                            fileViewModels.Add(viewModel);
                        }
                    }

                    // Lists only the folder's top-level files, as full paths; it throws if the
                    // folder is missing, which the catch below reports.
                    var othertopFiles = Directory.GetFiles(topic.FolderPath.ToString());

                    foreach (var otherFile in othertopFiles)
                    {
                        // A disk file with no tracked top-level record, compared by ordinal path
                        // equality, is added through the path-only overload, so it appears
                        // alongside the tracked files.
                        if (!folderList.Any(t => t.FilePath.ToString() == otherFile))
                        {
                            var viewModel = _serviceProvider.GetRequiredService<FieldFiles_File_ViewModel>();
                            viewModel.TabbedView = TabbedView;
                            viewModel.SetFileSyncFile(_fileSyncClient, _farm, _field, topic, otherFile);
                            fileViewModels.Add(viewModel);
                        }
                    }

                    // Sort relies on the view models' default comparison, so the earlier ordering
                    // of folderList does not decide the final order.
                    directories.Sort();

                    fileViewModels.Sort();

                    // Directories are added before files, so folders come first in the bound list.
                    foreach (FieldFiles_Directory_ViewModel folder in directories)
                    {
                        FilesAndDirectoriesList.Add(folder);
                    }

                    foreach (FieldFiles_File_ViewModel fileViewModel in fileViewModels)
                    {
                        FilesAndDirectoriesList.Add(fileViewModel);
                    }
                }
                else
                {
                    SelectedTopicPath = "";
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown in a message box. Rows are added only after both lists are
                // built and sorted, so an error in gathering or sorting leaves the cleared list
                // empty.
                MessageBox.Show(ex.Message);
            }
        }

        public ICommand PathButtonCommand
        {
            get
            {
                // A new command is built on each read of this property.
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        // Explorer opens only for an existing folder, with the path passed as a
                        // single argument; any exception from starting the process is swallowed.
                        if (Directory.Exists(_selectedTopicPath))
                        {
                            System.Diagnostics.Process.Start("explorer.exe", new[] { _selectedTopicPath });
                        }
                    }
                    catch { }
                });
            }
        }

        public override void Dispose()
        {
            // Both bound lists are emptied through the shared manager before base disposal.
            ViewModelBase_Manager.ClearBindingList<FieldFiles_View_FileSyncTopic_ViewModel>(Topics);
            ViewModelBase_Manager.ClearBindingList<ViewModelBase>(FilesAndDirectoriesList);
            base.Dispose();
        }
    }
}
