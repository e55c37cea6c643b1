/*
 * Opens the weed observations screen for one field as a tab, or focuses the tab already open for
 * that field. The screen ID holds only the field ID, so field 42 gives "FieldWeedObservations 42"
 * and the farm argument does not affect which tab is reused.
 */
using DalbeZo.Views.Observations;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FieldWeedObservations_View_Tab_Navigator
{
    IServiceProvider _serviceProvider;
    ClientDeviceUser _clientDeviceUser;

    public FieldWeedObservations_View_Tab_Navigator
    (
        IServiceProvider serviceProvider,
        ClientDeviceUser clientDeviceUser
    )
    {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
    }

    public void ShowFieldWeedObservations_Screen
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm,
        Field field
    )
    {
        string screenID = $"FieldWeedObservations {field.FieldID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<FieldWeedObservations_View_ViewModel>();

            viewModel.TabbedView = tabbedView;
            // The view model gets the app from the tabbed view, plus the injected device user, the
            // farm and the field.
            viewModel.SetField(tabbedView.App, _clientDeviceUser, farm, field);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
