/*
 * Code-behind for a preview user control; its constructor does nothing beyond loading the
 * control's markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SwatMapObservation;
/// <summary>
/// Interaction logic for SwatMapObservationMainView_Preview.xaml
/// </summary>
public partial class SwatMapObservationMainView_Preview : UserControl
{
    public SwatMapObservationMainView_Preview()
    {
        InitializeComponent();
    }
}
