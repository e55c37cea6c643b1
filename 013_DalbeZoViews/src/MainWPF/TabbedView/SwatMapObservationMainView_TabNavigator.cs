/*
 * Shows the SWAT map observation screen for a crop planting and farm contact, either as a tab in a
 * given tabbed view or alone in its own window. Both paths resolve a fresh view model and set it
 * up with the app injected here, not the tabbed view's app.
 */
using DalbeZo.Views.SwatMapObservation;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SwatMapObservationMainView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private CropRecordsApp app;
        public SwatMapObservationMainView_TabNavigator(IServiceProvider serviceProvider, CropRecordsApp app)
        {
            _serviceProvider = serviceProvider;
            this.app = app;
        }

        /// <summary>
        /// Adds a new tab on every call, since the null key disables lookup of an open tab.
        /// </summary>
        public void DisplaySwatMapObservationMainView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.CropPlanting cropPlanting, Guid farmContactID)
        {
            //main navigator
			var screen = _serviceProvider.GetRequiredService<SwatMapObservationMainView_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetApp(app, cropPlanting, farmContactID);
            tabbedView.AddDocument(screen, null);

        }
        public void DisplaySwatMapObservationMainViewInNewWindow(CropRecordsClientDB.CropPlanting cropPlanting, Guid farmContactID)
        {
            //new window navigator
            var screen = _serviceProvider.GetRequiredService<SwatMapObservationMainView_ViewModel>();
            // The close button is hidden because the screen is the only content of its own window
            // rather than one tab among others.
            screen.ShowTabCloseButton = false;
            screen.SetApp(app, cropPlanting, farmContactID);

            // The screen goes to the app's tabbed window helper with a title, a resize-with-grip
            // frame and the sizes 1000 and 700. No TabbedView is set on it on this path.
            app.DisplayWPFTabbedWindow(true,
                "SWAT MAPS",
                System.Windows.ResizeMode.CanResizeWithGrip,
                screen,
                1000,
                700);
        }
    }
}
