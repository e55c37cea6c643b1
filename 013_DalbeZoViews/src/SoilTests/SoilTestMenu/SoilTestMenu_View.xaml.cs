/*
 * Code-behind for the soil-test menu user control, which only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestMenu;

/// <summary>
///     Interaction logic for SoilTestMenu_View.xaml
/// </summary>
public partial class SoilTestMenu_View : UserControl
{
    #region Constructors

    public SoilTestMenu_View()
    {
        InitializeComponent();
    }

    #endregion
}
