namespace DalbeZo.Views.FarmView.FarmViewWPF;

/// <summary>
/// Interaction logic for FarmView_View.xaml
/// </summary>
public partial class FarmView_View
{
    /// <summary>
    /// Code-behind only loads the XAML.
    /// </summary>
    public FarmView_View()
    {
        InitializeComponent();
    }
}
