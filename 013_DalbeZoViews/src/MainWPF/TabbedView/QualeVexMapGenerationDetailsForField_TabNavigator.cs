using System;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using DalbeZo.Views.QualeVex;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Shows map generation details for a field, one tab per client device and field.
    /// </summary>
    [SRDISingleton]
    public class QualeVexMapGenerationDetailsForField_TabNavigator
    {
        private IClientDeviceUser _clientDeviceUser;
        IServiceProvider _serviceProvider;
        public QualeVexMapGenerationDetailsForField_TabNavigator(IClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }
        public void DisplayQualeVexMapGenerationDetailsForField(TabbedView_ViewModel? tabbedView, Guid fieldID)
        {
            // A null tab view is allowed and does nothing.
            if (tabbedView == null)
            {
                return;
            }

            // The key holds the field ID, so asking for another field opens and loads its own tab.
            var screenIdentifier = $"QualeVexMapGenerationDetailsForField {_clientDeviceUser.ClientDeviceID} {fieldID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<QualeVexMapGenerationDetailsForField_ViewModel>();
            screen.TabbedView = tabbedView;
            tabbedView.AddDocument(screen, screenIdentifier);

            // Data loads after the tab is added, so the screen is on show while LoadData runs.
            screen.LoadData(fieldID);
        }
    }
}
