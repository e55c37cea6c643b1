/*
 * A checked workflow item whose relative path starts as the suggested path. It returns to that
 * path whenever UpdatePaths runs, which the base class triggers on each change of the selected
 * field. A real change of Path clears the held grid, which disables the View button until a grid
 * is loaded again.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowCheckBoxViewButtonPath : SWATMapsWorkFlowCheckBoxViewButton
    {
        public SWATMapsWorkFlowCheckBoxViewButtonPath(string gridDescription, bool isChecked, string suggestedPath,
            SWATMapsWorkFlowState state) : base(
            gridDescription, isChecked, state)
        {
            _suggestedPath = suggestedPath;
            UpdatePath(state);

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

        void UpdatePath(SWATMapsWorkFlowState state)
        {
            Path = _suggestedPath;
        }

        public override void UpdatePaths()
        {
            UpdatePath(State);
        }
    }
}
