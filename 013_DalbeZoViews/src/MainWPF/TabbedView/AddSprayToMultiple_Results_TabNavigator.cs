/*
 * Opens a results tab for a list of field work orders: a view model from the injected service
 * provider gets the tabbed view, its app and the orders, then is added as a document.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class AddSprayToMultiple_Results_TabNavigator
	{
		private IServiceProvider _serviceProvider;

		public AddSprayToMultiple_Results_TabNavigator(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		public void Display_AddSprayToMultiple_Results_View(TabbedView_ViewModel tabbedView, List<FieldWorkOrder> fieldWorkOrders)
		{
			AddSprayToMultiple_Results_ViewModel vm = _serviceProvider.GetRequiredService<AddSprayToMultiple_Results_ViewModel>();

			vm.TabbedView = tabbedView;
			vm.SetSprayWithTotalRateApp(tabbedView.App, fieldWorkOrders);

			// No existing tab is looked up first, unlike the keyed screens.
			tabbedView.AddDocument(vm, null);
		}
	}
}
