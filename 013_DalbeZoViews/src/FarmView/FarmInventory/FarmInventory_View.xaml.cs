namespace DalbeZo.Views.FarmView.FarmInventory;

/// <summary>
/// Interaction logic for FarmInventory_View.xaml
/// </summary>
public partial class FarmInventory_View
{
    /// <summary>
    /// Code-behind only; the view model is paired to this view through
    /// FarmInventory_View_ViewModel.WPFViewType.
    /// </summary>
    public FarmInventory_View()
    {
        InitializeComponent();
    }
}
