/*
 * Opens the database timing screen: the view model comes from the service provider, is linked to
 * the tabbed view and its App, and is added as a document.
 */
using DalbeZo.Views.Main;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class DatabaseTiming_TabNavigator
	{
		private readonly IServiceProvider _serviceProvider;
		
        public DatabaseTiming_TabNavigator(IServiceProvider serviceProvider)
        {
			_serviceProvider = serviceProvider;
		}

		public void Display_DatabaseTiming(TabbedView_ViewModel tabbedView)
		{
			var screenView_ViewModel = _serviceProvider.GetRequiredService<DatabaseTiming_ViewModel>();
			screenView_ViewModel.TabbedView = tabbedView;
			screenView_ViewModel.SetApp(tabbedView.App);
			// There is no existence check here, and null is passed as the screen ID.
			tabbedView.AddDocument(screenView_ViewModel, null);

			return;
		}
	}
}
