/*
 * Opens an editor tab for one air cart template, for administrator users only; the view model
 * comes from the injected service provider, gets the tabbed view, its app and the template, and is
 * then added as a document with a null screen ID.
 */
using DalbeZo.Views.EditDropDowns.AirCartTemplates;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class AirCartTemplateEditor_View_TabNavigator
	{
		private ClientDeviceUser _clientDeviceUser;
		private IServiceProvider _ServiceProvider;

        public AirCartTemplateEditor_View_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_ServiceProvider = serviceProvider;
		}

		#region DisplayAirCartTemplateEditView
		public void DisplayAirCartTemplateEditView(TabbedView_ViewModel tabbedView, AirCartTemplate airCartTemplate)
		{
			// Non-administrators get no tab and no error.
			if (_clientDeviceUser.IsAdministrator == false) { return; }
			
			AirCartTemplate_Editor_ViewModel vm = _ServiceProvider.GetRequiredService<AirCartTemplate_Editor_ViewModel>();
			vm.TabbedView = tabbedView;
			vm.SetAirCartTemplate(tabbedView.App, airCartTemplate);
			tabbedView.AddDocument(vm, null);

		}
		#endregion
	}
}
