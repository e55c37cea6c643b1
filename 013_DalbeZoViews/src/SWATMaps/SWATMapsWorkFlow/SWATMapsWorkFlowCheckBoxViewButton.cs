/*
 * Adds a checked state to the described view button item. IsChecked is set in the constructor and
 * notifies on every assignment, with no check for an unchanged value.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowCheckBoxViewButton : SWATMapsWorkFlowDescriptionViewButton
    {

        public SWATMapsWorkFlowCheckBoxViewButton(string gridDescription, bool isChecked, SWATMapsWorkFlowState state) : base(
            gridDescription, state)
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
