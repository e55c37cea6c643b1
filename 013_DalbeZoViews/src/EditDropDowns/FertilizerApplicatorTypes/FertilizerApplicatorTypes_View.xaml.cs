/*
 * Code-behind whose constructor only calls InitializeComponent.
 * FertilizerApplicatorTypes_View_ViewModel returns this type from WPFViewType.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.FertilizerApplicatorTypes
{
	/// <summary>
	/// Interaction logic for FertilizerApplicatorTypes_View.xaml
	/// </summary>
	public partial class FertilizerApplicatorTypes_View : UserControl
    {
        public FertilizerApplicatorTypes_View()
        {
            InitializeComponent();
        }
    }
}
