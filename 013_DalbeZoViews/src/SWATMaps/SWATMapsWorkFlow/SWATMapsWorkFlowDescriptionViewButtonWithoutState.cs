/*
 * Same grid and View button logic as the stateful version, but status text and the preview image
 * go through an ISWATMapsWorkFlowStatusUpdater instead of shared workflow state. It does not
 * subscribe to field changes, so nothing here resets paths when the selected field changes. The
 * View button is enabled only while the owned grid holds a loaded surfer grid.
 */
using DalbeZo.GKADMS;
using DalbeZo.Helper;
using CropRecordsSwatMapsVectorized;
using System;
using System.ComponentModel;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowDescriptionViewButtonWithoutState : ViewModelBase
    {
        private readonly string _gridDescription;
        private readonly ISWATMapsWorkFlowStatusUpdater _swatMapsWorkFlowStatusUpdater;

        public SWATMapsWorkFlowDescriptionViewButtonWithoutState(string gridDescription, ISWATMapsWorkFlowStatusUpdater swatMapsWorkFlowStatusUpdater)
        {
            _gridDescription = gridDescription;
            _swatMapsWorkFlowStatusUpdater = swatMapsWorkFlowStatusUpdater;
            // Assigning through the Grid property attaches Grid_PropertyChanged so the enabled
            // state follows the grid.
            Grid = new SWATMapsWorkFlowGrid(); TrackForDisposal(Grid);

        }

        /// <summary>
        /// Failures while detaching are swallowed so base disposal still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                Grid.PropertyChanged -= Grid_PropertyChanged;

            }
            catch
            {
                // don't want to have an error on closing if these statements fail 
            }
            base.Dispose();
        }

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
        /// Defaults to visible. A change of visibility also recomputes the enabled state.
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
        /// Each read returns a new command. It expects a loaded Grid.SurferGrid, and both status
        /// updates happen before the external viewer opens.
        /// </summary>
        public ICommand ViewCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {

                    _swatMapsWorkFlowStatusUpdater.UpdateStatusMessage("Calculating " + _gridDescription + "...");
                    _swatMapsWorkFlowStatusUpdater.UpdatePreviewImage(
                        ImageSourceHelper.Convert(Grid_Manager.CreateBitMapFromGrid(Grid.SurferGrid)));

                    _swatMapsWorkFlowStatusUpdater.UpdateStatusMessage(_gridDescription + " displayed.");


                    GKGISViewer.ViewGridInExternalApp(Grid.SurferGrid);
                });
            }
        }

        SWATMapsWorkFlowGrid _grid;

        internal SWATMapsWorkFlowGrid Grid
        {
            get => _grid;
            // Detaches from the old grid before replacing it. The new value must not be null,
            // because the handler is attached to it directly.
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
        /// Private and not virtual here, so enabling depends only on a loaded surfer grid.
        /// </summary>
        void SetIsViewCommandEnabled()
        {
            IsViewCommandEnabled = Grid.SurferGrid != null; ;
        }
    }
}
