/*
 * Code-behind for the fertilizing unit control; its constructor only calls InitializeComponent to
 * build its XAML content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FertilizingEquipment
{
    public partial class FertilizingEquipment_Equipment_FertilizingUnit_View : UserControl
    {
	    #region "	Constructors	"

	    public FertilizingEquipment_Equipment_FertilizingUnit_View()
	    {
		    InitializeComponent();
		    
	    }

	    #endregion
    }
}
