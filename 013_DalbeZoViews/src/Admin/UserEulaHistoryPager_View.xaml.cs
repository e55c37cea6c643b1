using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Admin
{
	/// <summary>
	/// Interaction logic for UserEulaHistoryPager_View.xaml
	/// </summary>
	public partial class UserEulaHistoryPager_View : UserControl
	{
		/// <summary>
		/// The pager view binds to UserEulaHistoryPager.
		/// </summary>
		public UserEulaHistoryPager_View()
		{
			InitializeComponent();
		}
	}
}
