/*
 * A check box workflow item that also holds a double entry value. The value is set in the
 * constructor and raises a change notification on every assignment, even when the value is
 * unchanged.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowCheckBoxEntryViewButton : SWATMapsWorkFlowCheckBoxViewButton
    {

        public SWATMapsWorkFlowCheckBoxEntryViewButton(string gridDescription, bool isChecked, double entryValue,
            SWATMapsWorkFlowState state) : base(
            gridDescription, isChecked, state)
        {
            EntryValue = entryValue;
        }



        double _entryValue;

        public double EntryValue
        {
            get => _entryValue;
            set
            {
                _entryValue = value;
                RaisePropertyChanged(nameof(EntryValue));
            }
        }
    }
}
