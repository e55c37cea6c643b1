/*
 * Opens the notifications screen, one tab per client device user. A matching key focuses the
 * existing tab. Otherwise a view model from the service provider is loaded with the App and the
 * user and then added.
 */
using DalbeZo.Views.Notifications;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;



namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class Notifications_TabNavigator
	{
		private readonly IServiceProvider _serviceProvider;
		private readonly ClientDeviceUser _clientDeviceUser;

		public Notifications_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
		{
			_serviceProvider = serviceProvider;
			_clientDeviceUser = clientDeviceUser;
		}

		public void DisplayNotificationsView(TabbedView_ViewModel tabbedView)
		{
			// User 3 gives "NotificationsView 3 ". The trailing space is part of the key, so any
			// lookup must use the same string.
			string screenId = $"NotificationsView {_clientDeviceUser.ClientDeviceUserID} ";

			if (tabbedView.ScreenAlreadyExists(screenId))
			{
				tabbedView.FocusTab(screenId);
				return;
			}

			var screenView_ViewModel = _serviceProvider.GetRequiredService<Notifications_ViewModel>();
			screenView_ViewModel.TabbedView = tabbedView;
			// Load runs before AddDocument, so the view model holds its data before it becomes a
			// tab.
			screenView_ViewModel.Load(tabbedView.App, _clientDeviceUser);
			tabbedView.AddDocument(screenView_ViewModel, screenId);
		}
	}
}
