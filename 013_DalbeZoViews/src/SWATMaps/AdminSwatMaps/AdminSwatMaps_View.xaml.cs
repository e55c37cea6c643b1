/*
 * Backs the admin SWAT maps screen: it names the WPF view type to display, sets the tab header,
 * and exposes two commands that open the history and builder-logistics pages through injected tab
 * navigators. App must be supplied through SetApp after construction.
 */
using DalbeZo.Views.MainWPF.TabbedView;

using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.AdminSwatMaps;

[CropRecordsPCL.SRDITransient]
public class AdminSwatMaps_ViewModel : ViewModelBase
{
    /// <summary>
    /// The tabbed host uses this type to pick the view created for this view model.
    /// </summary>
    public override Type WPFViewType() => typeof(AdminSwatMaps_View);

    private readonly AdminSwatMapsBuilderLogistics_TabNavigator _adminSwatMapsBuilderLogisticsTabNavigator;
    private readonly AdminSwatMapsHistory_TabNavigator _adminSwatMapsHistoryTabNavigator;

    public AdminSwatMaps_ViewModel(
        AdminSwatMapsBuilderLogistics_TabNavigator adminSwatMapsBuilderLogisticsTabNavigator,
        AdminSwatMapsHistory_TabNavigator adminSwatMapsHistoryTabNavigator)
    {
        _adminSwatMapsBuilderLogisticsTabNavigator = adminSwatMapsBuilderLogisticsTabNavigator;
        _adminSwatMapsHistoryTabNavigator = adminSwatMapsHistoryTabNavigator;

        HeaderText = "Admin SwatMaps";
    }

    /// <summary>
    /// Stores the application object on the base class; the constructor does not set it.
    /// </summary>
    public void SetApp(CropRecordsApp app)
    {
        App = app;
    }

    /// <summary>
    /// Each read builds a new command. TabbedView must be set on the base before the command runs,
    /// because the `!` only silences the nullable warning.
    /// </summary>
    public System.Windows.Input.ICommand SwatMapsHistoryCommand { get { return new CropRecordsWPF.DelegateCommand(() => { _adminSwatMapsHistoryTabNavigator.DisplayAdminSwatMapsHistory(this.TabbedView!); }); } }
    public System.Windows.Input.ICommand SwatMapsBuilderLogisticsCommand { get { return new CropRecordsWPF.DelegateCommand(() => { _adminSwatMapsBuilderLogisticsTabNavigator.DisplayAdminSwatMapsBuilderLogistics(this.TabbedView!); }); } }
}
