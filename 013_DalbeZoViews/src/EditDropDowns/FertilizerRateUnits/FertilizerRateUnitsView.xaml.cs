using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.FertilizerRateUnits;

/// <summary>
/// Interaction logic for FertilizerRateUnitsView.xaml
/// </summary>
public partial class FertilizerRateUnitsView : UserControl
{
	/// <summary>
	/// The view takes its data context from the view model that shows it.
	/// </summary>
	public FertilizerRateUnitsView()
	{
		this.InitializeComponent();
	}


}
