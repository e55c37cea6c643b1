/*
 * Code-behind for the control that shows one LorbeBex row. It loads its XAML layout and applies
 * the current application theme when it is constructed.
 */
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using Wpf.Ui.Appearance;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	/// <summary>
	/// Interaction logic for LorbeBexConnectRowView.xaml
	/// </summary>
	public partial class LorbeBexConnectRowView : System.Windows.Controls.UserControl
	{
		public LorbeBexConnectRowView()
		{
			InitializeComponent();
			ApplicationThemeManager.Apply(this);
		}
	}
}
