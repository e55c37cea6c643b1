/*
 * Represents one AI model as a row in the dropdown list. The owning dropdown view model's GetAll
 * creates each row, fills its bindable properties from server data and passes itself in as the
 * parent. Each setter stores its value and raises a change notification without comparing it to
 * the old value first. EditCommand looks up the full record by ModelPath through the shared
 * request interface and hands it to the parent's SetFormData, which puts the form into edit mode.
 * It then has the parent reload the list. Dispose drops the parent reference.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows.Input;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models.ElnoRex;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.EditDropDowns.ElnoRex.AiModels
{
    public class ElnoRexAiModelViewModel : ViewModelBase
	{
		// private properties
		private bool _disposed; 
		/// <summary>
		/// Same request interface the parent holds; this row uses it only in EditCommand to look up
		/// its record.
		/// </summary>
		private IElnoRexAiModelsServerRequest _elnoRexServerRequestRepository;
		/// <summary>
		/// Owning dropdown view model. Its Loading flag is the busy guard shared by every row and
		/// by the form commands. Dispose sets this field to null.
		/// </summary>
		private ElnoRexAiModelsDropdownViewModel _mainModel;
		
		public ElnoRexAiModelViewModel(IElnoRexAiModelsServerRequest elnoRexServerRequestRepository, ElnoRexAiModelsDropdownViewModel mainModel)
		{
			_elnoRexServerRequestRepository = elnoRexServerRequestRepository;
			_mainModel = mainModel;
		}

		/// <summary>
		/// EF model properties
		/// </summary>

		private Guid _elnoRexDetectionTypeId;
        private ElnoRexAiModelType _aiModelType;
        private string _modelPath;
        private string _detectionTypeName;
        private bool _active;
        private bool _isActive;
        private bool _uploaded;
        private ElnoRexAiModelType _modelType;
        private string _description;


        public Guid ElnoRexDetectionTypeId
        {
            get { return _elnoRexDetectionTypeId; }
            set
            {
                _elnoRexDetectionTypeId = value;
                OnPropertyChanged("ElnoRexDetectionTypeId");
            }
        }

        public ElnoRexAiModelType AiModelType
        {
            get { return _aiModelType; }
            set
            {
                _aiModelType = value;
                OnPropertyChanged("AiModelType");
            }
        }
        public string ModelPath
        {
            get { return _modelPath; }
            set
            {
                _modelPath = value;
                OnPropertyChanged("ModelPath");
            }
        }
        public string DetectionTypeName
        {
            get { return _detectionTypeName; }
            set
            {
                _detectionTypeName = value;
                OnPropertyChanged("DetectionTypeName");
            }
        }

        /// <summary>
        /// GetAll sets this from the server record. The parent's FilterModels hides the row when
        /// this is false unless ShowInactiveModels is on. Changing it here raises a notification
        /// but does not refresh the filtered view.
        /// </summary>
        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                OnPropertyChanged("Active");
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                OnPropertyChanged("IsActive");
            }
        }

        public bool Uploaded
        {
            get { return _uploaded; }
            set
            {
                _uploaded = value;
                OnPropertyChanged("Uploaded");
            }
        }

        public ElnoRexAiModelType ModelType
        {
            get { return _modelType; }
            set
            {
                _modelType = value;
                OnPropertyChanged("ModelType");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Each get builds a new DelegateCommand around the same lambda, so the command holds no
        /// state between uses.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
				return new DelegateCommand(async () =>
				{
					// Shared busy guard. While the parent is saving or resetting, or another row
					// is loading, the click is ignored and the list is not reloaded.
					if (_mainModel.Loading) { return; }

					try
					{
						// before we set the data, make sure that we are not already loading
						// [START] show loading
						_mainModel.Loading = true;

						// get the data from the server
						var aiModelParam = new ElnoRexAiModel()
						{
							ModelPath = ModelPath,
						};

						// The lookup object carries only ModelPath, so the row's other fields play
						// no part in the query.
						var aiModel = await _elnoRexServerRequestRepository.GetElnoRexAiModelByString(aiModelParam);
						// SetFormData copies the record into the parent's form object and sets its
						// new-model flag to false, so the next save skips the duplicate check and
						// the file upload.
						await _mainModel.SetFormData(aiModel);

						// [END] show loading
						_mainModel.Loading = false;
                    }
					catch (Exception e)
					{
						// The exception only goes to the console. The finally block still reloads
						// the list.
						Console.WriteLine(e.StackTrace);
					}
					finally
					{
						// refresh the list of Ai models
						await _mainModel.GetAll();
                        // Clearing the flag here as well means it also drops when the lookup threw
                        // before the try block reached its own reset.
                        _mainModel.Loading = false;
					}
				});
            }
        }

		/// <summary>
		/// Calls the private overload with disposing set to true, then the base class disposal.
		/// </summary>
		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
            base.Dispose();
        }

		private void Dispose(bool disposing)
		{
			// The _disposed flag turns repeat calls into no-ops. The parent calls Dispose on every
			// row each time it rebuilds the list.
			if (_disposed)
			{
				return;
			}

			if (disposing)
			{
				_mainModel = null;
			}

			_disposed = true;
		}
	}
}
