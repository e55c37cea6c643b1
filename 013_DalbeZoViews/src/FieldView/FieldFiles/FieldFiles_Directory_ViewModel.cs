/*
 * Builds one folder node of a field's file tree as a view model that keeps its child folder and
 * file view models in one bindable list. The overload that takes a record keeps the records that
 * sit directly in this folder and makes a child for each. It then adds disk entries that match no
 * record. The path overload builds a fully untracked subtree straight from disk. Both overloads
 * recurse through the service provider for each subfolder, copy TabbedView into every child, and
 * append folders first, then files, each group sorted by name.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.ComponentModel;
using System.IO.Compression;
using System.Windows.Input;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.Input;
using ReactiveUI;
using Microsoft.Extensions.DependencyInjection;
using static CropRecordsWPF.ViewModelBase_Manager;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using System.IO;

namespace DalbeZo.Views.FieldView.FieldFiles
{
	[SRDITransient]
	public class FieldFiles_Directory_ViewModel: ViewModelBase, IComparable<FieldFiles_Directory_ViewModel>
	{

		/// <summary>
		/// Resolves a child view model for every subfolder and file during the recursive build.
		/// </summary>
		IServiceProvider _serviceProvider;
		/// <summary>
		/// Null for folders found only on disk; the record overload sets it to this folder's
		/// record.
		/// </summary>
		IFileSyncFile _fileSyncFile;

		public FieldFiles_Directory_ViewModel(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
			// Starts empty so CompareTo has a string to work with before any SetFileSyncFile call.
			_directoryName = "";
			FilesAndDirectoriesList = new BindingList<ViewModelBase>();
		}

		string _directoryName;
		public string DirectoryName
		{
			get
			{
				return _directoryName;
			}
			set
			{
				_directoryName = value;
				RaisePropertyChanged(nameof(DirectoryName));
			}
		}

		bool _expanded;
		public bool Expanded
		{
			get
			{
				return _expanded;
			}
			set
			{
				_expanded = value;
				RaisePropertyChanged(nameof(Expanded));
			}
		}

		bool _isSelected;
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				_isSelected = value;
				RaisePropertyChanged(nameof(IsSelected));
			}
		}

		public IFileSyncFile FileSyncFile
		{
			get
			{
				return _fileSyncFile;
			}
		}

		/// <summary>
		/// Set TabbedView before calling, because it is copied into each child as the child is
		/// created. childFileSyncFiles may hold records from any depth below this folder, and only
		/// those whose Folder equals this folder's FilePath become direct children here.
		/// </summary>
		public void SetFileSyncFile(CRFileSyncClient fileSyncClient, IFarm farm, IField field, IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile, List<IFileSyncFile> childFileSyncFiles)
		{

			_fileSyncFile = fileSyncFile;

			DirectoryName = fileSyncFile.FileName;

			// Direct children only. This ordering does not decide what is shown, because both
			// result lists are sorted again by name further down.
			List<IFileSyncFile> subChildFileSyncFiles = childFileSyncFiles
				.Where(t => t.Folder == fileSyncFile.FilePath)
				.OrderByDescending(t => t.IsDirectory)
				.ThenBy(t => t.RelativePath.ToString())
				.ToList();

			List<FieldFiles_Directory_ViewModel> subDirectoryViewModels = new List<FieldFiles_Directory_ViewModel>();
			List<FieldFiles_File_ViewModel> subFilesViewModels = new List<FieldFiles_File_ViewModel>();

			foreach (IFileSyncFile t in subChildFileSyncFiles)
			{
				if (t.IsDirectory)
				{
					// Passes the subfolder every record whose folder path begins with its path,
					// which is all its descendants, and the recursive call keeps only exact
					// matches. Example: for subfolder C:\F\A, records in C:\F\A and C:\F\A\B are
					// passed down, and at the next level only the C:\F\A\B records attach under B.
					List<IFileSyncFile> subSubChildFileSyncFiles = childFileSyncFiles
						.Where(subT => subT.Folder.ToString().StartsWith(t.FilePath.ToString()))
						.ToList();

					FieldFiles_Directory_ViewModel directoryViewModel = _serviceProvider.GetRequiredService<FieldFiles_Directory_ViewModel>();
					directoryViewModel.TabbedView = TabbedView;
					directoryViewModel.SetFileSyncFile(fileSyncClient, farm, field, fileSyncTopic, t, subSubChildFileSyncFiles);
					subDirectoryViewModels.Add(directoryViewModel);

				}
				else
				{

					FieldFiles_File_ViewModel fileViewModel = _serviceProvider.GetRequiredService<FieldFiles_File_ViewModel>();
					fileViewModel.TabbedView = TabbedView;
					fileViewModel.SetFileSyncFile(fileSyncClient, farm, field, fileSyncTopic, t);
					subFilesViewModels.Add(fileViewModel);

				}
			}

			// Lists nothing from disk if the tracked folder does not exist there. Paths are matched by exact
			// string equality, so differences in case or trailing separators make a tracked item
			// appear a second time as untracked.
			bool folderExists = Directory.Exists(fileSyncFile.FilePath.ToString());
			string[] folders = folderExists ? Directory.GetDirectories(fileSyncFile.FilePath.ToString()) : Array.Empty<string>();
			foreach (string otherDirectory in folders)
			{
				// A folder on disk with no matching record becomes an untracked subtree, built by
				// the path overload.
				if (!subChildFileSyncFiles.Any(t => t.FilePath.ToString() == otherDirectory))
				{

					FieldFiles_Directory_ViewModel directoryViewModel = _serviceProvider.GetRequiredService<FieldFiles_Directory_ViewModel>();
					directoryViewModel.TabbedView = TabbedView;
					directoryViewModel.SetFileSyncFile(fileSyncClient, farm, field, fileSyncTopic, otherDirectory);
					subDirectoryViewModels.Add(directoryViewModel);

				}
			}

			string[] files = folderExists ? Directory.GetFiles(fileSyncFile.FilePath.ToString()) : Array.Empty<string>();
			foreach (string otherFile in files)
			{
				// Unmatched files become untracked file rows, which the file view model marks
				// NotTracked and Downloaded.
				if (!subChildFileSyncFiles.Any(t => t.FilePath.ToString() == otherFile))
				{

					FieldFiles_File_ViewModel fileViewModel = _serviceProvider.GetRequiredService<FieldFiles_File_ViewModel>();
					fileViewModel.TabbedView = TabbedView;
					fileViewModel.SetFileSyncFile(fileSyncClient, farm, field, fileSyncTopic, otherFile);
					subFilesViewModels.Add(fileViewModel);

				}
			}

			// Both sorts use CompareTo by display name, so tracked and untracked entries form one
			// alphabetical run within each group.
			subDirectoryViewModels.Sort();
			subFilesViewModels.Sort();

			// Folders are appended before files, so the tree shows all subfolders first.
			foreach (FieldFiles_Directory_ViewModel t in subDirectoryViewModels)
			{
				FilesAndDirectoriesList.Add(t);
			}

			foreach (FieldFiles_File_ViewModel t in subFilesViewModels)
			{
				FilesAndDirectoriesList.Add(t);
			}

		}

		/// <summary>
		/// Walks the disk with no records, so every descendant is untracked. Callers pass paths
		/// just returned by Directory.GetDirectories.
		/// </summary>
		public void SetFileSyncFile(CRFileSyncClient fileSyncClient, IFarm farm, IField field, IFileSyncTopic fileSyncTopic, string directoryPath)
		{
			_fileSyncFile = null;
			// Path.GetFileName takes the last path segment, e.g. C:\F\A gives A.
			DirectoryName = Path.GetFileName(directoryPath);

			List<FieldFiles_Directory_ViewModel> subDirectoryViewModels = new List<FieldFiles_Directory_ViewModel>();
			List<FieldFiles_File_ViewModel> subFilesViewModels = new List<FieldFiles_File_ViewModel>();

			string[] folders = Directory.GetDirectories(directoryPath);
			foreach (string otherDirectory in folders)
			{
				FieldFiles_Directory_ViewModel directoryViewModel = _serviceProvider.GetRequiredService<FieldFiles_Directory_ViewModel>();
				directoryViewModel.TabbedView = TabbedView;
				directoryViewModel.SetFileSyncFile(fileSyncClient, farm, field, fileSyncTopic, otherDirectory);
				subDirectoryViewModels.Add(directoryViewModel);
			}

			string[] files = Directory.GetFiles(directoryPath);
			foreach (string otherFile in files)
			{
				FieldFiles_File_ViewModel fileViewModel = _serviceProvider.GetRequiredService<FieldFiles_File_ViewModel>();
				fileViewModel.TabbedView = TabbedView;
				fileViewModel.SetFileSyncFile(fileSyncClient, farm, field, fileSyncTopic, otherFile);
				subFilesViewModels.Add(fileViewModel);
			}

			subDirectoryViewModels.Sort();
			subFilesViewModels.Sort();

			foreach (FieldFiles_Directory_ViewModel t in subDirectoryViewModels)
			{
				FilesAndDirectoriesList.Add(t);
			}

			foreach (FieldFiles_File_ViewModel t in subFilesViewModels)
			{
				FilesAndDirectoriesList.Add(t);
			}

		}

		/// <summary>
		/// Typed as ViewModelBase so that folder and file view models can share one list for the
		/// tree.
		/// </summary>
		public BindingList<ViewModelBase> FilesAndDirectoriesList { get; set; }


		/// <summary>
		/// A new command object is built on each read; it only flips Expanded.
		/// </summary>
		public ICommand FolderClickedCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					Expanded = !_expanded;
				});
			}
		}

		public override void Dispose()
		{
			// Empties the child list before the base disposal runs.
			ClearBindingList(FilesAndDirectoriesList);
			base.Dispose();
		}

		public int CompareTo(FieldFiles_Directory_ViewModel? other)
		{
			// string.CompareTo compares by culture, not by ordinal, e.g. "data" sorts before
			// "Maps" even though "M" has a lower code.
			return DirectoryName.CompareTo(other.DirectoryName);
		}

	}
}
