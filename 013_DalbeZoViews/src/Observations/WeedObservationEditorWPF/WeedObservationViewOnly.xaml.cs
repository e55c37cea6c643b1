/*
 * Code-behind for a read-only weed observation control. SetWeedObservation swaps in a freshly
 * resolved view model for the given observation and makes it the DataContext. A click handler
 * opens the scouting work order of the observation's field operation. SetWeedObservation must run
 * before that handler, which reads the stored app and observation.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WeedObservation = CropRecordsClientDB.WeedObservation;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    /// <summary>
    /// Interaction logic for WeedObservationViewOnly.xaml
    /// </summary>
    public partial class WeedObservationViewOnly : System.Windows.Controls.UserControl
    {
        #region Member Variables
        CropRecordsApp _App;
        WeedObservation _WeedObservation;
        WeedObservationViewOnly_ViewModel? _ViewModel;
        IClientDeviceUser _clientDeviceUser;
        #endregion
        public WeedObservationViewOnly()
        {
            InitializeComponent();
        }

        #region Setters and Getters
        public void SetWeedObservation(CropRecordsApp app, WeedObservation weedObservation, IClientDeviceUser clientDeviceUser)
        {
            _App = app;
            _WeedObservation = weedObservation;
            _clientDeviceUser = clientDeviceUser;

            // The previous view model is disposed before it is replaced, so calling this again for
            // another observation doesn't leave the old one undisposed.
            if (_ViewModel != null)
            {
                _ViewModel.Dispose();
                _ViewModel = null;
            }

            // Resolved from the current user's service provider. GetRequiredService throws if the
            // type isn't registered there.
            _ViewModel = clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<WeedObservationViewOnly_ViewModel>();

            _ViewModel.SetWeedObservation(_App, weedObservation);

            this.DataContext = _ViewModel;
        }
        #endregion

        private void OnNewJobClicked(object sender, RoutedEventArgs e)
        {
            // The current navigation state is saved before FieldWorkOrderID is overwritten with
            // the observation's field operation ID, and then the crop planting view is opened on
            // the scouting work order sub-screen.
            _App.SaveNavigationState();
            _App.NavigationState.FieldWorkOrderID = _WeedObservation.FieldOperationID;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditScoutingWorkOrder.ToString());
        }

        public void Dispose()
        {
            // Disposes the view model and drops the reference, so a second call does nothing.
            if(_ViewModel != null)
            {
                _ViewModel.Dispose();
                _ViewModel = null;
            }
        }

    }
}
