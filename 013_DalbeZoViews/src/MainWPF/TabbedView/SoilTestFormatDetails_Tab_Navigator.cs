/*
 * Opens soil test format details in a new tab, either by format name or from a soft-coded
 * SoilTestFormat object. Both paths resolve their view model, link it to the host tab view, pass
 * the format in and add it without an existing-tab check.
 */
using DalbeZo.Views.SoilTests.SoilTestFormatDetails;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilTestFormatDetails_Tab_Navigator
	{
		IServiceProvider ServiceProvider;

		public SoilTestFormatDetails_Tab_Navigator(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public void DisplaySoilTestFormatDetails(TabbedView_ViewModel tabbedView, string soilTestFormat)
		{

			var vm = ServiceProvider.GetRequiredService<SoilTestFormatDetails_ViewModel>();
			vm.TabbedView =tabbedView;
			vm.SetField(soilTestFormat);

			tabbedView.AddDocument(vm);
		}

		/// <summary>
		/// The soft-coded path uses a separate view model and SetFormat instead of SetField.
		/// </summary>
		public void DisplaySoftCodedFormatDetails(TabbedView_ViewModel tabbedView, CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models.SoilTestFormat format)
		{

			var vm = ServiceProvider.GetRequiredService<SoftCodedFormatDetails_ViewModel>();
			vm.TabbedView = tabbedView;
			vm.SetFormat(format);

			tabbedView.AddDocument(vm);
		}
	}
}
