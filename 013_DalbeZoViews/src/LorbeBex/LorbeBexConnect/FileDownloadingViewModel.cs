/*
 * View model for a file download display, following one CRFileDownloadStatus object and copying
 * its state into bindable properties. Assigning CRFileDownloadStatus moves the OnChanged
 * subscription to the new object. Each OnChanged then runs Update. Update sets the file name and
 * status text and clears IsDownloading once the download reaches Done or Errors.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileDownloads;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	public class FileDownloadingViewModel : ViewModelBase
	{
		private string _fileName = "";
		private string _downloadStatus = "";
		private bool _isDownloading = false;

		private CRFileDownloadStatus _crFileDownloadStatus;
		public CRFileDownloadStatus CRFileDownloadStatus
		{
			get
			{
				return _crFileDownloadStatus;
			}
			set
			{
				if (_crFileDownloadStatus != null) _crFileDownloadStatus.OnChanged -= Update;
				_crFileDownloadStatus = value;
				if (_crFileDownloadStatus != null) _crFileDownloadStatus.OnChanged += Update;
			}
		}

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
				RaisePropertyChanged(nameof(FileName));
			}
		}

		public string DownloadStatus
		{
			get
			{
				return _downloadStatus;
			}
			set
			{
				_downloadStatus = value;
				RaisePropertyChanged(nameof(DownloadStatus));
			}
		}

		public bool IsDownloading
		{
			get
			{
				return _isDownloading;
			}
			set
			{
				_isDownloading = value;
				RaisePropertyChanged(nameof(IsDownloading));
			}
		}

		/// <summary>
		/// Called on every OnChanged. IsDownloading is set true on each call and set false only
		/// when the status is Done or Errors.
		/// </summary>
		public void Update()
		{
			IsDownloading = true;
			// Update reads _crFileDownloadStatus without a null check, so CRFileDownloadStatus
			// must be set before Update is called directly.
			var status = _crFileDownloadStatus.Status.ToString();

			FileName = System.IO.Path.GetFileName(_crFileDownloadStatus.DestinationFileName);
			// The status text is assigned only when it differs, so unchanged progress events raise
			// no DownloadStatus notification.
			if (DownloadStatus != status)
			{
				DownloadStatus = status;
			}
			// The check compares enum names as strings. On a Done event, listeners see
			// IsDownloading go true and then false within the same call.
			if (DownloadStatus == CRFileDownloadStatusEnum.Done.ToString() || DownloadStatus == CRFileDownloadStatusEnum.Errors.ToString())
			{
				IsDownloading = false;
			}
		}

		public override Type WPFViewType()
		{
			return typeof(FileDownloadingView);
		}
	}
}
