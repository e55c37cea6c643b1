/*
 * Code-behind for the fertilizing unit configuration control; its constructor only builds the
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;
using Application = System.Windows.Application;


namespace DalbeZo.Views.FarmView.FertilizingEquipment
{
    public partial class FertilizingEquipment_Equipment_FertilizingUnit_Config_View : UserControl
    {
	    #region "	Constructors	"

	    public FertilizingEquipment_Equipment_FertilizingUnit_Config_View()
	    {
		    InitializeComponent();
		    
	    }
	    
		#endregion
    }
}
