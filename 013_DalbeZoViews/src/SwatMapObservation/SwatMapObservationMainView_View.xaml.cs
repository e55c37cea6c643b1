using System.Windows.Controls;

namespace DalbeZo.Views.SwatMapObservation;
/// <summary>
/// Interaction logic for SwatMapObservationMainView_View.xaml
/// </summary>
public partial class SwatMapObservationMainView_View : UserControl
{
    public SwatMapObservationMainView_View()
    {
        InitializeComponent();
    }
}
