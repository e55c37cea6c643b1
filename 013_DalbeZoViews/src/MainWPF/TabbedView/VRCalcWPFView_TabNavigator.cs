/*
 * Opens a VR calc in a new tab. The view model is built with new instead of being resolved from a
 * container, given the tabbed view, its App and the calc, and added with a null screen ID.
 */
using CropRecordsClientDB;
using DalbeZo.Views.VariableRate.VRCalcWPF;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class VRCalcWPFView_TabNavigator
    {
        public VRCalcWPFView_TabNavigator()
        {
        }

        public void DisplayVRCalcViewWPF(TabbedView_ViewModel tabbedView, VRCalc vrCalc)
        {
            VRCalcWPFView_ViewModel vm = new VRCalcWPFView_ViewModel();
            vm.TabbedView = tabbedView;
            vm.SetVRCalc(tabbedView.App, vrCalc);

            tabbedView.AddDocument(vm, null);
        }
    }
}
