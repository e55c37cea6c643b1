
/*
 * A checked workflow item holding a relative path that starts as the suggested path. Its base
 * class has no field change subscription, so UpdatePaths resets the path only when a caller
 * invokes it. A real change of Path sets the held grid to null, which disables the View button
 * until a grid is loaded.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowCheckBoxViewButtonPathWithoutState : SWATMapsWorkFlowCheckBoxViewButtonWithoutState
    {
        public SWATMapsWorkFlowCheckBoxViewButtonPathWithoutState(string gridDescription, bool isChecked, string suggestedPath,
            ISWATMapsWorkFlowStatusUpdater swatMapsWorkFlowStatusUpdater) : base(
            gridDescription, isChecked, swatMapsWorkFlowStatusUpdater)
        {
            _suggestedPath = suggestedPath;
            UpdatePath();

        }

        string _path;

        /// <summary>
        /// Relative path does not include field folder
        /// </summary>
        public string Path
        {
            get => _path;
            set
            {
                // Assigning the same path keeps the loaded grid. Only a different value discards
                // it.
                if (_path != value)
                {
                    _path = value;
                    Grid.SurferGrid = null;
                    RaisePropertyChanged(nameof(Path));
                }
            }

        }

        readonly string _suggestedPath;

        void UpdatePath()
        {
            Path = _suggestedPath;
        }

        public void UpdatePaths()
        {
            UpdatePath();
        }
    }
}
