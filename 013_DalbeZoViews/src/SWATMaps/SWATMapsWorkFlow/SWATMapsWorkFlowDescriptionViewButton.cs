/*
 * Base view model for a workflow item that owns one grid and a View button. The button is enabled
 * only while the grid holds a loaded surfer grid, tracked through the grid's PropertyChanged
 * event. ViewCommand writes status messages and a preview bitmap to the shared state, then opens
 * the grid in an external app. Each change of the selected field calls the virtual UpdatePaths,
 * which subclasses override to reset their paths.
 */
using System;
using DalbeZo.GKADMS;
using DalbeZo.Helper;
using CropRecordsSwatMapsVectorized;
using System.ComponentModel;
using System.Windows.Input;
using CropRecordsWPF;


namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowDescriptionViewButton : ViewModelBase
    {
        private readonly string _gridDescription;

        public SWATMapsWorkFlowDescriptionViewButton(string gridDescription, SWATMapsWorkFlowState state)
        {
            _gridDescription = gridDescription;
            State = state;
            // Assigning through the Grid property, not the field, attaches Grid_PropertyChanged so
            // later grid changes update the button.
            Grid = new SWATMapsWorkFlowGrid(); TrackForDisposal(Grid);

            State.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;


        }

        void FieldSelection_SelectedFieldChanged(object? sender, EventArgs e)
        {
            UpdatePaths();
        }

        /// <summary>
        /// Failures while detaching are swallowed so base disposal still runs.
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
                // don't want to have an error on closing if these statements fail 
            }
            base.Dispose();

        }

        public SWATMapsWorkFlowState State { get; set; }

        bool _isViewCommandEnabled;

        public bool IsViewCommandEnabled
        {

            get => _isViewCommandEnabled;
            set
            {
                _isViewCommandEnabled = value;
                RaisePropertyChanged(nameof(IsViewCommandEnabled));
            }
        }

        /// <summary>
        /// Defaults to visible. A change of visibility also recomputes whether the View button is
        /// enabled.
        /// </summary>
        bool _isViewCommandVisible = true;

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
        /// <summary>
        /// Each read returns a new command. It expects Grid.SurferGrid to be loaded, which is the
        /// only state in which the button is enabled. Both status messages are set before the
        /// external viewer opens.
        /// </summary>
        public ICommand ViewCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {

                    State.Status.StatusMessage = "Calculating " + _gridDescription + "...";
                    State.Status.PreviewImage =
                        ImageSourceHelper.Convert(Grid_Manager.CreateBitMapFromGrid(Grid.SurferGrid));
                    State.Status.StatusMessage = _gridDescription + " displayed.";


                    GKGISViewer.ViewGridInExternalApp(Grid.SurferGrid);
                });
            }
        }

        SWATMapsWorkFlowGrid _grid;

        internal SWATMapsWorkFlowGrid Grid
        {
            get => _grid;
            // The old grid's handler is detached before replacing it, so a discarded grid cannot
            // toggle the button. The new value must not be null, because the handler is attached
            // to it directly.
            set
            {
                if (_grid != null)
                {
                    _grid.PropertyChanged -= Grid_PropertyChanged;
                }
                _grid = value;
                _grid.PropertyChanged += Grid_PropertyChanged;
            }
        }

        private void Grid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetIsViewCommandEnabled();
        }

        /// <summary>
        /// Enabled depends only on whether a surfer grid is loaded, not on visibility. It is
        /// virtual so subclasses can add conditions.
        /// </summary>
        public virtual void SetIsViewCommandEnabled()
        {
            IsViewCommandEnabled = Grid.SurferGrid != null; ;
        }
        public virtual void UpdatePaths()
        {
        }
    }
}
