/*
 * Holds the state of one source file in a multi-file export: the parts of its source path, the
 * export choices for the row (KMZ, shapefile, KML, and an EC flag), and the destination paths,
 * file names and existence flags derived from them. SetFile fills the source fields and the
 * destination folder, then calls RefreshDestination, which recomputes every destination property.
 * Each export-option setter calls it again, so the shown paths follow every toggle. The row keeps
 * a reference to its parent view model, which the EC setter calls back and IsStandAlone tests.
 * Setting Status to "Converted" while KMZ export is checked exposes a file link to the KMZ
 * destination.
 */
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.MultiKMZExport
{
    public class MultiKMZExport_Row_View_ViewModel : ViewModelBase, IComparable<MultiKMZExport_Row_View_ViewModel>
    {
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                RaisePropertyChanged("FilePath");
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                RaisePropertyChanged("FileName");
            }
        }

        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                _folderPath = value;
                RaisePropertyChanged("FolderPath");
            }
        }

        /// <summary>
        /// Status also drives the KMZ link shown for the row; the getter is a plain read.
        /// </summary>
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                if (value == "Converted" && ExportKMZChecked)
                {
                    KMZLinkVisible = true;
                    KMZLink = "file://" + DestinationPath;
                }
                else
                {
                    KMZLinkVisible = false;
                }
                RaisePropertyChanged("Status");
            }
        }

        public string LegendTitle
        {
            get { return legendTitle; }
            set
            {
                legendTitle = value;
                RaisePropertyChanged("LegendTitle");
            }
        }


        /// <summary>
        /// A legend override of any value other than the exact text "Default by filename" makes the
        /// title visible. The field starts at that text, so a new row starts with the title hidden.
        /// </summary>
        public string ForceColorLegend
        {
            get { return forceColorLegend; }
            set
            {
                forceColorLegend = value;
                if (forceColorLegend != "Default by filename")
                    TitleShouldBeVisible = true;
                else
                    TitleShouldBeVisible = false;
                RaisePropertyChanged("ForceColorLegend");
            }
        }

        public bool TitleShouldBeVisible
        {
            get { return _titleShouldBeVisible; }
            set
            {
                _titleShouldBeVisible = value;
                RaisePropertyChanged("TitleShouldBeVisible");
            }
        }

        /// <summary>
        /// True only when the parent passed to the constructor is a
        /// MultiKMZExport_StandAlone_View_ViewModel; a null parent gives false. The value is
        /// computed on each read and no change notification is raised for it.
        /// </summary>
        public bool IsStandAlone
        {
            get
            {
                return parentViewModel is MultiKMZExport_StandAlone_View_ViewModel;
            }
        }
        #region Destination
        /// <summary>
        /// This setter does not call RefreshDestination, so the derived destination paths and
        /// existence flags keep their old values until something else triggers a refresh.
        /// </summary>
        public string DestinationFolder
        {
            get
            {
                return _destinationFolder;
            }
            set
            {
                _destinationFolder = value;
                RaisePropertyChanged("DestinationFolder");
            }
        }
        /// <summary>
        /// RefreshDestination normally writes this and the other derived destination properties
        /// below; any value assigned here directly is overwritten on the next refresh.
        /// </summary>
        public string DestinationPath
        {
            get { return _destinationPath; }
            set
            {
                _destinationPath = value;
                RaisePropertyChanged("DestinationPath");
            }
        }

        public string DestinationFileName
        {
            get { return _destinationFileName; }
            set
            {
                _destinationFileName = value;
                RaisePropertyChanged("DestinationFileName");
            }
        }

        public bool DestinationFileExists
        {
            get { return _destinationFileExists; }
            set
            {
                _destinationFileExists = value;
                RaisePropertyChanged("DestinationFileExists");
            }
        }

        public string DestinationShapePath
        {
            get { return _destinationShapePath; }
            set
            {
                _destinationShapePath = value;
                RaisePropertyChanged("DestinationShapePath");
            }
        }

        public string DestinationShapeFileName
        {
            get { return _destinationShapeFileName; }
            set
            {
                _destinationShapeFileName = value;
                RaisePropertyChanged("DestinationShapeFileName");
            }
        }

        public bool DestinationShapeFileExists
        {
            get { return _destinationShapeFileExists; }
            set
            {
                _destinationShapeFileExists = value;
                RaisePropertyChanged("DestinationShapeFileExists");
            }
        }

        public string DestinationKMLPath
        {
            get { return _destinationKmlPath; }
            set
            {
                _destinationKmlPath = value;
                RaisePropertyChanged("DestinationKMLPath");
            }
        }

        public string DestinationKMLFileName
        {
            get { return _destinationKmlFileName; }
            set
            {
                _destinationKmlFileName = value;
                RaisePropertyChanged("DestinationKMLFileName");
            }
        }

        public bool DestinationKMLFileExists
        {
            get { return _destinationKmlFileExists; }
            set
            {
                _destinationKmlFileExists = value;
                RaisePropertyChanged("DestinationKMLFileExists");
            }
        }
        #endregion
        public string KMZLink
        {
            get { return _kmzLink; }
            set
            {
                _kmzLink = value;
                RaisePropertyChanged("KMZLink");
            }
        }

        public bool KMZLinkVisible
        {
            get { return _kmzLinkVisible; }
            set
            {
                _kmzLinkVisible = value;
                RaisePropertyChanged("KMZLinkVisible");
            }
        }

        #region Export Options
        /// <summary>
        /// The order matters: the value is stored and announced, the KMZ destination is recomputed
        /// (it becomes "Electrical Conductivity.kmz" while the flag is on), and only then is the
        /// parent told to update its EC check boxes. A null parent makes the last call throw.
        /// </summary>
        public bool ECChecked
        {
            get { return _ecChecked; }
            set
            {
                _ecChecked = value;
                RaisePropertyChanged("ECChecked");
                RefreshDestination();
                parentViewModel.UpdateECCheckBoxes();
            }
        }

        /// <summary>
        /// A plain notifying flag that starts enabled; nothing in this class changes it.
        /// </summary>
        public bool ECCheckedEnabled
        {
            get { return _ecCheckedEnabled; }
            set
            {
                _ecCheckedEnabled = value;
                RaisePropertyChanged("ECCheckedEnabled");
            }
        }


        /// <summary>
        /// Any toggle refreshes all three destination paths, not only the KMZ one.
        /// </summary>
        public bool ExportKMZChecked
        {
            get
            {
                return exportKMZChecked;
            }
            set
            {
                exportKMZChecked = value;
                RaisePropertyChanged("ExportKMZChecked");
                RefreshDestination();
            }
        }

        public bool ExportShapeChecked
        {
            get
            {
                return _exportShapeChecked;
            }
            set
            {
                _exportShapeChecked = value;
                RaisePropertyChanged("ExportShapeChecked");
                RefreshDestination();
            }
        }

        public bool ExportKMLChecked
        {
            get
            {
                return _exportKmlChecked;
            }
            set
            {
                _exportKmlChecked = value;
                RaisePropertyChanged("ExportKMLChecked");
                RefreshDestination();
            }
        }
        #endregion
        /// <summary>
        /// Recomputes the KMZ, shapefile and KML targets from _destinationFolder and _fileName. For
        /// example, with file field.tif and folder C:\out and EC off, the targets are
        /// C:\out\field.kmz, C:\out\field.shp and C:\out\field.kml. With EC on, only the KMZ
        /// becomes C:\out\Electrical Conductivity.kmz. An empty folder gives bare relative file
        /// names, because Path.Combine returns the second part unchanged.
        /// </summary>
        public void RefreshDestination()
        {
            // The EC name is fixed, so every EC row that uses the same folder produces the same
            // KMZ path.
            var fileName = _ecChecked ? "Electrical Conductivity" : System.IO.Path.GetFileNameWithoutExtension(_fileName);
            DestinationPath = System.IO.Path.Combine(_destinationFolder, fileName + ".kmz");
            // Reads the backing field that the DestinationPath setter has just written, so it
            // holds the new path.
            DestinationFileName = System.IO.Path.GetFileName(_destinationPath);
            // File.Exists returns false rather than throwing for missing, invalid or inaccessible
            // paths. The flag only reflects the disk at the moment of the refresh.
            DestinationFileExists = System.IO.File.Exists(_destinationPath);

            DestinationShapePath = System.IO.Path.Combine(_destinationFolder, System.IO.Path.GetFileNameWithoutExtension(_fileName) + ".shp");
            DestinationShapeFileName = System.IO.Path.GetFileName(DestinationShapePath);
            DestinationShapeFileExists = System.IO.File.Exists(DestinationShapePath);

            DestinationKMLPath = System.IO.Path.Combine(_destinationFolder, System.IO.Path.GetFileNameWithoutExtension(_fileName) + ".kml");
            DestinationKMLFileName = System.IO.Path.GetFileName(DestinationKMLPath);
            DestinationKMLFileExists = System.IO.File.Exists(DestinationKMLPath);
        }


        private string _filePath = "";
        private string _fileName = "";
        private string _folderPath = "";
        /// <summary>
        /// Set once by the constructor; used by the ECChecked setter and by IsStandAlone.
        /// </summary>
        private MultiKMZExport_View_ViewModel parentViewModel;

        private string status = "";
        private string legendTitle = string.Empty;
        /// <summary>
        /// This starting value equals the sentinel tested in ForceColorLegend, so the title starts
        /// hidden.
        /// </summary>
        private string forceColorLegend = "Default by filename";
        private bool _titleShouldBeVisible;
        private string _destinationFolder = "";
        private string _destinationPath = "";
        private string _destinationFileName = "";
        private bool _destinationFileExists;

        private string _destinationShapePath = "";
        private string _destinationShapeFileName = "";
        private bool _destinationShapeFileExists;

        private string _destinationKmlPath = "";
        private string _destinationKmlFileName = "";
        private bool _destinationKmlFileExists;

        private string _kmzLink = string.Empty;
        private bool _kmzLinkVisible;

        private bool _ecChecked;
        private bool _ecCheckedEnabled = true;
        /// <summary>
        /// Public field that backs ExportKMZChecked; it defaults to true, so new rows export KMZ.
        /// Assigning the field directly skips the notification and the destination refresh that the
        /// property setter performs.
        /// </summary>
        public bool exportKMZChecked = true;
        private bool _exportShapeChecked;
        private bool _exportKmlChecked;

        /// <summary>
        /// Only stores the parent; all paths stay empty until SetFile runs.
        /// </summary>
        public MultiKMZExport_Row_View_ViewModel(MultiKMZExport_View_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
        }

        /// <summary>
        /// Writes the backing fields directly, so the setters' side effects do not run, then raises
        /// each notification by hand and refreshes once at the end. For example, C:\in\field.tif
        /// with C:\out gives FileName field.tif, FolderPath C:\in, and destinations under C:\out.
        /// </summary>
        public void SetFile(string sourceFileName, string destinationFolder)
        {
            _destinationFolder = destinationFolder;
            _filePath = sourceFileName;
            _fileName = System.IO.Path.GetFileName(_filePath);
            _folderPath = System.IO.Path.GetDirectoryName(_filePath);
            OnPropertyChanged("FilePath");
            OnPropertyChanged("FileName");
            OnPropertyChanged("FolderPath");
            OnPropertyChanged("DestinationFolder");
            RefreshDestination();
        }

        /// <summary>
        /// Orders rows by full source path using culture-sensitive comparison; other must not be
        /// null.
        /// </summary>
        public int CompareTo(MultiKMZExport_Row_View_ViewModel other)
        {
            return _filePath.CompareTo(other._filePath);
        }
    }
}
