/*
 * Code-behind for a WPF user control that loads its XAML layout and then applies the current
 * application theme to the control when it is constructed.
 */
using Microsoft.Extensions.DependencyInjection;
using Wpf.Ui.Appearance;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	/// <summary>
	/// Interaction logic for FileDownloadingView.xaml
	/// </summary>
	public partial class FileDownloadingView : System.Windows.Controls.UserControl
	{
		public FileDownloadingView()
		{
			InitializeComponent();
			ApplicationThemeManager.Apply(this);
		}
	}
}
