/*
 * Edits one summary image of a yield report through a generic wrapper T, which stores the image
 * reference and its description. SetImage must be called first: it binds the wrapper and copies
 * its name, path and description into local fields, and every later command and the MapDescription
 * setter act on that wrapper. Attaching or pasting passes a file path to the wrapper, which saves
 * it, and the shown path is then read back from the wrapper. Deleting resets the file reference to
 * Guid.Empty and saves. Each command is created once and cached in the nullable fields at the end.
 */
using DalbeZo.Helper;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsWPF;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace DalbeZo.Views.YieldPotentialProgram.FarmYPPReport
{
    /// <summary>
    /// ViewModel for YPPImageEditor, managing image attachment, description, and view logic.
    /// </summary>
    [SRDITransient]
    public class YPPImageEditor_ViewModel<T> : ViewModelBase
        where T : ISummaryImageViewModel
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly ImageViewer_TabNavigator _imageViewerTabNavigator;
        private T _summaryImage;

        private string _summaryImageName = "";
        /// <summary>
        /// Starting folder for the open-file dialog, set by LoadPath.
        /// </summary>
        private string _directory = "";

        private string _mapTitle = "";
        private string _mapPath = "";
        private string _mapDescription = "";
        private string _descriptionTitle = "";
        private bool _showEditControls = true;
        private bool _showDescription = false;

        public bool ShowEditControls
        {
            get => _showEditControls;
            set => SetProperty(ref _showEditControls, value);
        }

        public string DescriptionTitle
        {
            get => _descriptionTitle;
            set => SetProperty(ref _descriptionTitle, value);
        }
        public string MapDescription
        {
            get => _mapDescription;
            set
            {
                // Bindings are notified on every assignment. The wrapper is saved only when the
                // text differs from its stored description, so assigning the value already stored
                // writes nothing.
                _mapDescription = value;
                RaisePropertyChanged(nameof(MapDescription));

                // Only update if changed
                if (_summaryImage.GetDescription() == _mapDescription) return;

                _summaryImage.SetDescription(_mapDescription);
                _summaryImage.SaveSummaryImage();
            }
        }

        public string MapPath
        {
            get => _mapPath;
            set => SetProperty(ref _mapPath, value);
        }

        public string MapTitle
        {
            get => _mapTitle;
            set => SetProperty(ref _mapTitle, value);
        }

        public bool ShowDescription
        {
            get => _showDescription;
            set => SetProperty(ref _showDescription, value);
        }
        public string SummaryImageName
        {
            get => _summaryImageName;
            set => SetProperty(ref _summaryImageName, value);
        }
        public YPPImageEditor_ViewModel(ClientDeviceUser clientDeviceUser, ImageViewer_TabNavigator imageViewerTabNavigator)
        {
            _clientDeviceUser = clientDeviceUser;
            _imageViewerTabNavigator = imageViewerTabNavigator;
        }

        /// <summary>
        /// Fields are written directly, not through the properties, so nothing is saved here. Only
        /// MapPath and MapDescription are announced to bindings. ShowDescription becomes true only
        /// when the caption contains non-whitespace text.
        /// </summary>
        public void SetImage(T summaryImage, string mapTitle, string descriptionCaption = "")
        {
            _summaryImage = summaryImage;
            _mapTitle = mapTitle;
            _summaryImageName = summaryImage.GetSummaryImageName();
            _descriptionTitle = descriptionCaption;
            _showDescription = !string.IsNullOrWhiteSpace(descriptionCaption);
            _mapPath = _summaryImage.GetSummaryImagePath();
            _mapDescription = _summaryImage.GetDescription();

            RaisePropertyChanged(nameof(MapPath));
            RaisePropertyChanged(nameof(MapDescription));
        }

        /// <summary>
        /// Removes the image reference, if there is one, and then empties the description. Clearing
        /// the description saves only if it was not already empty.
        /// </summary>
        public void ClearEverything()
        {
            DeleteImage();
            ClearTitles();
        }

        public void LoadPath(string path)
        {
            _directory = path;
        }

        private void ClearTitles()
        {
            MapDescription = string.Empty;
        }

        private void DeleteImage()
        {
            // An empty reference id means no image is attached, so there is nothing to clear or
            // save.
            if (_summaryImage.GetSummaryImageFileReferenceId() == Guid.Empty)
                return;

            _summaryImage.SetSummaryImageFileReferenceId(Guid.Empty);
            _summaryImage.SaveSummaryImage();
            // The shown path is blanked only after the cleared reference has been saved.
            MapPath = string.Empty;
        }

        private string ShowAttachImageDialog()
        {
            var screen = new OpenFileDialog
            {
                Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png|All Files(*.*)|*.*",
                FileName = string.Empty,
                InitialDirectory = _directory
            };

            // ShowDialog returns a nullable bool, so both false and null give an empty string,
            // which the callers treat as no selection.
            return screen.ShowDialog() != true ? string.Empty : screen.FileName;
        }

        public ICommand AttachImageCommand => _attachImageCommand ??= new DelegateCommand(() =>
        {
            var filePath = ShowAttachImageDialog();
            if (string.IsNullOrWhiteSpace(filePath)) return;

            // The wrapper stores and saves the chosen file. The displayed path is then read back
            // from the wrapper rather than taken from the dialog.
            _summaryImage.SetSummaryImageFilePathAndSave(filePath);
            MapPath = _summaryImage.GetSummaryImagePath();
        });

        public ICommand PasteImageCommand => _pasteImageCommand ??= new DelegateCommand(() =>
        {
            // The clipboard contents are first written to a temporary file. An empty or whitespace
            // result stops the command before anything is saved.
            var filePath = ClipboardHelper.SaveClipBoardToTemporaryFile(_clientDeviceUser.dbinfo);
            if (string.IsNullOrWhiteSpace(filePath)) return;

            _summaryImage.SetSummaryImageFilePathAndSave(filePath);
            MapPath = _summaryImage.GetSummaryImagePath();
        });

        public ICommand DeleteImageCommand => _deleteImageCommand ??= new DelegateCommand(() =>
        {
            // This repeats the check in DeleteImage so that no confirmation prompt appears when no
            // image is attached.
            if (_summaryImage.GetSummaryImageFileReferenceId() == Guid.Empty)
                return;

            if (MessageBox.Show(
                    "Are you sure you want to delete this image?",
                    "Confirm Delete",
                    MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                DeleteImage();
            }
        });

        public ICommand CopyImageCommand => _copyImageCommand ??= new DelegateCommand(() =>
        {
            // Does nothing when no path is shown or the file no longer exists. Errors while
            // loading the bitmap or writing to the clipboard are dropped.
            if (string.IsNullOrEmpty(MapPath) || !System.IO.File.Exists(MapPath)) return;

            try
            {
                Clipboard.SetImage(new BitmapImage(new Uri(MapPath)));
            }
            catch
            {
                // ignore clipboard errors
            }
        });

        public ICommand ViewImageCommand => _viewImageCommand ??= new DelegateCommand(() =>
        {
            // Opens the current MapPath in an image viewer within this view model's tab host.
            _imageViewerTabNavigator.DisplayImage(TabbedView, MapPath);
        });

        /// <summary>
        /// These fields are filled lazily by the command properties above, so each command is a
        /// single instance for the lifetime of the view model.
        /// </summary>
        private ICommand? _attachImageCommand;
        private ICommand? _pasteImageCommand;
        private ICommand? _deleteImageCommand;
        private ICommand? _copyImageCommand;
        private ICommand? _viewImageCommand;
    }
}
