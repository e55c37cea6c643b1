/*
 * Code-behind for a consultant group panel in which a whole-company check box turns farm sampling
 * access on or off for every farm in a row. Both handlers act only when the sender is a CheckBox
 * whose DataContext is a sampling access row view model; otherwise they do nothing.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    /// <summary>
    /// Interaction logic for AdminConsultantGroupManagement_ConsultantGroup_WPF.xaml
    /// </summary>
    public partial class AdminConsultantGroupManagement_ConsultantGroup_WPF : UserControl
    {
        public AdminConsultantGroupManagement_ConsultantGroup_WPF()
        {
            InitializeComponent();
        }

        private void FarmSamplingAccessWholeCompanyCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox { DataContext: Admin.AdminCompanyFarmSamplingAccess.AdminCompanyFarmSamplingAccess_Row_ViewModel viewModel })
            {
                // Builds a new FarmWithStatus with status true for each farm and swaps in a fresh
                // collection instead of editing the existing items, then sets the whole-farm flag
                // to match.
                var updatedFarmStatusList = viewModel.FarmStatusList
                    .Select(farmStatus => new Admin.AdminCompanyFarmSamplingAccess.FarmWithStatus(farmStatus.Farm, true))
                    .ToList();

                viewModel.FarmStatusList = new System.Collections.ObjectModel.ObservableCollection<Admin.AdminCompanyFarmSamplingAccess.FarmWithStatus>(updatedFarmStatusList);
                viewModel.WholeFarmAccess = true;
            }
        }

        private void FarmSamplingAccessWholeCompanyCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox { DataContext: Admin.AdminCompanyFarmSamplingAccess.AdminCompanyFarmSamplingAccess_Row_ViewModel viewModel })
            {
                // Mirrors the Checked handler with false, so unchecking clears access for all
                // farms in the row.
                var updatedFarmStatusList = viewModel.FarmStatusList
                    .Select(farmStatus => new Admin.AdminCompanyFarmSamplingAccess.FarmWithStatus(farmStatus.Farm, false))
                    .ToList();

                viewModel.FarmStatusList = new System.Collections.ObjectModel.ObservableCollection<Admin.AdminCompanyFarmSamplingAccess.FarmWithStatus>(updatedFarmStatusList);
                viewModel.WholeFarmAccess = false;
            }
        }
    }

}
