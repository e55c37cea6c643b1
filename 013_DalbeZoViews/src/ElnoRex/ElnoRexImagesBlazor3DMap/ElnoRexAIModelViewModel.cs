/*
 * Holds one AI model entry for binding: its path, a shortened display path, its detection type,
 * its shape key, a crop-type flag and a selection flag. Every setter raises change notification
 * for the name it was written through.
 */
using System.Text.RegularExpressions;

namespace DalbeZo.Views.ElnoRex.ElnoRexImagesBlazor3DMap
{
    public class ElnoRexAIModelViewModel : ViewModelBase
    {
        private string _aiModelPath;
        /// <summary>
        /// Setting the path also sets SimplePath, so the display form always follows the latest
        /// path.
        /// </summary>
        public string AIModelPath
        {
            get { return _aiModelPath; }
            set
            {
                _aiModelPath = value;
                SimplePath = value;
                RaisePropertyChanged(nameof(AIModelPath));
            }
        }

        private string _simplePath;
        /// <summary>
        /// Strips a leading "weights/" only at the very start. For example, "weights/a.pt" becomes
        /// "a.pt", while "x/weights/a.pt" stays unchanged. A null value would make Regex.Replace
        /// throw.
        /// </summary>
        public string SimplePath
        {
            get { return _simplePath; }
            set
            {
                _simplePath = Regex.Replace(value, @"^weights/", "");
                RaisePropertyChanged(nameof(SimplePath));
            }
        }

        private string _detectionType;
        public string DetectionType
        {
            get { return _detectionType; }
            set
            {
                _detectionType = value;
                RaisePropertyChanged(nameof(DetectionType));
            }
        }

        private string _shapeKey;
        public string ShapeKey
        {
            get { return _shapeKey; }
            set
            {
                _shapeKey = value;
                RaisePropertyChanged(nameof(ShapeKey));
            }
        }

        private bool _isCropType;
        public bool IsCropType
        {
            get { return _isCropType; }
            set
            {
                _isCropType = value;
                RaisePropertyChanged(nameof(IsCropType));
            }
        }

        /// <summary>
        /// Shares its backing field with DetectionType. A write through either name raises
        /// notification only for the name that was used, and the same holds for textShapeKey and
        /// checkbxIsCropType.
        /// </summary>
        public string textDetectionType
        {
            get { return _detectionType; }
            set
            {
                _detectionType = value;
                RaisePropertyChanged(nameof(textDetectionType));
            }
        }

        public string textShapeKey
        {
            get { return _shapeKey; }
            set
            {
                _shapeKey = value;
                RaisePropertyChanged(nameof(textShapeKey));
            }
        }

        public bool checkbxIsCropType
        {
            get { return _isCropType; }
            set
            {
                _isCropType = value;
                RaisePropertyChanged(nameof(checkbxIsCropType));
            }
        }


        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Assigning AIModelPath here also fills SimplePath, so aiModelPath must not be null.
        /// </summary>
        public ElnoRexAIModelViewModel(string aiModelPath, string detectionType, string shapeKey, bool isCropType, bool isSelected)
        {
            AIModelPath = aiModelPath;
            DetectionType = detectionType;
            ShapeKey = shapeKey;
            IsCropType = isCropType;
            IsSelected = isSelected;
        }
    }
}
