/*
 * Code-behind for the main LorbeBex connection view. It loads its XAML layout and applies the
 * current application theme when it is constructed.
 */
using Microsoft.Extensions.DependencyInjection;
using Wpf.Ui.Appearance;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	/// <summary>
	/// Interaction logic for LorbeBexConnectView.xaml
	/// </summary>
	public partial class LorbeBexConnectView : System.Windows.Controls.UserControl
	{
		public LorbeBexConnectView()
		{
			InitializeComponent();
			ApplicationThemeManager.Apply(this);
		}
	}
}
