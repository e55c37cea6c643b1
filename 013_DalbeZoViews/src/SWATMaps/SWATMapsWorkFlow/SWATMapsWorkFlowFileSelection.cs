/*
 * View model for one grid-file input in the SWAT maps workflow. It holds a path relative to the
 * selected field's folder, loads the grid when that path names an existing file, and summarises
 * the grid's value range for the view. Every path change goes through the Path setter, which
 * reloads Grid.SurferGrid, rewrites FileSelectorNotes, recomputes IsViewCommandEnabled and then
 * raises PathChanged. The folder is read from State.FieldSelectorViewModel, and each change of
 * selected field resets the path and tries the suggested file again. A subclass adds an
 * AutoGenerate flag that also allows viewing when no file exists, and clears that flag after a
 * drop.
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
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsSwatMapsVectorized;
using RenraTec.GIS.SurferGrid;
using GongSolutions.Wpf.DragDrop;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowFileSelection : ViewModelBase, IDropTarget
    {
        private readonly string _gridDescription;
        private bool _isViewCommandEnabled;
        private string _path;
        /// <summary>
        /// Relative file name tried again in every newly selected field's folder; it is only
        /// assigned to Path when the file exists there.
        /// </summary>
        private readonly string _suggestedPath;
        /// <summary>
        /// Read only by ValidatePath: _required rejects a blank path and _mustExist rejects a path
        /// that does not resolve to a file.
        /// </summary>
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
        /// The field-change handler is attached before UpdatePath runs. Because _path starts as
        /// null, UpdatePath's assignment of a non-null value, even the empty string, gets past the
        /// setter's equality check, so the notes and the enabled flag are set up from the start.
        /// </summary>
        public SWATMapsWorkFlowFileSelection(string gridDescription, string extension, string suggestedPath, SWATMapsWorkFlowState state, bool required = false, bool mustExist = false)
        {
            _gridDescription = gridDescription;
            _required = required;
            _mustExist = mustExist;
            State = state;
            Extension = extension;

            State.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;

            Grid = new SWATMapsWorkFlowGrid();
            TrackForDisposal(Grid);
            Grid.PropertyChanged += Grid_PropertyChanged;
            _suggestedPath = suggestedPath;
            UpdatePath(state);
        }

        /// <summary>
        /// Detaches both handlers so the field selector and the grid no longer reference this
        /// instance; any failure while detaching is swallowed so base.Dispose still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                State.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
                Grid.PropertyChanged -= Grid_PropertyChanged;
            }
            catch
            {
                // ignored
            }
            base.Dispose();
        }

        /// <summary>
        /// Clearing Path first matters: if the new field's suggested path is the same text as the
        /// current one, the setter's equality check would otherwise skip reloading from the new
        /// folder.
        /// </summary>
        private void FieldSelection_SelectedFieldChanged(object sender, EventArgs e)
        {
            Path = string.Empty;
            UpdatePath(State);
        }

        #region Bindable Properties and Commands

        internal SWATMapsWorkFlowGrid Grid { get; }
        internal SWATMapsWorkFlowState State { get; }

        [ValidateMethod("ValidatePath")]
        public string Path
        {
            get => _path;
            set
            {
                // Assigning the current value does nothing at all: no reload, no notes update and
                // no events.
                if (_path == value) return;
                _path = value;
                // The old grid is dropped before loading, so a missing file, another extension or
                // a load failure never leaves a stale grid behind.
                Grid.SurferGrid = null;
                try
                {

                    // Extension is compared exactly with "grd", without a dot and with case
                    // significant. For any other extension no grid is loaded, so the base rule
                    // keeps the view command disabled.
                    if( Extension == "grd" && SWATMapsWorkFlowFileHelper.GetFileExists( State.FieldSelectorViewModel.GKFieldFolderPath, _path ) )
                    {
                        Grid.SurferGrid = GridLoader.LoadGridFromFile( State.FieldSelectorViewModel.GKFieldFolderPath + "\\" + _path );

                        // The notes read "low to high units (columns, rows)". For example,
                        // ValueLow 1.23, ValueHigh 35.67, Units "mS/m" and a 120 by 80 grid give
                        // "1.2 to 35.7 mS/m (120, 80)". A bound equal to the grid's null value
                        // shows as "(null)".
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
                    // Any exception while loading or summarising leaves SurferGrid null.
                    // FileSelectorNotes is not written on this path, so it keeps whatever it held
                    // before.
                    Grid.SurferGrid = null;
                }
                // The enabled flag is recomputed after the grid has been replaced so that it sees
                // the new grid. Listeners of PathChanged are told last, once all state is
                // consistent.
                SetIsViewCommandEnabled();
                RaisePropertyChanged(nameof(Path));
                RaisePathChanged(new EventArgs());
            }
        }

        /// <summary>
        /// The required check takes precedence. A blank path on a required input reports "Must be
        /// filled in." even when _mustExist is also set. The empty string is returned when neither
        /// check fails.
        /// </summary>
        public string ValidatePath()
        {
            var error = string.Empty;
            if (_required && string.IsNullOrWhiteSpace(Path))
            {
                error = "Must be filled in.";
            }
            else if (_mustExist && !SWATMapsWorkFlowFileHelper.GetFileExists(State.FieldSelectorViewModel.GKFieldFolderPath, Path))
            {
                error = "File doesn't exist";
            }
            return error;
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the text is unchanged.
        /// </summary>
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
        /// While this is false, SetIsViewCommandEnabled leaves IsViewCommandEnabled alone. Making
        /// the command visible again recomputes it at once.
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
        /// A new DelegateCommand is created on each read. It renders Grid.SurferGrid into the
        /// shared status preview between two status messages and then passes the same grid to
        /// GKADMS.GKGISViewer.ViewGridInExternalApp. IsViewCommandEnabled requires that grid to be
        /// non-null.
        /// </summary>
        public ICommand ViewCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    State.Status.StatusMessage = "Calculating " + _gridDescription + "...";
                    State.Status.PreviewImage = ImageSourceHelper.Convert(Grid_Manager.CreateBitMapFromGrid(Grid.SurferGrid));
                    State.Status.StatusMessage = _gridDescription + " displayed.";

                    GKADMS.GKGISViewer.ViewGridInExternalApp(Grid.SurferGrid);
                });
            }
        }

        #endregion

        #region Drag and Drop

        /// <summary>
        /// Only an enabled, visible TextBox accepts drops. An in-app FileSystemNode is accepted
        /// when it is a file whose extension matches Extension, ignoring case. An external
        /// file-drop list is accepted only when it holds exactly one file and that file matches.
        /// With Extension "grd", a single "Field.GRD" gives Move, while two matching files give
        /// None.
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
        /// The extension is not checked again here. The dropped file's path, made relative to the
        /// field folder, is written into the TextBox text and not into Path directly. From an
        /// external list only the first file is used. The DragDropOccurred hook then runs.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.VisualTarget is TextBox textBox && textBox.IsEnabled && textBox.IsVisible)
            {
                var node = dropInfo.Data as FileSystemNode;
                if (node != null)
                {
                    textBox.Text = GetSubPath(node.FilePath, State.FieldSelectorViewModel.GKFieldFolderPath);
                    DragDropOccurred();
                }
                else
                {
                    var data = dropInfo.Data as DataObject;
                    if (data != null && data.ContainsFileDropList())
                    {
                        textBox.Text = GetSubPath(data.GetFileDropList()[0], State.FieldSelectorViewModel.GKFieldFolderPath);
                        DragDropOccurred();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Falls back to an empty path when the suggested file is not present in the given state's
        /// field folder.
        /// </summary>
        private void UpdatePath(SWATMapsWorkFlowState state)
        {
            if (SWATMapsWorkFlowFileHelper.GetFileExists(state.FieldSelectorViewModel.GKFieldFolderPath, _suggestedPath))
            {
                Path = _suggestedPath;
            }
            else
            {
                Path = string.Empty;
            }
        }

        /// <summary>
        /// Any property change on the grid re-evaluates whether the view command can run.
        /// </summary>
        private void Grid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetIsViewCommandEnabled();
        }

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
        /// A file counts as existing when the helper, asked to require existence, resolves the path
        /// to a non-blank string.
        /// </summary>
        internal bool GetFileExists()
        {
            return !string.IsNullOrWhiteSpace(GetResolvedPath(true));
        }

        internal string GetResolvedPath(bool fileMustExist = false)
        {
            return SWATMapsWorkFlowFileHelper.GetResolvedPath(State.FieldSelectorViewModel.GKFieldFolderPath, Path, fileMustExist);
        }

        /// <summary>
        /// When a base path is given, every occurrence of the field folder text is removed and then
        /// one leading backslash is dropped. For example, "C:\Fields\F1\ec.grd" with folder
        /// "C:\Fields\F1" becomes "ec.grd". With a null or empty base path, the input is returned
        /// unchanged.
        /// </summary>
        private string GetSubPath(string path, string? basePath)
        {
            var subPath = path;
            if (!string.IsNullOrEmpty(basePath))
            {
                subPath = path.Replace(State.FieldSelectorViewModel.GKFieldFolderPath, "");
                if (subPath.StartsWith("\\"))
                {
                    subPath = subPath.Substring(1);
                }
            }
            return subPath;
        }

        /// <summary>
        /// Hook called after a successful drop; the base version does nothing.
        /// </summary>
        public virtual void DragDropOccurred()
        {
        }
    }

    public class SWATMapsWorkFlowFileSelectionAutoGenerate : SWATMapsWorkFlowFileSelection
    {
        /// <summary>
        /// Field initialisers run before the base constructor, so this is already true when the
        /// base constructor's UpdatePath calls the overridden SetIsViewCommandEnabled.
        /// </summary>
        private bool autoGenerate = true;

        public SWATMapsWorkFlowFileSelectionAutoGenerate(string gridDescription, string extension, string suggestedPath, SWATMapsWorkFlowState state)
            : base(gridDescription, extension, suggestedPath, state)
        {
        }

        #region Bindable Properties and Commands

        public bool AutoGenerate
        {
            get => autoGenerate;
            set
            {
                if (autoGenerate != value)
                {
                    autoGenerate = value;
                    SetIsViewCommandEnabled();
                    RaisePropertyChanged(nameof(AutoGenerate));
                }
            }
        }

        /// <summary>
        /// AutoGenerate can replace the need for an existing file, but a non-blank field folder and
        /// a loaded grid are still required. For example, with AutoGenerate true, no resolved file,
        /// a folder set and SurferGrid loaded, the command is enabled.
        /// </summary>
        public override void SetIsViewCommandEnabled()
        {
            if (IsViewCommandVisible)
            {
                IsViewCommandEnabled = (GetFileExists() || AutoGenerate) && !string.IsNullOrWhiteSpace(State.FieldSelectorViewModel.GKFieldFolderPath) && Grid.SurferGrid != null;
            }
        }

        #endregion

        /// <summary>
        /// A user-dropped file turns off auto generation, so from then on the command depends on
        /// that file existing.
        /// </summary>
        public override void DragDropOccurred()
        {
            AutoGenerate = false;
        }
    }
}
