/*
 * Code-behind for the weed distributions user control; its constructor does nothing but build the
 * XAML-declared layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

using Microsoft.Extensions.DependencyInjection;

using NLog;

namespace DalbeZo.Views.EditDropDowns.WeedDistributions
{
	/// <summary>
	/// Interaction logic for WeedDistributionsView.xaml
	/// </summary>
	public partial class WeedDistributionsView : UserControl
	{
		public WeedDistributionsView()
		{
			InitializeComponent();
        }
    }
}
