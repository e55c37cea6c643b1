/*
 * Opens a weed observation editor as a tab keyed only by the observation's ID, so observation 31
 * gives "WeedObservationEditor 31", or focuses that tab when it is open. The view model is built
 * with new rather than resolved from a container, then loaded with the app and observation before
 * it is added.
 */
using DalbeZo.Views.Observations.WeedObservationEditorWPF;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class WeedObservationEditor2_View_Tab_Navigator
{
    public WeedObservationEditor2_View_Tab_Navigator
    (
        ClientDeviceUser clientDeviceUser
    )
    {
    }

    public void ShowWeedObservationEditor_Screen
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm,
        Field field,
        WeedObservation weedObservation
    )
    {
        string screenID = $"WeedObservationEditor {weedObservation.WeedObservationID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = new WeedObservationEditor2_ViewModel();

            viewModel.TabbedView = tabbedView;

            viewModel.LoadWeedObservation(tabbedView.App, weedObservation);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
