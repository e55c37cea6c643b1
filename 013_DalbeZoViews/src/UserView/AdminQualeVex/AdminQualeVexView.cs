/*
 * Code-behind for the QualeVex admin view; its constructor just loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.UserView.AdminQualeVex;

public partial class AdminQualeVexView : UserControl
{
	public AdminQualeVexView()
	{
		InitializeComponent();
	}
}
