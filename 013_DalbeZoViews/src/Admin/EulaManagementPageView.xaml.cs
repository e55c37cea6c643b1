using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Admin
{
	/// <summary>
	/// Interaction logic for EulaManagementPageView.xaml
	/// </summary>
	public partial class EulaManagementPageView : UserControl
	{
		/// <summary>
		/// The view is bound to EulaManagementPageViewModel through WPFViewType.
		/// </summary>
		public EulaManagementPageView()
		{
			InitializeComponent();
		}
	}
}
