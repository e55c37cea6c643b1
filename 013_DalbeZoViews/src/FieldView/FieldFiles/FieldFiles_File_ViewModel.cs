/*
 * Represents one file row in the field file tree. One SetFileSyncFile overload fills the row from
 * a tracked sync record. The other fills it from a bare disk path and sets NotTracked and
 * Downloaded. Both overloads derive the extension and flag supplementary file types by extension.
 * The client, farm, field, topic, record and path they store are later used by the commands, which
 * open the history or filters tab, show the file in Explorer, or hand the record to the archive
 * changer.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.IO.Compression;
using System.Windows.Input;
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.Input;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using ReactiveUI;
using static CropRecordsWPF.ViewModelBase_Manager;
using CropRecordsWPF;
using System.IO;

namespace DalbeZo.Views.FieldView.FieldFiles
{
	[SRDITransient]
	public class FieldFiles_File_ViewModel: ViewModelBase, IComparable<FieldFiles_File_ViewModel>
	{

		IFileSyncFileArchiveAutoDownloadChanger _fileSyncFileArchiveAutoDownloadChanger;
		FieldFileHistoryView_TabNavigator _fieldFileHistoryViewTabNavigator;
		FieldFileSyncFiltersView_TabNavigator _fieldFileSyncFiltersViewTabNavigator;

		public FieldFiles_File_ViewModel(IClientDeviceUser clientDeviceUser, IFileSyncFileArchiveAutoDownloadChanger fileSyncFileArchiveAutoDownloadChanger, FieldFileHistoryView_TabNavigator fieldFileHistoryViewTabNavigator, FieldFileSyncFiltersView_TabNavigator fieldFileSyncFiltersViewTabNavigator)
		{

			_fileSyncFileArchiveAutoDownloadChanger = fileSyncFileArchiveAutoDownloadChanger;
			_fieldFileHistoryViewTabNavigator = fieldFileHistoryViewTabNavigator;
			_fieldFileSyncFiltersViewTabNavigator = fieldFileSyncFiltersViewTabNavigator;

			// Empty strings keep CompareTo and FileExtension non-null before SetFileSyncFile runs.
			filePath = "";
			fileName = "";
			fileExtension = "";

		}

		/// <summary>
		/// Kept from SetFileSyncFile for use by the commands; fileSyncFile stays null for files
		/// found only on disk.
		/// </summary>
		CRFileSyncClient fileSyncClient;
		IFileSyncTopic fileSyncTopic;
		IFileSyncFile fileSyncFile;
		IFarm farm;
		IField _field;

		/// <summary>
		/// Full path that is passed to the history and filters tabs and used by Explorer for
		/// untracked files.
		/// </summary>
		string filePath;

		string fileName;
		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
				RaisePropertyChanged(nameof(FileName));
			}
		}

		string fileExtension;
		public string FileExtension
		{
			get
			{
				return fileExtension;
			}
			set
			{
				fileExtension = value;
				RaisePropertyChanged(nameof(FileExtension));
			}
		}

		bool downloaded;
		public bool Downloaded
		{
			get
			{
				return downloaded;
			}
			set
			{
				downloaded = value;
				RaisePropertyChanged(nameof(Downloaded));
			}
		}

		bool notTracked;
		public bool NotTracked
		{
			get
			{
				return notTracked;
			}
			set
			{
				notTracked = value;
				RaisePropertyChanged(nameof(NotTracked));
			}
		}

		bool isSupplementaryFile;
		public bool IsSupplementaryFile
		{
			get
			{
				return isSupplementaryFile;
			}
			set
			{
				isSupplementaryFile = value;
				RaisePropertyChanged(nameof(IsSupplementaryFile));
			}
		}

		bool isSelected;
		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				isSelected = value;
				RaisePropertyChanged(nameof(IsSelected));
			}
		}

		bool archived;
		public bool Archived
		{
			get
			{
				return archived;
			}
			set
			{
				archived = value;
				RaisePropertyChanged(nameof(Archived));
			}
		}

		bool autoDownload;
		public bool AutoDownload
		{
			get
			{
				return autoDownload;
			}
			set
			{
				autoDownload = value;
				RaisePropertyChanged(nameof(AutoDownload));
			}
		}

		public IFileSyncFile FileSyncFile
		{
			get
			{
				return fileSyncFile;
			}
		}

		public void SetFileSyncFile(CRFileSyncClient fileSyncClient, IFarm farm, IField field, IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile)
		{

			this.fileSyncClient = fileSyncClient;
			this.fileSyncTopic = fileSyncTopic;
			this.fileSyncFile = fileSyncFile;
			this.farm = farm;
			this._field = field;

			FileName = fileSyncFile.FileName;
			Downloaded = fileSyncFile.Downloaded;
			// Path.GetExtension keeps the dot and only the last part, e.g. map.col_tab gives
			// .col_tab and a.b.dbf gives .dbf.
			FileExtension = Path.GetExtension(fileSyncFile.FileName);
			filePath = fileSyncFile.FilePath.ToString();

			string[] supplementaryExtensions = new string[]
			{
				".shx",
				".gdw",
				".col_tab",
				".dbf",
				".prj",
				".peldanex_vaf",
				".crtemp",
				".crlock",
			};

			// Lowercased before matching so case makes no difference, e.g. Roads.SHX counts as
			// supplementary.
			IsSupplementaryFile = supplementaryExtensions.Contains(FileExtension.ToLower());

			Archived = fileSyncFile.Archived;
			AutoDownload = fileSyncFile.AutoDownload;

		}

		public void SetFileSyncFile(CRFileSyncClient fileSyncClient, IFarm farm, IField field, IFileSyncTopic fileSyncTopic, string filePath)
		{

			this.fileSyncClient = fileSyncClient;
			this.fileSyncTopic = fileSyncTopic;
			fileSyncFile = null;
			this.farm = farm;
			this._field = field;

			FileName = Path.GetFileName(filePath);
			// A file listed from disk is present locally, so it is shown as downloaded.
			Downloaded = true;
			FileExtension = Path.GetExtension(filePath);

			string[] supplementaryExtensions = new string[]
			{
				".shx",
				".gdw",
				".col_tab",
				".dbf",
				".prj",
				".peldanex_vaf",
				".crtemp",
				".crlock",
			};

			IsSupplementaryFile = supplementaryExtensions.Contains(FileExtension.ToLower());

			// Archived and AutoDownload are not set here, because there is no record to read them
			// from.
			NotTracked = true;
			this.filePath = filePath;

		}

		#region Commands

		/// <summary>
		/// Commands are rebuilt on every read. Each one passes TabbedView along, so it must be set
		/// first, as the directory view model does when it creates rows.
		/// </summary>
		public ICommand FileHistoryCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					_fieldFileHistoryViewTabNavigator.DisplayFieldFileHistoryView(TabbedView, farm, _field, fileSyncTopic, fileSyncFile, filePath);
				});
			}
		}

		public ICommand DownloadCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
				});
			}
		}

		public ICommand ShowInDirectoryCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					// A tracked file is shown only when its record says Downloaded. An untracked
					// path came from a disk listing.
					if (fileSyncFile != null) {
						
						if (fileSyncFile.Downloaded) {
							
							// explorer.exe with /select opens the containing folder with the file
							// highlighted; the path is quoted so that spaces survive.
							System.Diagnostics.Process.Start("explorer.exe", $"/select,\"{fileSyncFile.FilePath}\"");

						}
					}
					else
					{
						System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + filePath + "\"");
					}
				});
			}
		}

		public ICommand FiltersCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					_fieldFileSyncFiltersViewTabNavigator.DisplayFieldFileSyncFiltersView(TabbedView, farm, _field, fileSyncTopic, fileSyncFile, filePath);
				});
			}
		}

		public ICommand ArchiveCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{

					// The changer takes a list, so the single record is wrapped. It is called with
					// the flags true then false and with no cancellation.
					List<IFileSyncFile> fileSyncFiles = new List<IFileSyncFile>();
					fileSyncFiles.Add(fileSyncFile);
					await _fileSyncFileArchiveAutoDownloadChanger.ChangeArchivedAutoDownload(fileSyncClient, fileSyncFiles, true, false, CancellationToken.None);

				});
			}
		}

		#endregion

		public override void Dispose()
		{
			base.Dispose();
		}

		public int CompareTo(FieldFiles_File_ViewModel? other)
		{
			// Culture-sensitive name comparison, used by List.Sort in the directory view model.
			return FileName.CompareTo(other.FileName);
		}

	}
}
