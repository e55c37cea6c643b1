/*
 * Code-behind for the connect list control. The constructor loads its XAML layout, and
 * Button_Click is empty, so a button wired to it does nothing here.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.LorbeBex.LorbeBexConnect;
using DalbeZo.Views.LorbeBex.LorbeBexMap;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	[SRDITransient]
	public partial class LorbeBexConnect_View: UserControl
	{
		public LorbeBexConnect_View()
		{
			InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
		}
	}
}
