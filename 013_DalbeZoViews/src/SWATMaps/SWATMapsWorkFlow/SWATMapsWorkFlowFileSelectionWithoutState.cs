/*
 * Variant of the grid-file input view model that keeps the field folder path itself instead of
 * reading it from shared workflow state. It reports progress through an
 * ISWATMapsWorkFlowStatusUpdater. The folder starts empty and is replaced by SetField, which
 * clears the path and retries the suggested file in the new folder. Setting Path loads the grid
 * when the extension is "grd" and the file exists, rebuilds the range notes, recomputes
 * IsViewCommandEnabled and raises PathChanged, in that order. Drag-and-drop and ViewCommand
 * resolve paths against the stored folder.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsWPF;
using DalbeZo.Helper;
using DalbeZo.Views.FieldFileSelector;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsSwatMapsVectorized;
using RenraTec.GIS.SurferGrid;
using GongSolutions.Wpf.DragDrop;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowFileSelectionWithoutState : ViewModelBase, IDropTarget
    {
        private readonly string _gridDescription;
        private bool _isViewCommandEnabled;
        private string _path;
        /// <summary>
        /// Relative file name tried in each folder passed to SetField; it becomes Path only when
        /// the file exists there.
        /// </summary>
        private readonly string _suggestedPath;
        private readonly bool _required;
        private readonly bool _mustExist;

        public event EventHandler? PathChanged;

        protected virtual void RaisePathChanged(EventArgs e)
        {
            PathChanged?.Invoke(this, e);
        }


        private bool _isViewCommandVisible = true;
        private string _fileSelectorNotes = string.Empty;
        /// <summary>
        /// Base folder for every path lookup in this class. Until SetField is called it is empty,
        /// so the constructor's UpdatePath checks the suggested path against an empty folder.
        /// </summary>
        private string _gkFieldFolderPath = "";

        /// <summary>
        /// Because _path starts as null, the final UpdatePath always gets past the setter's
        /// equality check for a non-null value, so notes and the enabled flag are initialised.
        /// </summary>
        public SWATMapsWorkFlowFileSelectionWithoutState(string gridDescription, string extension, string suggestedPath, ISWATMapsWorkFlowStatusUpdater swatMapsWorkFlowStatusUpdater, bool required = false, bool mustExist = false)
        {
            _gridDescription = gridDescription;
            _required = required;
            _mustExist = mustExist;
            SwatMapsWorkFlowStatusUpdater = swatMapsWorkFlowStatusUpdater;
            Extension = extension;

            Grid = new SWATMapsWorkFlowGrid();
            TrackForDisposal(Grid);
            Grid.PropertyChanged += Grid_PropertyChanged;
            _suggestedPath = suggestedPath;
            UpdatePath();
        }

        /// <summary>
        /// Path is cleared before UpdatePath so that a suggested path equal to the current text is
        /// still reloaded from the new folder and not skipped by the setter's equality check.
        /// </summary>
        public void SetField( string gkFieldFolderPath )
        {
            _gkFieldFolderPath = gkFieldFolderPath;
            Path = string.Empty;
            UpdatePath();
        }

        #region Bindable Properties and Commands

        internal SWATMapsWorkFlowGrid Grid { get; }
        private ISWATMapsWorkFlowStatusUpdater SwatMapsWorkFlowStatusUpdater { get; }

        [ValidateMethod("ValidatePath")]
        public string Path
        {
            get => _path;
            set
            {
                // An unchanged value returns early, with no reload and no events.
                if (_path == value) return;
                _path = value;
                // Dropping the old grid first means any failure or non-"grd" extension leaves no
                // grid from the previous path.
                Grid.SurferGrid = null;
                try
                {

                    // The exact, case-sensitive comparison with "grd" means inputs with any other
                    // extension never hold a grid, and so never enable the view command.
                    if( Extension == "grd" && SWATMapsWorkFlowFileHelper.GetFileExists( _gkFieldFolderPath, _path ) )
                    {
                        Grid.SurferGrid = GridLoader.LoadGridFromFile( _gkFieldFolderPath + "\\" + _path );

                        // The notes follow the pattern "low to high units (columns, rows)". For
                        // example, bounds 0.04 and 12.96 with no units on a 50 by 40 grid give
                        // "0.0 to 13.0 (50, 40)". A bound equal to the grid's null value is shown
                        // as "(null)".
                        string sHoverText = "";
                        if( GridNullValues.IsNullValueForThisGrid( Grid.SurferGrid, Grid.SurferGrid.ValueLow ) )
                        {
                            sHoverText += "(null)";
                        }
                        else
                        {
                            sHoverText += System.Math.Round( Grid.SurferGrid.ValueLow, 1 ).ToString();
                        }

                        sHoverText += " to ";

                        if( GridNullValues.IsNullValueForThisGrid( Grid.SurferGrid, Grid.SurferGrid.ValueHigh ) )
                        {
                            sHoverText += "(null)";
                        }
                        else
                        {
                            sHoverText += System.Math.Round( Grid.SurferGrid.ValueHigh, 1 ).ToString();
                        }

                        if( Grid.SurferGrid.Units != null )
                        {
                            sHoverText += " " + Grid.SurferGrid.Units;
                        }

                        if( sHoverText.Length > 0 )
                        {
                            sHoverText += " ";
                        }

                        sHoverText += "(" + Grid.SurferGrid.XCols + ", " + Grid.SurferGrid.YRows + ")";
                        FileSelectorNotes = sHoverText;
                    }
                    else
                    {
                        FileSelectorNotes = string.Empty;
                    }
                }
                catch (Exception )
                {
                    // Any exception from loading or summarising leaves no grid. The notes are not
                    // rewritten here, so they keep their previous text.
                    Grid.SurferGrid = null;
                }
                // Recomputing after the grid changes lets the flag see the new grid. PathChanged
                // is raised only after the property notification.
                SetIsViewCommandEnabled();
                RaisePropertyChanged(nameof(Path));
                RaisePathChanged(new EventArgs());
            }
        }

        /// <summary>
        /// A blank required path reports "Must be filled in." before any existence check runs. With
        /// neither flag failing, the empty string is returned.
        /// </summary>
        public string ValidatePath()
        {
            var error = string.Empty;
            if (_required && string.IsNullOrWhiteSpace(Path))
            {
                error = "Must be filled in.";
            }
            else if (_mustExist && !SWATMapsWorkFlowFileHelper.GetFileExists(_gkFieldFolderPath, Path))
            {
                error = "File doesn't exist";
            }
            return error;
        }

        public string FileSelectorNotes
        {
            get => _fileSelectorNotes;
            set
            {
                _fileSelectorNotes = value;
                RaisePropertyChanged(nameof(FileSelectorNotes));
            }
        }

        public bool IsViewCommandEnabled
        {
            get => _isViewCommandEnabled;
            set
            {
                if (_isViewCommandEnabled != value)
                {
                    _isViewCommandEnabled = value;
                    RaisePropertyChanged(nameof(IsViewCommandEnabled));
                }
            }
        }

        /// <summary>
        /// While hidden, IsViewCommandEnabled is frozen at its last value. Showing the command
        /// again recomputes it.
        /// </summary>
        public bool IsViewCommandVisible
        {
            get => _isViewCommandVisible;
            set
            {
                if (_isViewCommandVisible != value)
                {
                    _isViewCommandVisible = value;
                    SetIsViewCommandEnabled();
                    RaisePropertyChanged(nameof(IsViewCommandVisible));
                }
            }
        }

        public string Extension { get; set; }

        /// <summary>
        /// Each read creates a fresh command. Running it sends two status messages through the
        /// updater around a preview image rendered from Grid.SurferGrid, then hands that grid to
        /// the external viewer. It relies on the grid that IsViewCommandEnabled requires to be
        /// loaded.
        /// </summary>
        public ICommand ViewCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SwatMapsWorkFlowStatusUpdater.UpdateStatusMessage("Calculating " + _gridDescription + "...");
                    SwatMapsWorkFlowStatusUpdater.UpdatePreviewImage(ImageSourceHelper.Convert(Grid_Manager.CreateBitMapFromGrid(Grid.SurferGrid)));
                    SwatMapsWorkFlowStatusUpdater.UpdateStatusMessage(_gridDescription + " displayed.");

                    GKADMS.GKGISViewer.ViewGridInExternalApp(Grid.SurferGrid);
                });
            }
        }

        #endregion

        #region Drag and Drop

        /// <summary>
        /// Accepts only an enabled, visible TextBox target. A FileSystemNode is accepted if it is
        /// not a directory and its extension matches Extension, ignoring case. A file-drop list is
        /// accepted only with exactly one matching file. For example, with Extension "grd",
        /// dropping "a.grd" and "b.grd" together yields None.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            if (dropInfo.VisualTarget is TextBox textBox && textBox.IsEnabled && textBox.IsVisible)
            {
                var node = dropInfo.Data as FileSystemNode;
                if (node != null)
                {
                    if (node.IsDirectory)
                    {
                        dropInfo.Effects = DragDropEffects.None;
                    }
                    else
                    {
                        var extension = System.IO.Path.GetExtension(node.FilePath);
                        dropInfo.Effects = extension != null && extension.ToLower().Equals("." + Extension.ToLower())
                            ? DragDropEffects.Move
                            : DragDropEffects.None;
                    }
                }
                else
                {
                    var data = dropInfo.Data as DataObject;
                    if (data != null && data.ContainsFileDropList())
                    {
                        var fileNames = data.GetFileDropList().Cast<string>();
                        dropInfo.Effects = fileNames.Any(item =>
                        {
                            var extension = System.IO.Path.GetExtension(item);
                            return extension != null && extension.ToLower().Equals("." + Extension.ToLower());
                        }) && fileNames.Count() == 1 ? DragDropEffects.Move : DragDropEffects.None;
                    }
                    else
                    {
                        dropInfo.Effects = DragDropEffects.None;
                    }
                }
            }
            else
            {
                dropInfo.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The dropped file's path, relative to the stored folder, is written into the TextBox text
        /// and not into Path. For external drops only the first listed file is used.
        /// DragDropOccurred runs after the text is set.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.VisualTarget is TextBox textBox && textBox.IsEnabled && textBox.IsVisible)
            {
                var node = dropInfo.Data as FileSystemNode;
                if (node != null)
                {
                    textBox.Text = GetSubPath(node.FilePath, _gkFieldFolderPath);
                    DragDropOccurred();
                }
                else
                {
                    var data = dropInfo.Data as DataObject;
                    if (data != null && data.ContainsFileDropList())
                    {
                        textBox.Text = GetSubPath(data.GetFileDropList()[0], _gkFieldFolderPath);
                        DragDropOccurred();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Uses the stored folder, so results change after SetField supplies a different one.
        /// </summary>
        private void UpdatePath()
        {
            if (SWATMapsWorkFlowFileHelper.GetFileExists(_gkFieldFolderPath, _suggestedPath))
            {
                Path = _suggestedPath;
            }
            else
            {
                Path = string.Empty;
            }
        }

        private void Grid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetIsViewCommandEnabled();
        }

        /// <summary>
        /// Enabled only when the path resolves to an existing file in the stored folder and a grid
        /// is loaded. The virtual method lets subclasses change the rule.
        /// </summary>
        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        [SuppressMessage("ReSharper", "MemberCanBeProtected.Global")]
        public virtual void SetIsViewCommandEnabled()
        {
            if (IsViewCommandVisible)
            {
                IsViewCommandEnabled = GetFileExists() && Grid.SurferGrid != null;
            }
        }

        /// <summary>
        /// True when the helper, required to find the file, returns a non-blank resolved path.
        /// </summary>
        internal bool GetFileExists()
        {
            return !string.IsNullOrWhiteSpace(GetResolvedPath(true));
        }

        internal string GetResolvedPath(bool fileMustExist = false)
        {
            return SWATMapsWorkFlowFileHelper.GetResolvedPath(_gkFieldFolderPath, Path, fileMustExist);
        }

        /// <summary>
        /// A non-empty base path causes the stored folder text to be removed from the path,
        /// followed by a single leading backslash. For example, "D:\F2\map.grd" with folder "D:\F2"
        /// gives "map.grd". Otherwise the path is returned as given.
        /// </summary>
        private string GetSubPath(string path, string? basePath)
        {
            var subPath = path;
            if (!string.IsNullOrEmpty(basePath))
            {
                subPath = path.Replace(_gkFieldFolderPath, "");
                if (subPath.StartsWith("\\"))
                {
                    subPath = subPath.Substring(1);
                }
            }
            return subPath;
        }

        /// <summary>
        /// Hook invoked after each successful drop; it is empty here.
        /// </summary>
        public virtual void DragDropOccurred()
        {
        }

        /// <summary>
        /// Detaches the grid handler and ignores any failure so that base.Dispose always runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                Grid.PropertyChanged -= Grid_PropertyChanged;
            }
            catch
            {
                // ignored
            }
            base.Dispose();
        }

    }
}
