/*
 * Transient view model that holds one image path for binding, sets its tab header to "Image" and
 * names ImageViewer_View as its view. SetImagePath goes through the ImagePath setter, so bound
 * views are notified each time it is called.
 */
using CropRecordsWPF;
using System;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.ImageViewer
{
    [SRDITransient]
    public class ImageViewer_ViewModel : ViewModelBase
    {
        private readonly ILogger<ImageViewer_ViewModel> _logger;

        public override Type WPFViewType()
        {
            return typeof(ImageViewerAddEditView.ImageViewer_View);
        }

        #region ImagePath

        /// <summary>
        /// Starts as an empty string rather than null, so bindings never read null before a path is
        /// set.
        /// </summary>
        private string _imagePath = "";

        public string ImagePath
        {
            get { return _imagePath; }
            // There is no equality check, so PropertyChanged is raised even when the same path is
            // assigned again.
            set
            {
                _imagePath = value; RaisePropertyChanged(nameof(ImagePath));
            }
        }

        public ImageViewer_ViewModel(ILogger<ImageViewer_ViewModel> logger)
        {
            _logger = logger;

            HeaderText = "Image";
        }

        public void SetImagePath(string imagePath)
        {
            ImagePath = imagePath;
        }

        #endregion
    }
}
