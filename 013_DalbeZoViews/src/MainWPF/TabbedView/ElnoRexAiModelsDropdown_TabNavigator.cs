/*
 * Shows the AI models drop-down editor as a tab and runs asynchronously, because the view model's
 * SetApp is awaited after the tab has been added.
 */
using DalbeZo.Views.EditDropDowns.ElnoRex.AiModels;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region ElnoRexAiModelsDropdown Region

	[CropRecordsPCL.SRDISingleton]
	public class ElnoRexAiModelsDropdown_TabNavigator
	{
		IServiceProvider _serviceProvider;
		public ElnoRexAiModelsDropdown_TabNavigator(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		public async Task DisplayElnoRexAiModels(TabbedView_ViewModel tabbedView)
		{
			string tabName = $"SWAT CAM AI Models";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				ElnoRexAiModelsDropdownViewModel model = _serviceProvider.GetRequiredService<ElnoRexAiModelsDropdownViewModel>();
				model.ShowTabCloseButton = true;
				model.TabbedView = tabbedView;
				model.ParentWindow = tabbedView.ParentWindow;
				// The tab is added before loading, so it appears while SetApp is still running. If
				// SetApp fails, the awaiting caller sees the failure after the tab already exists.
				tabbedView.AddDocument(model, tabName);
				await model.SetApp(tabbedView.App);
			}
		}
	}

	#endregion // ElnoRexAiModelsDropdown Region

}
