/*
 * Code-behind whose constructor only calls InitializeComponent. FertilizerMeters_View_ViewModel
 * returns this type from WPFViewType.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.FertilizerMeters
{
	/// <summary>
	/// Interaction logic for FertilizerMeters_View.xaml
	/// </summary>
	public partial class FertilizerMeters_View : UserControl
    {
        public FertilizerMeters_View()
        {
            InitializeComponent();
        }
    }
}
