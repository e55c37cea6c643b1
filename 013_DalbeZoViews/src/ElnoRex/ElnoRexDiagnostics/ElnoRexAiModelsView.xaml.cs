/*
 * Holds one AI model entry for the diagnostics screens as bindable properties. Each setter stores
 * its value and raises a change notification, even when the value is unchanged. DisplayPath is the
 * only setter that transforms its input: it strips a leading "weights/" prefix before storing.
 * AiModelType and ModelType are separate fields of the same enum type and are set independently.
 */
using CropRecordsPCL.Enums;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsWPF;
using System.Text.RegularExpressions;

namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics
{
    public partial class ElnoRexAiModelViewModelBase : ViewModelBase
    {
        private Guid _elnoRexDetectionTypeId;
        private ElnoRexAiModelType _aiModelType;
        private string _modelPath;
        private string _displayPath;
        private string _detectionTypeName;
        private bool _isCrop;
        private bool _isSelected = false;
        private bool _isActive = false;
        private bool _uploaded = false;
        private ElnoRexAiModelType _modelType;
        private string _description;

        public ElnoRexAiModelViewModelBase(IElnoRexAiModelsServerRequest elnoRexServerRequestRepository, ElnoRexDiagnostics3dViewModel mainModel)
        {
        }

        public Guid ElnoRexDetectionTypeId
        {
            get => _elnoRexDetectionTypeId;
            set
            {
                _elnoRexDetectionTypeId = value;
                OnPropertyChanged(nameof(ElnoRexDetectionTypeId));
            }
        }

        public ElnoRexAiModelType AiModelType
        {
            get => _aiModelType; set
            {
                _aiModelType = value;
                OnPropertyChanged(nameof(AiModelType));
            }
        }

        public string ModelPath
        {
            get => _modelPath; set
            {
                _modelPath = value;
                OnPropertyChanged(nameof(ModelPath));
            }
        }

        public string DisplayPath
        {
            get => _displayPath; set
            {
                // Only a prefix at the very start is removed. For example, "weights/crop/a.pt"
                // becomes "crop/a.pt", while "models/weights/a.pt" is stored unchanged.
                // Regex.Replace throws on a null value.
                _displayPath = WeightsRegex().Replace(value, "");
                OnPropertyChanged(nameof(DisplayPath));
            }
        }

        public string DetectionTypeName
        {
            get => _detectionTypeName; set
            {
                _detectionTypeName = value;
                OnPropertyChanged(nameof(DetectionTypeName));
            }
        }

        public bool IsCrop
        {
            get => _isCrop; set
            {
                _isCrop = value;
                OnPropertyChanged(nameof(IsCrop));
            }
        }

        public bool IsSelected
        {
            get => _isSelected; set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// These one-line properties follow the same store-then-notify pattern as the properties
        /// above.
        /// </summary>
        public bool IsActive { get => _isActive; set { _isActive = value; OnPropertyChanged(nameof(IsActive)); } }

        public bool Uploaded { get => _uploaded; set { _uploaded = value; OnPropertyChanged(nameof(Uploaded)); } }
        public ElnoRexAiModelType ModelType { get => _modelType; set { _modelType = value; OnPropertyChanged(nameof(ModelType)); } }
        public string Description { get => _description; set { _description = value; OnPropertyChanged(nameof(Description)); } }

        /// <summary>
        /// The generated regex matches only "weights/" at the start of the input.
        /// </summary>
        [GeneratedRegex(@"^weights/")]
        private static partial Regex WeightsRegex();
    }
}
