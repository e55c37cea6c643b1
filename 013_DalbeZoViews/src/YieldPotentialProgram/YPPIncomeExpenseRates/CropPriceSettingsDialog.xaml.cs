/*
 * Modal window that lets the user choose, for each crop group, whether prices are set by variety.
 * The constructor builds one row per group from the current settings and binds the window to
 * itself. Ok_Click copies the rows into ResultSettings and closes with a true DialogResult, so
 * ResultSettings stays null unless OK is clicked.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public partial class CropPriceSettingsDialog : Window
    {
        public BindingList<CropPriceSettingItem> Settings { get; set; } = new BindingList<CropPriceSettingItem>();

        /// <summary>
        /// True when the dialog was given no crop groups.
        /// </summary>
        public bool HasNoSettings => Settings.Count == 0;

        public Dictionary<string, bool> ResultSettings { get; private set; }

        /// <param name="currentSettings">Existing per-group settings; missing groups default to false.</param>
        /// <param name="cropGroups">All crop group names to show configuration for.</param>
        public CropPriceSettingsDialog(Dictionary<string, bool> currentSettings, List<string> cropGroups)
        {
            InitializeComponent();

            // Rows are sorted by name whatever the input order. A group listed twice yields two
            // rows, and ToDictionary in Ok_Click then throws on the repeated key.
            foreach (string group in cropGroups.OrderBy(g => g))
            {
                bool priceByVariety = currentSettings.TryGetValue(group, out bool v) && v;
                Settings.Add(new CropPriceSettingItem { CropGroupName = group, PriceByVariety = priceByVariety });
            }

            // Set after the rows are filled, so the first binding already sees the full list and
            // the right HasNoSettings value.
            DataContext = this;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            ResultSettings = Settings.ToDictionary(s => s.CropGroupName, s => s.PriceByVariety);
            DialogResult = true;
            Close();
        }
    }
}
