/*
 * Drives the AI model management screen. SetApp has to run first: it resolves both request
 * interfaces from the current user's service provider, loads the detection types, creates the
 * shared form object and then loads the list. GetAll rebuilds ElnoRexAiModels from the server,
 * joins each record to a detection type name, and exposes a filtered view that hides inactive rows
 * unless ShowInactiveModels is on. Picking a zip file fills the form for a new upload, while
 * editing a row fills it through SetFormData. SaveData checks the zip layout, uploads the file to
 * a presigned URL for new models, posts the record, then resets the form and reloads the list.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.Sync;
using CropRecordsPCL;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.ElnoRex.AiModels
{
    [SRDISingleton]
    public class ElnoRexAiModelsDropdownViewModel : ViewModelBase
	{
        //properties
        private ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private CRHttpWrapper _httpWrapper;
        private ElnoRexModelDefaultCrops_TabNavigator _elnoRexModelDefaultCropsTabNavigator;
        /// <summary>
        /// Assigned only in SetApp. GetAll, SaveData and the row and tab commands all call through
        /// it.
        /// </summary>
        private IElnoRexAiModelsServerRequest _elnoRexServerRequestRepository;
        private IElnoRexServerRequestRepository _detectionTypeRepo;
        /// <summary>
        /// True means the form holds a local file picked for upload; false means it holds an
        /// existing record loaded by SetFormData. It starts as true and ResetData sets it back to
        /// true.
        /// </summary>
        private bool _isNewModel;
        private bool _showInactiveModels;
        /// <summary>
        /// Only SetApp assigns this. ResetData, SetFormData and the file picker change its fields
        /// in place, so views bound to the form keep the same object.
        /// </summary>
        private ElnoRexAiModel _elnoRexAiModelForm;
        

		public ElnoRexAiModelsDropdownViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, CRHttpWrapper httpWrapper,
			ElnoRexModelDefaultCrops_TabNavigator elnoRexModelDefaultCropsTabNavigator)
		{
			_httpWrapper = httpWrapper;
			_elnoRexModelDefaultCropsTabNavigator = elnoRexModelDefaultCropsTabNavigator;
			_clientDeviceUser = clientDeviceUser;
			_serverConnection = serverConnection;
			_isNewModel = true;

			// Both collections exist from construction, so Dispose and DisposeChildren can run
			// even before SetApp.
			ElnoRexAiModels = new ObservableCollection<ElnoRexAiModelViewModel>();
			ElnoRexDetectionTypes = new ObservableCollection<ElnoRexDetectionType>();
		}


        public ElnoRexAiModel ElnoRexAiModelForm
        {
            get { return _elnoRexAiModelForm; }
            set
            {
                _elnoRexAiModelForm = value;
                OnPropertyChanged("ElnoRexAiModelForm");
            }
        }

        public ObservableCollection<ElnoRexAiModelViewModel> ElnoRexAiModels { get; set; }
        /// <summary>
        /// Default collection view over ElnoRexAiModels, reassigned on each GetAll. It is null
        /// before the first load, which is why ShowInactiveModels refreshes it through a
        /// null-conditional call.
        /// </summary>
        private ICollectionView _filteredElnoRexAiModels;
        public ICollectionView FilteredElnoRexAiModels
        {
            get
            {
                return _filteredElnoRexAiModels;
            }

            set
            {
                _filteredElnoRexAiModels = value;
                RaisePropertyChanged("FilteredElnoRexAiModels");
            }
        }
        public ObservableCollection<ElnoRexDetectionType> ElnoRexDetectionTypes { get; set; }
		/// <summary>
		/// SetApp fills this with every value of the enum, including Unset.
		/// </summary>
		public List<ElnoRexAiModelType> ElnoRexAiModelTypes { get; set; }

		public bool ShowInactiveModels
        {
            get => _showInactiveModels;
            set
            {
                // The equality check skips re-filtering the view when the value has not changed.
                if (_showInactiveModels != value)
                {
                    _showInactiveModels = value;
                    RaisePropertyChanged("ShowInactiveModels");
                    FilteredElnoRexAiModels?.Refresh();  // Trigger filtering if the view exists
                }
            }
        }

        public override Type WPFViewType()
        {
            return typeof(ElnoRexAiModelsDropdownView);
        }

        /// <summary>
        /// Clears the form in place rather than replacing ElnoRexAiModelForm, so bindings to the
        /// same object stay attached, and marks the next save as a new upload.
        /// </summary>
        private Task ResetData()
        {
            RunOnUIThread(() =>
            {
                ElnoRexAiModelForm.ModelPath = string.Empty;
                ElnoRexAiModelForm.ElnoRexDetectionTypeId = Guid.Empty;
                ElnoRexAiModelForm.Description = string.Empty;
                ElnoRexAiModelForm.Active = false;
                ElnoRexAiModelForm.AiModelType = ElnoRexAiModelType.Unset;

                OnPropertyChanged("ElnoRexAiModelForm");
            });

            _isNewModel = true;
            return Task.CompletedTask;
        }

		/// <summary>
		/// Overwrites the form's fields from the server record instead of replacing the form
		/// object. Uploaded is not copied. The work is handed to RunOnUIThread and an already
		/// completed task is returned.
		/// </summary>
		public Task SetFormData(ElnoRexAiModel aiModel)
		{
			RunOnUIThread(() =>
			{
				ElnoRexAiModelForm.ModelPath = aiModel.ModelPath;
				ElnoRexAiModelForm.ElnoRexDetectionTypeId = aiModel.ElnoRexDetectionTypeId;
				ElnoRexAiModelForm.Description = aiModel.Description;
				ElnoRexAiModelForm.Active = aiModel.Active;
				ElnoRexAiModelForm.AiModelType = aiModel.AiModelType;
				OnPropertyChanged("ElnoRexAiModelForm");
			});

			_isNewModel = false;
			return Task.CompletedTask;
		}

        // commands
        public ICommand SaveCommand
        {
            get
            {
                // Loading blocks re-entry while a save runs. The finally block clears it even if
                // SaveData's own finally throws while resetting or reloading.
                return new DelegateCommand(async () =>
                {
                    if (Loading)
                    {
                        return;
                    }
					
                    try
                    {
                        Loading = true;
						await SaveData();
					}
					finally
					{
						Loading = false;
					}
				});
			}
		}

        public ICommand ResetCommand
        {
            get
            {
                // Uses the same Loading guard as SaveCommand, so a reset cannot start in the
                // middle of a save.
                return new DelegateCommand(async () =>
                {
                    if (Loading)  { return; }
					try
					{
						Loading = true;
						await ResetData();
					}
					finally
					{
						Loading = false;
					}
				});
			}
		}


		private async Task SaveData()
		{
			// validate form
			if (string.IsNullOrWhiteSpace(ElnoRexAiModelForm.ModelPath))
			{
				// An empty path means no file was picked and no row was chosen for editing.
				// Because this return comes before the try, the form is not reset and the list is
				// not reloaded.
				MessageBox.Show("Please select a model to edit, or upload a new model file");
				return;
			}

			try
			{
				try
				{
					// The helper's result is compared against the rows' ModelPath values and sent
					// as the record's ModelPath. The local path is still used to open and upload
					// the file.
					var dbModelPath = ElnoRexModel_Helper.GetUploadModelPath(ElnoRexAiModelForm.ModelPath);

					// upload model if it is new
					if (_isNewModel)
					{
                        // Only new uploads are checked for duplicates; an edit reuses its existing
                        // path and goes straight to CreateElnoRexAiModel.
                        if (ElnoRexAiModels.Any(x => x.ModelPath == dbModelPath))
                        {
                            // Returning here still runs the outer finally, so the form is cleared
                            // and the list reloaded.
                            MessageBox.Show("This model already exists in the system, please delete it before uploading a new one");
                            return;
                        }
                        // upload model
                        else if (!await UploadElnoRexModel(dbModelPath))
                        {
                            // An invalid zip or a failed upload has already shown its own message,
                            // and the record is not posted.
                            return;
                        }
					}

					// Uploaded is set to true for edits as well as new uploads.
					var aiModelPost = new ElnoRexAiModel()
					{
						ModelPath = dbModelPath,
						ElnoRexDetectionTypeId = ElnoRexAiModelForm.ElnoRexDetectionTypeId,
						Description = ElnoRexAiModelForm.Description,
						Active = ElnoRexAiModelForm.Active,
						AiModelType = ElnoRexAiModelForm.AiModelType,
						Uploaded = true
					};

					// save model record
					await _elnoRexServerRequestRepository.CreateElnoRexAiModel(aiModelPost);
				}
				catch (Exception ex)
				{
					// Any failure in path conversion, zip checking, upload or posting is reported
					// with its stack trace. The outer finally then clears the form anyway.
					MessageBox.Show(ex.StackTrace);
				}
			}
			finally
			{
				// ResetData sets _isNewModel back to true, so after an edit the next save is
				// treated as a new upload again.
				await ResetData();
				await GetAll();
			}
		}

		/// <summary>
		/// Appends to ElnoRexDetectionTypes without clearing it first, so calling this again adds
		/// the same types twice.
		/// </summary>
		private async Task GetDetectionTypes()
		{
			// _detectionTypeRepo is assigned in SetApp just before this is called.
			var data = await _detectionTypeRepo.GetElnoRexDetectionTypes();
			ElnoRexDetectionTypes.AddRange(data);
			RaisePropertyChanged("ElnoRexDetectionTypes");
		}

		public async Task SetApp(CropRecordsApp app)
		{
			// Loading blocks the Save and Reset commands and row edits while the repositories and
			// lists are being set up.
			Loading = true;

			App = app;

			ElnoRexAiModelTypes = Enum.GetValues(typeof(ElnoRexAiModelType))
				.Cast<ElnoRexAiModelType>()
				.ToList();

			// Both repositories come from the current user's service provider as it stands when
			// SetApp runs.
			_elnoRexServerRequestRepository = _clientDeviceUser.CurrentUser.ServiceProvider.GetService<IElnoRexAiModelsServerRequest>();
			_detectionTypeRepo = _clientDeviceUser.CurrentUser.ServiceProvider.GetService<IElnoRexServerRequestRepository>();

			// Detection types have to be loaded before GetAll, because GetAll looks up each row's
			// DetectionTypeName in this collection.
			await GetDetectionTypes();

			// The form must exist before ResetData, SetFormData or the file picker touch its
			// fields.
			ElnoRexAiModelForm = new ElnoRexAiModel();

			HeaderText = "ElnoRex Detection Types";
			
			// GetAll runs through RunOnUIThread because it changes ElnoRexAiModels and the
			// collection view, which WPF bindings observe.
			RunOnUIThread(
				async () =>
				{
					 await GetAll();
				});

			Loading = false;
		}

		public async Task GetAll()
		{
			// Disposing and clearing the old rows first means a reload replaces the list instead
			// of appending to it.
			DisposeChildren(); // before loading more
			var serverData = await _elnoRexServerRequestRepository.GetElnoRexAiModels();
			foreach (ElnoRexAiModel modelData in serverData)
			{
				// Each row gets this instance as its parent so its EditCommand can fill the form.
				// DetectionTypeName is null when no loaded detection type has a matching id.
				ElnoRexAiModels.Add(new ElnoRexAiModelViewModel(_elnoRexServerRequestRepository, this)
				{
					ModelPath = modelData.ModelPath,
					ElnoRexDetectionTypeId = modelData.ElnoRexDetectionTypeId,
					DetectionTypeName = ElnoRexDetectionTypes.Where(a => a.ElnoRexDetectionTypeId == modelData.ElnoRexDetectionTypeId).Select(a => a.DetectionTypeName).FirstOrDefault(),
					Description = modelData.Description,
					Active = modelData.Active,
					AiModelType = modelData.AiModelType
				});
			}

			// The default view is the one WPF binds to for this collection. Its Filter is set
			// again after every load.
			FilteredElnoRexAiModels = CollectionViewSource.GetDefaultView(ElnoRexAiModels);
			FilteredElnoRexAiModels.Filter = FilterModels;
		}

		/// <summary>
		/// Example: with ShowInactiveModels false, a row with Active false is hidden and a row with
		/// Active true is shown; with it true, both are shown. Objects that are not rows are
		/// rejected.
		/// </summary>
		private bool FilterModels(object obj)
		{
			if (obj is ElnoRexAiModelViewModel model)
			{
				return ShowInactiveModels || model.Active; // Show all if filter is off, otherwise only active
			}
			return false;
		}


		public ICommand AddElnoRexsAIModelCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					// DefaultExt only adds .zip to names typed without an extension. No Filter is
					// set, so any file can be picked, and IsValidElnoRexModelFile rejects a
					// non-zip path at save time.
					var fileDialog = new OpenFileDialog()
					{
						DefaultExt = ".zip"
					};

					bool? result = fileDialog.ShowDialog(); // system modal

					// A cancelled dialog returns false or null, and both count as no selection.
					if (result.GetValueOrDefault())
					{
						await ResetData(); // added to ensure that the next upload contains the correct model type
						// Full local path. SaveData converts it, and IsValidElnoRexModelFile opens
						// the file at this path directly.
						ElnoRexAiModelForm.ModelPath = fileDialog.FileName;
                        // The helper derives the model type from the chosen path, and the upload
                        // request sends that type as its enum name.
                        ElnoRexAiModelForm.AiModelType = ElnoRexModel_Helper.GetAiModelType(ElnoRexAiModelForm.ModelPath);

                        RaisePropertyChanged("ElnoRexAiModelForm");
					}
				});
			}
		}

		
		/// <summary>
		/// Checks the zip, asks the server for a presigned URL, then sends the local file to that
		/// URL. Returns false when the zip is invalid or the upload fails, and each case shows its
		/// own message.
		/// </summary>
		private async Task<bool> UploadElnoRexModel(string dbModelPath)
		{
			bool success = false;

			if (IsValidElnoRexModelFile())
			{
				string filepath = ElnoRexAiModelForm.ModelPath;
				// The file length is passed to UploadFile together with the file.
				var fileInfo = new FileInfo(filepath); // get length of file

				string modelType = ElnoRexAiModelForm.AiModelType.ToString();
				// The server path, description and model type name go with the request, and the
				// result's PreSignedURL becomes the upload target.
				var preSignedUrlResult = await AddElnoRexAIModelRequest.AddElnoRexAIModel(_serverConnection, dbModelPath, ElnoRexAiModelForm.Description, false, false, modelType);
				// Task.Run moves the blocking upload call onto a thread-pool thread so the
				// awaiting UI thread is not held up.
				success = await Task.Run(() =>
				{
					return _httpWrapper.UploadFile(preSignedUrlResult.PreSignedURL, new FilePathApp(filepath), fileInfo.Length);
				});

				if (!success)
				{
					MessageBox.Show("Model upload failed, please try again or contact support");
					return false;
				}
			}
			else
			{
				MessageBox.Show("Invalid ElnoRex model zip file, please ensure that all files within the folder have the same name as the folder itself.");
			}

			return success;
		}

        /// <summary>
        /// The extension test is case-sensitive, so a name ending in .ZIP fails. Any archive
        /// containing a folder is rejected, and the file passes if any one of the three layout
        /// checks passes. Example: model.zip holding four flat files whose names all start with
        /// "model" passes the crop-and-weed check.
        /// </summary>
        private bool IsValidElnoRexModelFile()
        {
            if (!ElnoRexAiModelForm.ModelPath.EndsWith(".zip"))
            {
                return false;
            }

            // OpenRead throws on a missing or corrupt file, and SaveData's catch reports that
            // exception.
            using (var archive = ZipFile.OpenRead(ElnoRexAiModelForm.ModelPath))
            {
                // ensure that the zip file has no folders within it
                if (archive.Entries.Any(entry => entry.FullName.Contains('/')))
                {
                    return false;
                }

                return IsValidPlantStandElnoRexModelFile(archive) ||
                       IsValidCropAndWeedElnoRexModelFile(archive) ||
					   IsValidNarrowLeafElnoRexModelFile(archive);
            }
        }

        /// <summary>
        /// Requires "narrowleaf_ps" in the path, exactly three entries, at least one entry ending
        /// in each required suffix, and every entry name starting with the zip's file name.
        /// Example: abc_narrowleaf_ps.zip holding abc_narrowleaf_ps_row.pt,
        /// abc_narrowleaf_ps_xgboost.json and abc_narrowleaf_ps_segment.pth passes; adding a fourth
        /// file fails the count.
        /// </summary>
        private bool IsValidNarrowLeafElnoRexModelFile(ZipArchive archive)
        {
            if (!ElnoRexAiModelForm.ModelPath.Contains("narrowleaf_ps"))
            {
                return false;
            }

            var requiredSuffixes = new Dictionary<string, bool>
            {
                { "_row.pt", false },
                { "_xgboost.json", false },
                { "_segment.pth", false }
            };

            foreach (var entry in archive.Entries)
            {
                // Check if the entry name matches any of the required suffixes
                foreach (var suffix in requiredSuffixes.Keys.ToList().Where(suffix => entry.Name.EndsWith(suffix)))
                {
                    requiredSuffixes[suffix] = true; // Mark this suffix as found
                    break; // No need to check further suffixes for this entry
                }
            }

            var hasAllRequiredEntries = requiredSuffixes.Values.All(value => value);

            var allEntriesMatch = archive.Entries
                .All(t => StartOfFileNamesMatch(ElnoRexAiModelForm.ModelPath, t.Name));

            return hasAllRequiredEntries && archive.Entries.Count == requiredSuffixes.Count && allEntriesMatch;
        }


        /// <summary>
        /// Accepts any archive with exactly four entries whose names all start with the zip's file
        /// name. No path keyword, extension or suffix is checked.
        /// </summary>
        private bool IsValidCropAndWeedElnoRexModelFile(ZipArchive archive)
        {
            return archive.Entries.Count == 4 && archive.Entries.All(t => StartOfFileNamesMatch(ElnoRexAiModelForm.ModelPath, t.Name));
        }

        /// <summary>
        /// Requires "_plantstand_" in the path, at least one entry whose name contains "_row" and
        /// one containing "_count", and every entry ending in .pt and starting with the zip's file
        /// name. The number of entries is not fixed.
        /// </summary>
        private bool IsValidPlantStandElnoRexModelFile(ZipArchive archive)
        {
            if (!ElnoRexAiModelForm.ModelPath.Contains("_plantstand_"))
            {
                return false;
            }

            var row_entry_exists = archive.Entries.Any(entry => entry.Name.Contains("_row"));
            var count_entry_exists = archive.Entries.Any(entry => entry.Name.Contains("_count"));

            if (!(count_entry_exists & row_entry_exists))
            {
                return false;
            }

            foreach (var entry in archive.Entries)
            {
                if (!entry.FullName.EndsWith(".pt")) { return false; }
                if (!StartOfFileNamesMatch(ElnoRexAiModelForm.ModelPath, entry.Name)) { return false; }
            }

            return true;
        }

        /// <summary>
        /// Compares against the zip's file name without its folder or extension, using a
        /// case-sensitive, culture-based StartsWith. Example: for abc.zip, the entry abc_row.pt
        /// matches but ABC_row.pt does not.
        /// </summary>
        private static bool StartOfFileNamesMatch(string filepath, string entryName)
        {
            return entryName.StartsWith(Path.GetFileNameWithoutExtension(filepath));
        }

        /// <summary>
        /// Fetches the full record by the row's ModelPath and opens the default crops tab for it in
        /// TabbedView. Unlike EditCommand, it neither checks nor sets Loading, and any failure only
        /// goes to the console.
        /// </summary>
        public RelayCommand<ElnoRexAiModelViewModel> OpenDefaultCropsCommand
        {
            get { return new RelayCommand<ElnoRexAiModelViewModel>(async (model) =>
            {
                try
                {
                    // get the aiModel from the database
                    var aiModelGetParam = new ElnoRexAiModel()
                    {
                        ModelPath = model.ModelPath,
                    };

                    var aiModel = await _elnoRexServerRequestRepository.GetElnoRexAiModelByString(aiModelGetParam);
					await _elnoRexModelDefaultCropsTabNavigator.DisplayElnoRexModelDefaultCrops(TabbedView, aiModel);
				}
				catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
			});
            }
        }

        /// <summary>
        /// Disposes and clears the rows and empties the detection types, so a later SetApp starts
        /// with empty lists.
        /// </summary>
        public override void Dispose()
        {
            DisposeChildren();
            ElnoRexDetectionTypes.Clear();
            base.Dispose();
        }
        
        /// <summary>
        /// Each row's Dispose drops its parent reference. Clearing afterwards empties the
        /// collection that the filtered view wraps.
        /// </summary>
        private void DisposeChildren()
        {
            foreach (ElnoRexAiModelViewModel viewModel in ElnoRexAiModels)
            {
                viewModel.Dispose();
            }
            ElnoRexAiModels.Clear();
        }

    }
}
