using WelteToApp_Shared;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.LorbeBex.LorbeBexConnect;
using DalbeZo.Views.LorbeBex.LorbeBexMap;
using DalbeZo.Views.LorbeBexViewersEditor;
using WelteToClientDB;
using WelteToPCL;
using WelteToPCL.Helper;
using WelteToPCL.Models;
using WelteToPCL.ServerConnection;
using WelteToPCL.Sync;
using WelteToWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	[SRDITransient]
	public partial class LorbeBexConnect_View: UserControl
	{
		/// <summary>
		/// Outer list view. The view model is supplied through DataContext, not created here.
		/// </summary>
		public LorbeBexConnect_View()
		{
			InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
		}
	}
}
