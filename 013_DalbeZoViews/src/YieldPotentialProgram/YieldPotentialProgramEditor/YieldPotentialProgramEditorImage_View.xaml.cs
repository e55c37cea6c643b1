/*
 * Backs one editable image slot in the yield potential program editor. The view model binds a
 * title, an optional description caption and a picture path to a crop planting summary image
 * record. It lets the user attach a file, paste from the clipboard, copy, view or delete the
 * picture. SetCropPlantingSummaryImage must run first, because every command and the description
 * setter act on the record it stores. Each change to the record is saved at once, and MapPath is
 * recomputed from the record so the bound image refreshes. YieldPotentialProgramEditorSection
 * groups several slots and passes clearing, folder and tab settings on to each of them.
 */
using DalbeZo.Helper;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using Sentry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditorImage_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditorImage_View : UserControl
    {
        public YieldPotentialProgramEditorImage_View()
        {
            InitializeComponent();

        }
    }

    [CropRecordsPCL.SRDITransient]
    public class YieldPotentialProgramEditorImage_ViewModel : ViewModelBase
    {
        readonly ImageViewer_TabNavigator _imageViewerTabNavigator;
        /// <summary>
        /// Set by SetCropPlantingSummaryImage and used here only as the argument to the clipboard
        /// helper when pasting.
        /// </summary>
        DBInfo _dbinfo;
        readonly ClientDeviceUser _clientDeviceUser;

        /// <summary>
        /// Folder the attach dialog opens in. It stays empty until LoadPath sets it, and then the
        /// dialog starts wherever OpenFileDialog chooses by default.
        /// </summary>
        string directory = "";
        string _mapTitle = "";
        string _mapDescription = "";
        string _descriptionTitle = "";

        bool _showDescription = false;

        /// <summary>
        /// The record this slot edits. It is null until SetCropPlantingSummaryImage runs, and the
        /// commands and the MapDescription setter read it without a null check.
        /// </summary>
        ICropPlantingSummaryImage _cropPlantingSummaryImage = null;

        public YieldPotentialProgramEditorImage_ViewModel(
            ClientDeviceUser clientDeviceUser,
            ImageViewer_TabNavigator imageViewerTabNavigator
        )
        {
            this._imageViewerTabNavigator = imageViewerTabNavigator;
            this._clientDeviceUser = clientDeviceUser;
        }

        /// <summary>
        /// Binds the slot to a record and refreshes every bound property. A caption of "" hides the
        /// description area, and a caption of "Notes" shows it with that heading. Calling this
        /// again points the slot at a different record.
        /// </summary>
        public void SetCropPlantingSummaryImage(
            DBInfo dbinfo,
            ICropPlantingSummaryImage cropPlantingSummaryImage,
            string mapTitle,
            string descriptionCaption = ""
        )
        {
            _dbinfo = dbinfo;
            _cropPlantingSummaryImage = cropPlantingSummaryImage;
            MapPath = ICropPlantingSummaryImagesManager.GetImagePathFromCropPlantingSummaryImage(_cropPlantingSummaryImage);
            MapTitle = mapTitle;
            // Writes the backing field and raises the change by hand, so loading the record's own
            // text does not go through the setter's compare-and-save path.
            _mapDescription = _cropPlantingSummaryImage.Description;
            RaisePropertyChanged("MapDescription");
            DescriptionTitle = descriptionCaption;
            ShowDescription = descriptionCaption != "";
        }



        public string MapTitle
        {
            get { return _mapTitle; }
            set
            {
                _mapTitle = value;
                RaisePropertyChanged("MapTitle");
            }
        }

        public string MapDescription
        {
            get { return _mapDescription; }
            set
            {
                _mapDescription = value;
                RaisePropertyChanged("MapDescription");
                // Saves only when the text differs from the record. Re-sending the same value
                // causes no write, while ClearTitles setting "" on a described image does save.
                if (_cropPlantingSummaryImage.Description != _mapDescription)
                {
                    _cropPlantingSummaryImage.Description = _mapDescription;
                    _cropPlantingSummaryImage.Save();
                }
            }
        }

        public string DescriptionTitle
        {
            get { return _descriptionTitle; }
            set
            {
                _descriptionTitle = value;
                RaisePropertyChanged("DescriptionTitle");
            }
        }


        /// <summary>
        /// Starts as true, and nothing in this class changes it.
        /// </summary>
        bool _showEditControls = true;
        public bool ShowEditControls
        {
            get { return _showEditControls; }
            set
            {
                _showEditControls = value;
                RaisePropertyChanged("ShowEditControls");
            }
        }
        public bool ShowDescription
        {
            get { return _showDescription; }
            set
            {
                _showDescription = value;
                RaisePropertyChanged("ShowDescription");
            }
        }

        string _mapPath = "";
        public string MapPath
        {
            get { return _mapPath; }
            set
            {
                _mapPath = value;
                RaisePropertyChanged("MapPath");
            }
        }

        /// <summary>
        /// Each read of the property builds a new command instance.
        /// </summary>
        public ICommand AttachImageCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var pathTo = ShowAttachImageDialog();
                    // An empty path means the dialog was cancelled or closed, so the record is
                    // left untouched.
                    if (pathTo == "")
                        return;
                    _cropPlantingSummaryImage.SetFilePathAndSave(pathTo);
                    _cropPlantingSummaryImage.Save();
                    // The path is re-derived from the record rather than taken from pathTo, so the
                    // view shows the image the record now refers to.
                    MapPath = ICropPlantingSummaryImagesManager.GetImagePathFromCropPlantingSummaryImage(_cropPlantingSummaryImage);
                });
            }
        }

        public ICommand PasteImageCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var pathTo = ClipboardHelper.SaveClipBoardToTemporaryFile(_dbinfo);
                    // An empty path means nothing was saved from the clipboard, so the record is
                    // not changed.
                    if (pathTo == "")
                        return;
                    _cropPlantingSummaryImage.SetFilePathAndSave(pathTo);
                    _cropPlantingSummaryImage.Save();
                    MapPath = ICropPlantingSummaryImagesManager.GetImagePathFromCropPlantingSummaryImage(_cropPlantingSummaryImage);
                });
            }
        }

        public ICommand CopyImageCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Without a stored, existing file there is nothing to copy.
                    if (String.IsNullOrEmpty(MapPath) || !File.Exists(MapPath))
                        return;
                    try
                    {
                        // Uri needs an absolute path here. Any failure while building or copying
                        // the bitmap is swallowed, and the command ends quietly.
                        Clipboard.SetImage(new BitmapImage(new Uri(MapPath)));
                    }
                    catch { }
                });
            }
        }



        public ICommand DeleteImageCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // A Guid.Empty reference means no image is attached, so no confirmation is
                    // shown.
                    if (_cropPlantingSummaryImage.SummaryImageFileReferenceID == Guid.Empty)
                        return;
                    if (System.Windows.MessageBox.Show("Are you sure you want to delete this image?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes) DeleteImage();
                });
            }
        }

        /// <summary>
        /// Detaches the image from the record rather than touching any file. It resets the
        /// reference to Guid.Empty, saves, and blanks MapPath. The guard is repeated because
        /// ClearEverything calls this without the prompt.
        /// </summary>
        private void DeleteImage()
        {
            if (_cropPlantingSummaryImage.SummaryImageFileReferenceID == Guid.Empty)
                return;
            _cropPlantingSummaryImage.SummaryImageFileReferenceID = Guid.Empty;
            _cropPlantingSummaryImage.Save();
            MapPath = "";
        }

        /// <summary>
        /// Detaches the image and blanks the description, saving both, with no confirmation.
        /// YieldPotentialProgramEditorSection.ClearYPPData calls this on every slot.
        /// </summary>
        public void ClearEverything()
        {
            DeleteImage();
            ClearTitles();
        }

        public void LoadPath(string path)
        {
            directory = path;
        }

        private void ClearTitles()
        {
            MapDescription = "";
        }

        /// <summary>
        /// Returns the chosen file, or "" when ShowDialog gives null or false. Callers treat "" as
        /// cancel.
        /// </summary>
        private string ShowAttachImageDialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png|All Files(*.*)|*.*",
                FileName = "",
                InitialDirectory = directory
            };
            bool? userClickedOK = openFileDialog.ShowDialog();
            if (userClickedOK == null)
                return "";
            if (userClickedOK == false)
                return "";
            return openFileDialog.FileName;
        }



        public ICommand ViewImageCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // TabbedView is the one the owning section copies in through
                    // RefreshChildTabbedViews. MapPath is "" when no image is attached.
                    _imageViewerTabNavigator.DisplayImage(this.TabbedView, MapPath);
                });
            }
        }

    }

    /// <summary>
    /// Base for editor sections that own a fixed set of image slots. Subclasses fill the list, and
    /// these methods apply one operation to every slot in list order.
    /// </summary>
    public abstract class YieldPotentialProgramEditorSection : ViewModelBase
    {
        /// <summary>
        /// Filled by subclass constructors. Only slots added here receive clear, folder and tab
        /// updates.
        /// </summary>
        internal List<YieldPotentialProgramEditorImage_ViewModel> YieldPotentialProgramEditorImages = new List<YieldPotentialProgramEditorImage_ViewModel>();

        public void ClearYPPData()
        {
            foreach (YieldPotentialProgramEditorImage_ViewModel element in YieldPotentialProgramEditorImages)
            {
                element.ClearEverything();
            }
        }

        public void SetPath(string path)
        {
            foreach (YieldPotentialProgramEditorImage_ViewModel element in YieldPotentialProgramEditorImages)
            {
                element.LoadPath(path);
            }
        }

        /// <summary>
        /// Copies this section's TabbedView into each slot so ViewImageCommand opens the image in
        /// the same tabbed view, then hands off to ViewModelBase.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (YieldPotentialProgramEditorImage_ViewModel element in YieldPotentialProgramEditorImages)
            {
                element.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }
    }

}
