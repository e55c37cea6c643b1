/*
 * Code-behind for the flyout used to edit a LorbeBex entry. It loads its XAML layout and applies
 * the current application theme when it is constructed.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Wpf.Ui.Appearance;
using Wpf.Ui.Controls;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	/// <summary>
	/// Interaction logic for LorbeBexConnectEditFlyoutView.xaml
	/// </summary>
	public partial class LorbeBexConnectEditFlyoutView : System.Windows.Controls.UserControl
	{
		public LorbeBexConnectEditFlyoutView()
		{
			InitializeComponent();
			ApplicationThemeManager.Apply(this);
		}
	}
}
