

/*
 * Adds a checked state to the view button item that reports status through an updater instead of
 * shared state. IsChecked notifies on every assignment, even when the value is unchanged.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowCheckBoxViewButtonWithoutState : SWATMapsWorkFlowDescriptionViewButtonWithoutState
    {

        public SWATMapsWorkFlowCheckBoxViewButtonWithoutState(string gridDescription, bool isChecked, ISWATMapsWorkFlowStatusUpdater swatMapsWorkFlowStatusUpdater) : base(
            gridDescription, swatMapsWorkFlowStatusUpdater)
        {
            IsChecked = isChecked;
        }



        bool _isChecked;

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                RaisePropertyChanged(nameof(IsChecked));
            }
        }
    }
}
