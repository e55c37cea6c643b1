/*
 * A check box workflow item that also holds an integer entry value. The value is set in the
 * constructor and raises a change notification on every assignment, even when the value is
 * unchanged.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowCheckBoxIntegerEntryViewButton : SWATMapsWorkFlowCheckBoxViewButton
    {

        public SWATMapsWorkFlowCheckBoxIntegerEntryViewButton(string gridDescription, bool isChecked, int entryValue,
            SWATMapsWorkFlowState state) : base(
            gridDescription, isChecked, state)
        {
            EntryValue = entryValue;
        }



        int _entryValue;

        public int EntryValue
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
