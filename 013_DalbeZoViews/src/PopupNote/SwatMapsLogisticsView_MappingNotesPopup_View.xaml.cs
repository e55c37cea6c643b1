/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.PopupNote
{
	/// <summary>
	/// Interaction logic for PopupNote_View.xaml
	/// </summary>
	public partial class SwatMapsLogisticsView_MappingNotesPopup_View : UserControl
	{
		public SwatMapsLogisticsView_MappingNotesPopup_View()
		{
			InitializeComponent();
		}
	}
}
